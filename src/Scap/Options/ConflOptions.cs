namespace IxbeRio.ScapBoeing.Scap;

// Option codes of the landing aircraft configuration items (CONFL, ScapLdgAircraftConfiguration)
// that CONF does not share. Where two names mean one setting, the second is an alias of the first.

/// <summary>
/// CONFL 5 (B737-700W CFM56-7B24A): landing flap position, coded in degrees.
/// </summary>
public enum LandingFlapPosition3
{
    /// <summary>
    /// Flaps 30.
    /// </summary>
    Flap30 = 30,

    /// <summary>
    /// Flap position number 30, same as <see cref="Flap30"/>.
    /// </summary>
    PositionNo30 = Flap30,

    /// <summary>
    /// 30 degrees, same as <see cref="Flap30"/>.
    /// </summary>
    _30Degrees = Flap30
}

/// <summary>
/// CONFL 11: reverse thrust level selection.
/// </summary>
public enum ReverseThrustLevelSelection
{
    /// <summary>
    /// Maximum reverse thrust.
    /// </summary>
    MaxReverse = 0,

    /// <summary>
    /// Same as <see cref="MaxReverse"/>.
    /// </summary>
    FullReverseThrust = MaxReverse,

    /// <summary>
    /// The maximum reverse level used for a rejected takeoff.
    /// </summary>
    MaximumRTO = 1
}

/// <summary>
/// CONFL 12: landing gear position for approach, landing and go-around.
/// </summary>
public enum LandingGearPositionForApproachLandingAndGoAround
{
    /// <summary>
    /// Gear down (code 1, as in <see cref="LandingGearPositionAfterFirstSegment.Down"/>).
    /// </summary>
    Down = 1
}

/// <summary>
/// CONFL 16: auto brakes choice.
/// </summary>
public enum AutoBrakesChoice
{
    /// <summary>
    /// Auto brakes disarmed.
    /// </summary>
    Disarmed = 0,

    /// <summary>
    /// The auto brakes setting is chosen manually (CONFL 17).
    /// </summary>
    Manual = 1
}

/// <summary>
/// CONFL 17: auto brakes setting, the level chosen with <see cref="AutoBrakesChoice.Manual"/>.
/// The values are the database's setting numbers; no setting is named here.
/// </summary>
public enum AutoBrakesSetting
{
}

/// <summary>
/// CONFL 30: landing category choice.
/// </summary>
public enum LandingCategoryChoice
{
    /// <summary>
    /// Nominal landing category.
    /// </summary>
    Nominal = 0,

    /// <summary>
    /// Category chosen manually.
    /// </summary>
    ManualChoice = 1
}

/// <summary>
/// CONFL 34: residual ice accretion.
/// </summary>
public enum ResidualIceAccretion
{
    /// <summary>
    /// No residual ice.
    /// </summary>
    NoResidualIce = 0,

    /// <summary>
    /// Negligible residual ice.
    /// </summary>
    Negligible = 1
}

/// <summary>
/// CONFL 51: anti-skid control box.
/// </summary>
public enum AntiSkidControlBox
{
    /// <summary>
    /// Standard anti-skid control box.
    /// </summary>
    AntiSkidControlBoxIsStandard = 0,

    /// <summary>
    /// Control box for decelerations of 5.0 m/s² and more.
    /// </summary>
    GreaterThanOrEqualTo5_0ms2 = 1
}

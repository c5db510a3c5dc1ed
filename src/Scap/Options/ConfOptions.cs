namespace IxbeRio.ScapBoeing.Scap;

// Option codes of the takeoff aircraft configuration items (CONF, ScapToAircraftConfiguration).
// Several are also CONFL items (ScapLdgAircraftConfiguration); the item numbers below are the
// CONF ones. Where two names mean one setting, the second is an alias of the first.

/// <summary>
/// CONF 1 / CONFL 1: slat/flap choice flag.
/// </summary>
public enum SlatFlapChoice
{
    /// <summary>
    /// The database's default slat/flap choice.
    /// </summary>
    Default = 0,

    /// <summary>
    /// Slat/flap choice 1.
    /// </summary>
    Choice1 = 1
}

/// <summary>
/// CONF 3, 28, 29: takeoff flap position (fixed, minimum, maximum), coded in degrees.
/// </summary>
public enum TakeoffFlapPosition
{
    /// <summary>
    /// Flaps 1.
    /// </summary>
    Flap1 = 1,

    /// <summary>
    /// Flap position number 1, same as <see cref="Flap1"/>.
    /// </summary>
    PositionNo1 = Flap1,

    /// <summary>
    /// Flaps 25.
    /// </summary>
    Flap25 = 25,

    /// <summary>
    /// Flap position number 25, same as <see cref="Flap25"/>.
    /// </summary>
    PositionNo25 = Flap25
}

/// <summary>
/// CONF 4: air conditioning (packs) at takeoff.
/// </summary>
public enum AirConditioning3
{
    /// <summary>
    /// Packs off.
    /// </summary>
    Off = 0,

    /// <summary>
    /// Packs on, in either state.
    /// </summary>
    EitherStateOn = 1
}

/// <summary>
/// CONF 37 (approach) / CONFL 6: air conditioning (packs).
/// </summary>
public enum AirConditioning2
{
    /// <summary>
    /// Packs off.
    /// </summary>
    Off = 0,

    /// <summary>
    /// Packs on, in either state.
    /// </summary>
    EitherStateOn = 1
}

/// <summary>
/// CONF 5 (B737-8 LEAP-1B28), CONF 38 (approach), CONFL 7: anti-icing.
/// </summary>
public enum AntiIcing3
{
    /// <summary>
    /// Anti-icing off.
    /// </summary>
    Off = 0,

    /// <summary>
    /// Engine anti-icing on only.
    /// </summary>
    EngineAntiIcingOn = 1,

    /// <summary>
    /// Engine and wing anti-icing on.
    /// </summary>
    BothAntiIcingOn = 2,

    /// <summary>
    /// Engine anti-icing on, wing heating off for all the flight.
    /// </summary>
    BothEngineAntiIcingOffWingHeatingForAllFlight = 3
}

/// <summary>
/// CONF 5 (the three CFM56-7 versions): anti-icing.
/// </summary>
public enum AntiIcing4
{
    /// <summary>
    /// Anti-icing off.
    /// </summary>
    Off = 0,

    /// <summary>
    /// Engine anti-icing on only.
    /// </summary>
    EngineAntiIcingOn = 1,

    /// <summary>
    /// Engine and wing anti-icing on.
    /// </summary>
    BothAntiIcingOn = 2,

    /// <summary>
    /// Engine anti-icing on, wing heating off.
    /// </summary>
    OffWingHeating = 3
}

/// <summary>
/// CONF 6 / CONFL 8: ground spoilers.
/// </summary>
public enum GroundSpoilers
{
    /// <summary>
    /// Ground spoilers armed (deploy automatically).
    /// </summary>
    Armed = 0,

    /// <summary>
    /// Automatic ground spoilers, same as <see cref="Armed"/>.
    /// </summary>
    Auto = Armed
}

/// <summary>
/// CONF 7 / CONFL 9: anti-skid.
/// </summary>
public enum AntiSkid
{
    /// <summary>
    /// Anti-skid on.
    /// </summary>
    On = 1,

    /// <summary>
    /// Same as <see cref="On"/>.
    /// </summary>
    ON = On,

    /// <summary>
    /// Anti-skid on, with the inoperative warning considered.
    /// </summary>
    OnWarning = 2
}

/// <summary>
/// CONF 8 / CONFL 10: thrust reverse credit.
/// </summary>
public enum ThrustReverseCredit
{
    /// <summary>
    /// Credit for the thrust reversers is taken.
    /// </summary>
    Credit = 1,

    /// <summary>
    /// Same as <see cref="Credit"/>: the reversers are considered.
    /// </summary>
    Considered = Credit,

    /// <summary>
    /// Same as <see cref="Credit"/>: credit for all (full) thrust reversers.
    /// </summary>
    FullThrustReversers = Credit
}

/// <summary>
/// CONF 9: landing gear position after the first segment.
/// </summary>
public enum LandingGearPositionAfterFirstSegment
{
    /// <summary>
    /// Gear up.
    /// </summary>
    Up = 0,

    /// <summary>
    /// Gear down.
    /// </summary>
    Down = 1
}

/// <summary>
/// CONF 11 / CONFL 14: APU.
/// </summary>
public enum Apu
{
    /// <summary>
    /// APU available and off.
    /// </summary>
    AvailableAndOff = 0,

    /// <summary>
    /// APU on.
    /// </summary>
    On = 1
}

/// <summary>
/// CONF 12 / CONFL 15: power management system.
/// </summary>
public enum PowerManagementSystem
{
    /// <summary>
    /// Power management system normal (on).
    /// </summary>
    Normal = 0,

    /// <summary>
    /// Power management system off.
    /// </summary>
    OFF = 1,

    /// <summary>
    /// On, with no dropback required.
    /// </summary>
    DropbackNotRequired = 2
}

/// <summary>
/// CONF 15: tire profile.
/// </summary>
public enum TireProfile
{
    /// <summary>
    /// Standard tire profile.
    /// </summary>
    Standard = 0
}

/// <summary>
/// CONF 16 / CONFL 20: tire speed rating.
/// </summary>
public enum TireSpeed
{
    /// <summary>
    /// The database's default tire speed.
    /// </summary>
    Default = 0,

    /// <summary>
    /// 225 mph tires.
    /// </summary>
    Mph225 = 1,

    /// <summary>
    /// Same as <see cref="Mph225"/>.
    /// </summary>
    Speed225 = Mph225,

    /// <summary>
    /// 225 kt tires.
    /// </summary>
    _225Kt = 2
}

/// <summary>
/// CONF 20 / CONFL 24: brakes configuration.
/// </summary>
public enum BrakesConfiguration
{
    /// <summary>
    /// Dual (all) brakes.
    /// </summary>
    Dual = 0,

    /// <summary>
    /// Autobrake (RTO) up.
    /// </summary>
    AutobrakeUp = 1
}

/// <summary>
/// CONF 24 / CONFL 27: one engine out ferry flight.
/// </summary>
public enum OneEngineOutFerryFlight
{
    /// <summary>
    /// Not a ferry flight.
    /// </summary>
    NotOption = 0,

    /// <summary>
    /// Same as <see cref="NotOption"/>: SCAP applies no ferry correction.
    /// </summary>
    ScapNotCorrected = NotOption
}

/// <summary>
/// CONF 25 / CONFL 28: spare engine carriage.
/// </summary>
public enum SpareEngineCarriage
{
    /// <summary>
    /// No spare engine carried.
    /// </summary>
    NotOption = 0,

    /// <summary>
    /// Same as <see cref="NotOption"/>: no spare engine on board.
    /// </summary>
    NotOnBoard = NotOption
}

/// <summary>
/// CONF 36 (approach) / CONFL 3: approach climb flap position, coded in degrees.
/// </summary>
public enum ApproachClimbFlapPosition
{
    /// <summary>
    /// Flaps 15.
    /// </summary>
    Flap15 = 15,

    /// <summary>
    /// Same as <see cref="Flap15"/>.
    /// </summary>
    Flaps15 = Flap15,

    /// <summary>
    /// Flap position number 15, same as <see cref="Flap15"/>.
    /// </summary>
    PositionNo15 = Flap15
}

/// <summary>
/// CONF 43: inflight icing.
/// </summary>
public enum InflightIcing
{
    /// <summary>
    /// No inflight icing.
    /// </summary>
    NoInflightIcingCapfiltration = 0
}

/// <summary>
/// CONF 53 / CONFL 48 (B737-8 LEAP-1B28): tailskid configuration.
/// </summary>
public enum TailskidConfiguration
{
    /// <summary>
    /// Standard tailskid.
    /// </summary>
    Standard = 0,

    /// <summary>
    /// Same as <see cref="Standard"/>.
    /// </summary>
    TailskidIsStandard = Standard,

    /// <summary>
    /// No tailskid option: the standard configuration (code 0).
    /// </summary>
    Off = Standard,

    /// <summary>
    /// Tailskid not installed.
    /// </summary>
    NoInstalled = 1
}

/// <summary>
/// CONF 58 (B737-8 LEAP-1B28) / CONFL 5: landing flap position, coded in degrees.
/// </summary>
public enum LandingFlapPosition4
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
/// CONF 61 (B737-8 LEAP-1B28): approach climb speed flag.
/// </summary>
public enum ApproachClimbSpeedFlag2
{
    /// <summary>
    /// No approach climb speed increment.
    /// </summary>
    Off = 0
}

/// <summary>
/// CONF 68 (B737-8 LEAP-1B28): flight management computer configuration.
/// </summary>
public enum FlightManagementComputerConfiguration
{
    /// <summary>
    /// No FMC installed.
    /// </summary>
    NoFmcInstalled = 0,

    /// <summary>
    /// Same as <see cref="NoFmcInstalled"/>.
    /// </summary>
    Absent = NoFmcInstalled,

    /// <summary>
    /// Standard FMC.
    /// </summary>
    Standard = 1
}

/// <summary>
/// CONF 69 / CONFL 60 (B737-8 LEAP-1B28): flap cutout restoration doors.
/// </summary>
public enum FlapCutoutRestorationDoors
{
    /// <summary>
    /// Standard doors, operating normally.
    /// </summary>
    FlapCutoutRestorationDoorsAreStandard = 0,

    /// <summary>
    /// No door option: the standard doors (code 0).
    /// </summary>
    Off = FlapCutoutRestorationDoorsAreStandard,

    /// <summary>
    /// Same as <see cref="FlapCutoutRestorationDoorsAreStandard"/>: doors operative.
    /// </summary>
    Operative = FlapCutoutRestorationDoorsAreStandard,

    /// <summary>
    /// Doors close with no delay.
    /// </summary>
    NoDelay = 1,

    /// <summary>
    /// Doors not installed.
    /// </summary>
    NotInstalled = 2
}

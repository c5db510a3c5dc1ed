namespace IxbeRio.ScapBoeing.Scap;

// Option codes of the landing program options items (POPTL, ScapLdgProgramOptions) that POPT does
// not share. Where two names mean one setting, the second is an alias of the first. An "OfOpts"
// suffix lists the codes the item accepts for that version (013: 0, 1 and 3).

/// <summary>
/// POPTL 1: calculation option.
/// </summary>
public enum LandingCalculationOption
{
    /// <summary>
    /// Normal landing calculation.
    /// </summary>
    Normal = 0,

    /// <summary>
    /// Calculation in the Boeing unit system.
    /// </summary>
    BoeingUnit = 1
}

/// <summary>
/// POPTL 11: derated go-around thrust level.
/// </summary>
public enum DeratedGoAroundThrustLevel
{
    /// <summary>
    /// Go-around thrust from the flex temperature.
    /// </summary>
    FlexTemperature = 0
}

/// <summary>
/// POPTL 13: threshold speed flag.
/// </summary>
public enum ThresholdSpeedFlag
{
    /// <summary>
    /// No increment: the default threshold speed.
    /// </summary>
    DefaultThresholdSpeed = 0,

    /// <summary>
    /// Same as <see cref="DefaultThresholdSpeed"/>.
    /// </summary>
    Off = DefaultThresholdSpeed
}

/// <summary>
/// POPTL 17: approach climb gross gradient flag.
/// </summary>
public enum ApproachClimbGrossGradientFlag
{
    /// <summary>
    /// No selected gradient.
    /// </summary>
    Off = 0,

    /// <summary>
    /// The gradient in POPTL 18 is used.
    /// </summary>
    SelectedApproachClimbGrossGradient = 1
}

/// <summary>
/// POPTL 19 (B737-8 LEAP-1B28): approach climb speed flag, codes 0, 3 and 4.
/// </summary>
public enum ApproachClimbSpeedFlagOfOpts034
{
    /// <summary>
    /// Normal approach climb speed.
    /// </summary>
    Normal = 0,

    /// <summary>
    /// POPTL 20 is an increment to the approach climb speed (VAA).
    /// </summary>
    SpeedIncrementToVaa = 3,

    /// <summary>
    /// Approach speed option VApp1_s1_38.
    /// </summary>
    VApp1_s1_38 = 4
}

/// <summary>
/// POPTL 19 (the three CFM56-7 versions): approach climb speed flag, codes 0, 1 and 3.
/// </summary>
public enum ApproachClimbSpeedFlagOfOpts013
{
    /// <summary>
    /// Normal approach climb speed.
    /// </summary>
    Normal = 0,

    /// <summary>
    /// POPTL 20 is an increment to VREF.
    /// </summary>
    SpeedIncrementToVref = 1,

    /// <summary>
    /// One engine inoperative approach climb speed.
    /// </summary>
    OneEngineInoperative = 3
}

/// <summary>
/// POPTL 21: landing climb gross gradient flag.
/// </summary>
public enum LandingClimbGrossGradientFlag
{
    /// <summary>
    /// No selected gradient.
    /// </summary>
    Off = 0,

    /// <summary>
    /// The gradient in POPTL 22 is used.
    /// </summary>
    SelectedLandingClimbGrossGradient = 1
}

/// <summary>
/// POPTL 23: landing climb speed flag.
/// </summary>
public enum LandingClimbSpeedFlag
{
    /// <summary>
    /// No selected speed.
    /// </summary>
    Off = 0,

    /// <summary>
    /// The increment or fixed speed in POPTL 24 is used.
    /// </summary>
    SelectedLandingClimbSpeed = 1
}

/// <summary>
/// POPTL 29: time history flag.
/// </summary>
public enum TimeHistoryFlag
{
    /// <summary>
    /// No time history output.
    /// </summary>
    NoTimeHistoryOutput = 0,

    /// <summary>
    /// Level 0, same as <see cref="NoTimeHistoryOutput"/>.
    /// </summary>
    Level0 = NoTimeHistoryOutput
}

/// <summary>
/// POPTL 34 (B737-8 LEAP-1B28): landing procedure, code 0 only.
/// </summary>
public enum LandingProcedureOfOpts0
{
    /// <summary>
    /// Approach and landing with flaps 30.
    /// </summary>
    ApproachLandFlaps30 = 0
}

/// <summary>
/// POPTL 34 (B737-700W CFM56-7B24A): landing procedure, codes 6 and 9.
/// </summary>
public enum LandingProcedureOfOpts_69_
{
    /// <summary>
    /// Approach with flaps 5, landing with flaps 30.
    /// </summary>
    ApproachFlaps5AndLandingFlaps30 = 6
}

/// <summary>
/// POPTL 36: landing distance calculation mode.
/// </summary>
public enum LandingDistanceCalculationMode
{
    /// <summary>
    /// Normal landing distance on a paved runway.
    /// </summary>
    NormalLandingDistanceOnPavement = 0,

    /// <summary>
    /// Full landing calculation.
    /// </summary>
    LandingCalculation = 1,

    /// <summary>
    /// Inline calculation.
    /// </summary>
    InlineCalculation = 2
}

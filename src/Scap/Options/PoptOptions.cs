namespace IxbeRio.ScapBoeing.Scap;

// Option codes of the takeoff program options items (POPT, ScapToProgramOptions). Several are
// also POPTL items (ScapLdgProgramOptions); the item numbers below are the POPT ones. Where two
// names mean one setting, the second is an alias of the first.

/// <summary>
/// POPT 1: calculation option flag.
/// </summary>
public enum TakeoffCalculationOption
{
    /// <summary>
    /// Calculate with the program options given.
    /// </summary>
    ProgramOptions = 0
}

/// <summary>
/// POPT 2: V1/VR range choice flag.
/// </summary>
public enum V1VrRangeChoice
{
    /// <summary>
    /// V1/VR range choice 2.
    /// </summary>
    V1VrRange2 = 2
}

/// <summary>
/// POPT 5: V1/VR choice flag; it tells what POPT 6 holds.
/// </summary>
public enum V1VrChoice
{
    /// <summary>
    /// V1 from VR minimum.
    /// </summary>
    Vrm = 0,

    /// <summary>
    /// POPT 6 is a V1/VR ratio.
    /// </summary>
    Ratio = 1,

    /// <summary>
    /// POPT 6 is a fixed V1 speed.
    /// </summary>
    FixedV1 = 2,

    /// <summary>
    /// Same as <see cref="FixedV1"/>: POPT 6 is a speed in knots.
    /// </summary>
    ValueInKtStartingFromVr = FixedV1,

    /// <summary>
    /// POPT 6 is the ratio for an intermediate V1.
    /// </summary>
    RatioOfIntermediateV1 = 3
}

/// <summary>
/// POPT 7: improved climb choice.
/// </summary>
public enum ImprovedClimbChoice
{
    /// <summary>
    /// Optimum improved climb.
    /// </summary>
    Optimum = 1,

    /// <summary>
    /// Improved climb choice 6.
    /// </summary>
    Dig6 = 2
}

/// <summary>
/// POPT 11: takeoff flight path.
/// </summary>
public enum TakeoffFlightPath
{
    /// <summary>
    /// Normal flight path.
    /// </summary>
    Js1_Normal = 0
}

/// <summary>
/// POPT 14 / POPTL 2: surface contamination condition, taken from the calculation input. The
/// values are the database's contamination codes; no code is named here.
/// </summary>
public enum SurfaceContaminationCondition
{
}

/// <summary>
/// POPT 18: fixed gross level-off height flag.
/// </summary>
public enum FixedGrossLevelOffHeightFlag
{
    /// <summary>
    /// Fixed gross level-off height, option 3.5.
    /// </summary>
    dg3_5 = 1
}

/// <summary>
/// POPT 20 / POPTL 5: trace flag level.
/// </summary>
public enum TraceFlagLevel
{
    /// <summary>
    /// No trace output.
    /// </summary>
    NoTraceOutput = 0,

    /// <summary>
    /// Same as <see cref="NoTraceOutput"/>.
    /// </summary>
    Off = NoTraceOutput,

    /// <summary>
    /// Trace level 0, same as <see cref="NoTraceOutput"/>.
    /// </summary>
    Level0 = NoTraceOutput
}

/// <summary>
/// POPT 23 / POPTL 8: selected maximum computational weight flag.
/// </summary>
public enum SelectedMaxComputationalWeightFlag
{
    /// <summary>
    /// No selected weight: the default computational weight.
    /// </summary>
    DefaultComputationalWeight = 0,

    /// <summary>
    /// Same as <see cref="DefaultComputationalWeight"/>.
    /// </summary>
    Off = DefaultComputationalWeight
}

/// <summary>
/// POPT 25 (B737-700W CFM56-7B24): derated takeoff thrust level.
/// </summary>
public enum DeratedTakeoffThrustLevelOfB24
{
    /// <summary>
    /// No derate.
    /// </summary>
    Off = 0,

    /// <summary>
    /// Derate suppressed.
    /// </summary>
    Suppressed = 1
}

/// <summary>
/// POPT 25 (B737-700W CFM56-7B24A): derated takeoff thrust level.
/// </summary>
public enum DeratedTakeoffThrustLevelOfB24A
{
    /// <summary>
    /// No derate.
    /// </summary>
    Off = 0,

    /// <summary>
    /// Derate suppressed.
    /// </summary>
    Suppressed = 1
}

/// <summary>
/// POPT 25 (B737-800W CFM56-7B26): derated takeoff thrust level.
/// </summary>
public enum DeratedTakeoffThrustLevelOfB26
{
    /// <summary>
    /// No derate.
    /// </summary>
    Off = 0
}

/// <summary>
/// POPT 26: takeoff thrust time limit.
/// </summary>
public enum TakeoffThrustTimeLimit
{
    /// <summary>
    /// Five minutes.
    /// </summary>
    FiveMinutes = 5,

    /// <summary>
    /// The longest limit, ten minutes.
    /// </summary>
    Max = 10
}

/// <summary>
/// POPT 27: improved climb range choice.
/// </summary>
public enum ImprovedClimbRangeChoice
{
    /// <summary>
    /// Improved climb range H0945.
    /// </summary>
    H0945 = 1
}

/// <summary>
/// POPT 30 (B737-8 LEAP-1B28): forward center of gravity position limit flag.
/// </summary>
public enum ForwardCenterOfGravityPositionLimitFlag4
{
    /// <summary>
    /// No forward limit.
    /// </summary>
    Off = 0,

    /// <summary>
    /// Limit from the center of gravity entered manually (POPT 32 required).
    /// </summary>
    Manual = 1,

    /// <summary>
    /// Limit from the center of gravity in POPT 32 (TTB), required.
    /// </summary>
    Ttb = 2
}

/// <summary>
/// POPT 30 (the three CFM56-7 versions) / POPTL 12: forward center of gravity position limit flag.
/// </summary>
public enum ForwardCenterOfGravityPositionLimitFlag2
{
    /// <summary>
    /// The forward limit is not in use.
    /// </summary>
    ForwardCenterOfGravityPositionLimitNotInUse = 0,

    /// <summary>
    /// Same as <see cref="ForwardCenterOfGravityPositionLimitNotInUse"/>.
    /// </summary>
    Off = ForwardCenterOfGravityPositionLimitNotInUse,

    /// <summary>
    /// A selected forward limit (the airplane center of gravity) is used.
    /// </summary>
    SelectedForwardCenterOfGravityPostionLimit = 1,

    /// <summary>
    /// Limit from the center of gravity given (TTB), required.
    /// </summary>
    Ttb = 2
}

/// <summary>
/// POPT 38: output distance adjustment flag.
/// </summary>
public enum OutputDistanceAdjustmentFlag
{
    /// <summary>
    /// Output distances adjusted to the ASDA.
    /// </summary>
    ASDA = 1
}

/// <summary>
/// POPT 49: dry check deactivation.
/// </summary>
public enum DryCheckDeactivation
{
    /// <summary>
    /// The dry check stays active.
    /// </summary>
    Off = 0
}

/// <summary>
/// POPT 50: lowest limit or fixed gross level-off height type.
/// </summary>
public enum LowestLimitOrFixedGrossLevelOffHeightType
{
    /// <summary>
    /// POPT 19 is a fixed height.
    /// </summary>
    FixedHeight = 0,

    /// <summary>
    /// Height type H35.
    /// </summary>
    H35 = 1
}

/// <summary>
/// POPT 51: divided climb/runway limited weight flag.
/// </summary>
public enum DividedClimbRunwayLimitedWeightFlag
{
    /// <summary>
    /// Not divided.
    /// </summary>
    Off = 0
}

/// <summary>
/// POPT 53: use the manufacturer's recommended alignment distances.
/// </summary>
public enum UseMfrRecommendedAlignmentDistancesFlag
{
    /// <summary>
    /// Use the alignment allowances in POPT 12 and 13.
    /// </summary>
    Off = 0,

    /// <summary>
    /// Use the manufacturer's distances, applied before rotation as at the manufacturer's end.
    /// </summary>
    BeforeRoto_SimilarToMfrEnd = 1
}

/// <summary>
/// POPT 54 (B737-8 LEAP-1B28): assumed temperature maximum thrust/power reduction.
/// </summary>
public enum AssumedTemperatureMaxThrustPowerReduction
{
    /// <summary>
    /// No maximum reduction given.
    /// </summary>
    None = 0,

    /// <summary>
    /// Reduction of 25 percent or more allowed.
    /// </summary>
    GreaterThanOrEqualTo25 = 1,

    /// <summary>
    /// At most 25 percent below the thermal rating.
    /// </summary>
    Max1_38_25_BelowThermal = 2
}

/// <summary>
/// POPT 55 (B737-8 LEAP-1B28) / POPTL 15: visibility.
/// </summary>
public enum Visibility
{
    /// <summary>
    /// Sufficient visibility.
    /// </summary>
    Sufficient = 0
}

/// <summary>
/// POPT 56: account for contaminant drag during a rejected takeoff.
/// </summary>
public enum AccountForContaminantDragDuringRtoOperation
{
    /// <summary>
    /// Contaminant drag is accounted for.
    /// </summary>
    Account = 1
}

/// <summary>
/// POPT 57: maximum usable assumed temperature calculation.
/// </summary>
public enum MaxUsableAssumedTemperatureCalculation
{
    /// <summary>
    /// Not calculated.
    /// </summary>
    Off = 0,

    /// <summary>
    /// Calculated with limit Max1_19_30mIAS.
    /// </summary>
    Max1_19_30mIAS = 1
}

/// <summary>
/// POPT 58: assumed temperature calculation procedure; ScapToProgramOptions picks it from the
/// temperature unit.
/// </summary>
public enum AssumedTemperatureCalculationProcedure
{
    /// <summary>
    /// Fixed assumed temperature.
    /// </summary>
    FixedTemperature = 0,

    /// <summary>
    /// From the standard temperature plus 15 degrees for the longest runway.
    /// </summary>
    Deg15StdTempsForLongestRunway = 1
}

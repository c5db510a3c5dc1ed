namespace IxbeRio.ScapBoeing.Scap;

// Codes of the Boeing items outside the four option arrays: the landing runway data
// (ScapLdgRunwayData) and the takeoff output (ScapToOut).

/// <summary>
/// Landing runway data item 7: horizontal distance from threshold crossing to touchdown flag; it
/// tells what item 8 holds.
/// </summary>
public enum HorizontalDistanceFromThresholdCrossingToTouchdownFlag
{
    /// <summary>
    /// Level 0: the database's touchdown distance, item 8 unused.
    /// </summary>
    Level0 = 0
}

/// <summary>
/// Landing runway data item 12: how the operational landing distance factor (item 9) and
/// increment (item 10) apply. The values are the database's option codes; no code is named here.
/// </summary>
public enum OperationalLandingDistanceFactorIncrementOption
{
}

/// <summary>
/// Takeoff output item 27: the parameter the takeoff thrust setting value (item 28) is given in,
/// as the program reports it. No code is named here.
/// </summary>
public enum PrimaryTakeoffThrustSettingParameterFlag
{
}

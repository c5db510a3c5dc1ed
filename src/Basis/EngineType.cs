namespace IxbeRio.ScapBoeing.Basis;

/// <summary>
/// Engine type of an aircraft type (<see cref="AcType"/>). 0 is left for "not set".
/// </summary>
public enum EngineType
{
    /// <summary>
    /// CFM56-3C1.
    /// </summary>
    CFM56_3C1 = 1,

    /// <summary>
    /// IAE V2500.
    /// </summary>
    V2500 = 2,

    /// <summary>
    /// GE CF6-80C2B1F.
    /// </summary>
    CF6_80C2B1F = 3,

    /// <summary>
    /// PW4090.
    /// </summary>
    PW4090 = 4,

    /// <summary>
    /// CFM56-5.
    /// </summary>
    Cfm56_5 = 5,

    /// <summary>
    /// CFM56-7.
    /// </summary>
    Cfm56_7 = 6,

    /// <summary>
    /// Enhanced CFM56-7.
    /// </summary>
    EnhancedCfm56_7 = 7,

    /// <summary>
    /// Softened (derated) CFM56-7.
    /// </summary>
    SoftenedCfm56_7 = 8,

    /// <summary>
    /// 787-8 engine, customer derate 1.
    /// </summary>
    B780_TRENTBEK180_PW4090_Derate1_customer = 9,

    /// <summary>
    /// 787-8 engine, customer derate 2.
    /// </summary>
    B780_TRENTBEK180_PW4090_Derate2_customer = 10,

    /// <summary>
    /// 787-9 GEnx-1B engine.
    /// </summary>
    B781_19_GEnx_1B_62_websiteName = 11,

    /// <summary>
    /// 787-9 GEnx-1B70, derate 1.
    /// </summary>
    B789_GEnx_1B70_Derate1 = 12
}

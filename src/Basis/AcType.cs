namespace IxbeRio.ScapBoeing.Basis;

/// <summary>
/// Aircraft type. With an <see cref="EngineType"/> it keys the aircraft database, the
/// configurations and program options, the working folder and the SCAP version
/// (ScapVersionConsts.GetVersion). 0 is left for "not set".
/// </summary>
public enum AcType
{
    /// <summary>
    /// Boeing 737 freighter.
    /// </summary>
    B737F = 1,

    /// <summary>
    /// Boeing 747-400 freighter.
    /// </summary>
    B747400F = 2,

    /// <summary>
    /// Boeing 777 freighter.
    /// </summary>
    B777F = 3,

    /// <summary>
    /// Boeing 787-8.
    /// </summary>
    B787_8 = 4,

    /// <summary>
    /// Boeing 787-9.
    /// </summary>
    B787_9 = 5,

    /// <summary>
    /// The 787 fleet entered under one type.
    /// </summary>
    TwoDreamliner = 6,

    /// <summary>
    /// 737 type EFR.
    /// </summary>
    EFR = 7,

    /// <summary>
    /// 737 type EFW.
    /// </summary>
    EFW = 8,

    /// <summary>
    /// 737 type BDF.
    /// </summary>
    BDF = 9
}

namespace IxbeRio.ScapBoeing.Scap;

/// <summary>
/// Entry angle onto the runway (takeoff runway data), from which the line-up distance follows.
/// </summary>
public enum BoeingEntryAngle
{
    /// <summary>
    /// No entry angle given.
    /// </summary>
    None = 0,

    /// <summary>
    /// Same as <see cref="None"/>: the runway record gives no entry angle.
    /// </summary>
    NoInput = None
}

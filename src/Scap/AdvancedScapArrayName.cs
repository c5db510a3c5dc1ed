namespace IxbeRio.ScapBoeing.Scap;

/// <summary>
/// The SCAP array a registration override (<see cref="AdvancedAircraftScapItem"/>) applies to.
/// </summary>
public enum AdvancedScapArrayName
{
    /// <summary>
    /// Takeoff aircraft configuration (CONF).
    /// </summary>
    Conf = 0,

    /// <summary>
    /// Takeoff program options (POPT).
    /// </summary>
    Popt = 1,

    /// <summary>
    /// Landing aircraft configuration (CONFL).
    /// </summary>
    CONFL = 2,

    /// <summary>
    /// Landing program options (POPTL).
    /// </summary>
    POPTL = 3
}

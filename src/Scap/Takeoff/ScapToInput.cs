namespace IxbeRio.ScapBoeing.Scap.Takeoff;

/// <summary>
///     The class is stand for <see cref="ScapToInput"/> to <see cref="IScapToManager"/>.
/// </summary>
public class ScapToInput : ScapCommonInput<AcType, EngineType>
{
    /// <summary>
    ///     <para>Departure Time.</para>
    ///     <para>[UTC]</para>
    /// </summary>
    public DateTime? DepartureTime { get; set; }

    /// <summary>
    /// Copied onto the program options for every runway in MapToScapTosAsync.
    /// </summary>
    public SurfaceContaminationCondition SurfaceContaminationCondition { get; set; }

    /// <summary>
    ///     Zero Fule Weight for Aircraft Configuration.
    /// </summary>
    public double? ZeroFuelWeightInKilograms { get; set; }

    /// <summary>
    ///     Assumed Temperature Of Aircraft Temperature For Scap-To Program.
    /// </summary>
    public double? AssumedTemperatureInCelsius { get; set; }
}

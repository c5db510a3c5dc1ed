/*
 * Holds one runway's takeoff data for the RWYD array. Every length, elevation and speed is stored
 * in the unit set captured when the object is built. The full constructor converts each value from
 * the caller's stated units into that set, while slopes, surface and factors are kept as given.
 * Attributes number each property as a SCAP item, or name it as an element.
 */
using IxbeRio.AirportManagement.AirportInformation;
using IxbeRio.ScapBoeing.Version;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;
using Volo.Abp;

namespace IxbeRio.ScapBoeing.Scap.Takeoff;

public class ScapToRunwayData : IHasScapItems, IHasArrayName, IHasScapElements
{
    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();


    protected const string ConstArrayName = "RWYD";

    public string ArrayName => ConstArrayName;

    internal readonly ScapUnit Unit;

    /// <summary>
    /// Reads the ambient unit set once. The readonly field is assigned only here, so the unit
    /// context must be in place before construction, and every conversion in the other constructor
    /// depends on it.
    /// </summary>
    public ScapToRunwayData()
    {
        Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
    }


    /// <summary>
    /// Chains to the parameterless constructor so Unit is set before any ConvertFromTo call below.
    /// By default, altitude is in feet, distances in meters and speeds in km/h.
    /// </summary>
    public ScapToRunwayData(
        string runwayIdentification,
        double elevation,
        RunwayDataType dataType,
        double tora,
        double asdaOrStopway,
        double todaOrClearway,
        double todaSlope,
        double asdaSlope,
        RunwaySurface runwaySurface,
        double asdaMultiplicationFactor = 1,
        double asdaIncrementValue = 0,
        double? runwayWidth = null,
        BoeingEntryAngle entryAngle = BoeingEntryAngle.None,
        double? minV2 = null,
        double? maxV2 = null,
        AltitudeUnit altitudeUnit = AltitudeUnit.Foot,
        DistanceUnit distanceUnit = DistanceUnit.Meter,
        SpeedUnit speedUnit = SpeedUnit.KilometerPerHour
    ) : this()
    {
        // Rejects null, empty or whitespace-only identifiers with an exception before any property
        // is set.
        Check.NotNullOrWhiteSpace(runwayIdentification, nameof(runwayIdentification));
        RunwayIdentification = runwayIdentification;
        Elevation = elevation.ConvertFromTo(altitudeUnit, Unit.Altitude);
        DataType = dataType;
        Tora = tora.ConvertFromTo(distanceUnit, Unit.Distance);
        // Both values are converted as distances whatever DataType says, so a stopway or clearway
        // length is stored in Asda or Toda under those names.
        Asda = asdaOrStopway.ConvertFromTo(distanceUnit, Unit.Distance);
        Toda = todaOrClearway.ConvertFromTo(distanceUnit, Unit.Distance);
        // Slopes and the multiplication factor get no unit conversion. Only the increment value A
        // is converted, from distanceUnit.
        TodaSlope = todaSlope;
        AsdaSlope = asdaSlope;
        Surface = runwaySurface;
        AsdaMultiplicationFactor = asdaMultiplicationFactor;
        AsdaIncrementValue = asdaIncrementValue.ConvertFromTo(distanceUnit, Unit.Distance);
        // The null-conditional keeps an absent width or V2 as null instead of converting it.
        RunwayWidth = runwayWidth?.ConvertFromTo(distanceUnit, Unit.Distance);
        EntryAngle = entryAngle;
        MinV2 = minV2?.ConvertFromTo(speedUnit, Unit.Speed);
        MaxV2 = maxV2?.ConvertFromTo(speedUnit, Unit.Speed);
    }

    [ScapElement("RWYNBR", "{0}")]
    public string RunwayIdentification { get; protected set; }

    [ScapItem(1, Description = "ELEVATION")]
    public double Elevation { get; protected set; }

    [ScapItem(2, Description = "FLAG FOR RUNWAY LENGTH DATA TYPE")]
    public RunwayDataType DataType { get; protected set; }

    [ScapItem(3, Description = "TORA(RUNWAY LENGTH)")]
    public double Tora { get; protected set; }

    [ScapItem(4, Description = "ASDA OR STOPWAY LENGTH")]
    public double Asda { get; protected set; }

    [ScapItem(5, Description = "TODA OR STOPWAY LENGTH")]
    public double Toda { get; protected set; }

    [ScapItem(6, Description = "TODA SLOPE")]
    public double TodaSlope { get; protected set; }

    [ScapItem(7, Description = "ASDA SLOPE")]
    public double AsdaSlope { get; protected set; }

    [ScapItem(8, Description = "RUNWAY SURFACE")]
    public RunwaySurface Surface { get; protected set; }

    [ScapItem(9, Description = "ASDA MULTIPLICATION FACTOR(K)")]
    public double AsdaMultiplicationFactor { get; protected set; }

    [ScapItem(10, Description = "ASDA INCREMENT VALUE(A)")]
    public double AsdaIncrementValue { get; protected set; }

    [ScapItem(11, Description = "RUNWAY WIDTH")]
    public double? RunwayWidth { get; protected set; }

    /// <summary>
    /// Unlike the other items, item 12 carries three attributes naming ScapVersionConsts members
    /// instead of a description, and no property here is numbered 13.
    /// </summary>
    [ScapItem(12, typeof(ScapVersionConsts), "B737_700W_Cfm56_7B24")]
    [ScapItem(12, typeof(ScapVersionConsts), "B737_800W_Cfm56_7B26")]
    [ScapItem(12, typeof(ScapVersionConsts), "B737_8_Leap_1B28")]
    public BoeingEntryAngle EntryAngle { get; protected set; }

    [ScapItem(14, Description = "MINIMUM V2(TAS)")]
    public double? MinV2 { get; protected set; }

    [ScapItem(15, Description = "MAXIMUM V2(TAS)")]
    public double? MaxV2 { get; protected set; }

    /// <summary>
    /// Neither identifier is set by the constructors or tagged as a SCAP item, so callers assign
    /// them after construction.
    /// </summary>
    public Guid? RunwayId { get; set; }
    public Guid? QfuId { get; set; }
}

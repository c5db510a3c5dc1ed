// Replaces the maker's ScapCommon module (not in this repository): the unit enums, the unit set of
// a SCAP run and its ambient accessor.
using System.Threading;
using IxbeRio.ScapCommon.Attributes;

namespace IxbeRio.ScapCommon.Scap
{
    public enum SpeedUnit
    {
        Knot = 0,
        Knots = Knot,
        Kts = Knot,
        KilometerPerHour = 1
    }

    public enum DistanceUnit
    {
        Meter = 0,
        Meters = Meter,
        M = Meter,
        Foot = 1,
        Feet = Foot,
        Ft = Foot
    }

    public enum AltitudeUnit
    {
        Foot = 0,
        Feet = Foot,
        Ft = Foot,
        Meter = 1,
        Meters = Meter,
        M = Meter
    }

    public enum WeightUnit
    {
        Kilogram = 0,
        Kilograms = Kilogram,
        Kg = Kilogram,
        Pound = 1,
        Pounds = Pound,
        Lb = Pound
    }

    /// <summary>
    /// Temperature scales; <see cref="Owat"/> is counted in degrees Celsius.
    /// </summary>
    public enum TemperatureUnit
    {
        Celsius = 0,
        Celcius = Celsius,
        C = Celsius,
        Degree = Celsius,
        Fahrenheit = 1,
        F = Fahrenheit,
        Kelvin = 2,
        K = Kelvin,
        Owat = 3
    }

    public enum PressureUnit
    {
        HectoPascal = 0,
        InHg = 1
    }

    public enum ContaminationDepthUnit
    {
        M = 0,
        Meter = M,
        Millimeter = 1,
        Mm = Millimeter,
        Inch = 2
    }
}

namespace IxbeRio.ScapCommon.Scap.Units
{
    /// <summary>
    /// The units SCAP values are written in; converted into the <c>UNIT</c>/<c>UNITL</c> array.
    /// </summary>
    public class ScapUnit
    {
        public static ScapUnit Default { get; } = new();

        [ScapItem(1, Description = "ALTITUDE UNIT")]
        public AltitudeUnit Altitude { get; init; } = AltitudeUnit.Foot;

        [ScapItem(2, Description = "DISTANCE UNIT")]
        public DistanceUnit Distance { get; init; } = DistanceUnit.Meter;

        [ScapItem(3, Description = "SPEED UNIT")]
        public SpeedUnit Speed { get; init; } = SpeedUnit.Knot;

        [ScapItem(4, Description = "WEIGHT UNIT")]
        public WeightUnit Weight { get; init; } = WeightUnit.Kilogram;

        [ScapItem(5, Description = "TEMPERATURE UNIT")]
        public TemperatureUnit Temperature { get; init; } = TemperatureUnit.Celsius;

        [ScapItem(6, Description = "PRESSURE UNIT")]
        public PressureUnit Pressure { get; init; } = PressureUnit.HectoPascal;

        [ScapItem(7, Description = "CONTAMINATION DEPTH UNIT")]
        public ContaminationDepthUnit ContaminationDepth { get; init; } = ContaminationDepthUnit.Millimeter;
    }

    /// <summary>
    /// The unit set of the current async flow (<see cref="ScapUnit.Default"/> when none was set).
    /// </summary>
    public class AsyncLocalScapUnitAccessor
    {
        private static readonly AsyncLocal<ScapUnit> Current = new();

        public static AsyncLocalScapUnitAccessor Instance { get; } = new();

        public ScapUnit Unit
        {
            get => Current.Value ?? ScapUnit.Default;
            set => Current.Value = value;
        }
    }
}

// Replaces the maker's ScapCommon module (not in this repository): unit conversions and the
// enum-capable To<TEnum>() for ints.
using System;
using IxbeRio.ScapCommon.Scap;

namespace IxbeRio.ScapCommon.Extensions;

public static class ScapUnitExtensions
{
    /// <summary>
    /// Converts a speed; factors are metres per second.
    /// </summary>
    public static double ConvertFromTo(this double value, SpeedUnit from, SpeedUnit to)
        => from == to ? value : value * SpeedFactor(from) / SpeedFactor(to);

    /// <summary>
    /// Converts a distance; factors are metres.
    /// </summary>
    public static double ConvertFromTo(this double value, DistanceUnit from, DistanceUnit to)
        => from == to ? value : value * LengthFactor(from == DistanceUnit.Foot) / LengthFactor(to == DistanceUnit.Foot);

    /// <summary>
    /// Converts an altitude; factors are metres.
    /// </summary>
    public static double ConvertFromTo(this double value, AltitudeUnit from, AltitudeUnit to)
        => from == to ? value : value * LengthFactor(from == AltitudeUnit.Foot) / LengthFactor(to == AltitudeUnit.Foot);

    /// <summary>
    /// Converts a weight; factors are kilograms.
    /// </summary>
    public static double ConvertFromTo(this double value, WeightUnit from, WeightUnit to)
        => from == to ? value : value * WeightFactor(from) / WeightFactor(to);

    /// <summary>
    /// Converts a pressure; factors are hectopascals.
    /// </summary>
    public static double ConvertFromTo(this double value, PressureUnit from, PressureUnit to)
        => from == to ? value : value * PressureFactor(from) / PressureFactor(to);

    /// <summary>
    /// Converts a contaminant depth; factors are metres.
    /// </summary>
    public static double ConvertFromTo(this double value, ContaminationDepthUnit from, ContaminationDepthUnit to)
        => from == to ? value : value * DepthFactor(from) / DepthFactor(to);

    /// <summary>
    /// Converts a temperature through degrees Celsius.
    /// </summary>
    public static double ConvertFromTo(this double value, TemperatureUnit from, TemperatureUnit to)
    {
        if (from == to) return value;
        var celsius = from switch
        {
            TemperatureUnit.Fahrenheit => (value - 32) * 5 / 9,
            TemperatureUnit.Kelvin => value - 273.15,
            _ => value
        };
        return to switch
        {
            TemperatureUnit.Fahrenheit => celsius * 9 / 5 + 32,
            TemperatureUnit.Kelvin => celsius + 273.15,
            _ => celsius
        };
    }

    /// <summary>
    /// Converts an int to the enum member of that value (ABP's <c>To&lt;T&gt;</c> rejects enums).
    /// </summary>
    public static TEnum To<TEnum>(this int value) where TEnum : struct, Enum
        => (TEnum)Enum.ToObject(typeof(TEnum), value);

    private static double SpeedFactor(SpeedUnit unit) => unit switch
    {
        SpeedUnit.Knot => 1852.0 / 3600,
        SpeedUnit.KilometerPerHour => 1000.0 / 3600,
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, null)
    };

    private static double LengthFactor(bool foot) => foot ? 0.3048 : 1;

    private static double WeightFactor(WeightUnit unit) => unit switch
    {
        WeightUnit.Kilogram => 1,
        WeightUnit.Pound => 0.45359237,
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, null)
    };

    private static double PressureFactor(PressureUnit unit) => unit switch
    {
        PressureUnit.HectoPascal => 1,
        PressureUnit.InHg => 33.8638866667,
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, null)
    };

    private static double DepthFactor(ContaminationDepthUnit unit) => unit switch
    {
        ContaminationDepthUnit.M => 1,
        ContaminationDepthUnit.Millimeter => 0.001,
        ContaminationDepthUnit.Inch => 0.0254,
        _ => throw new ArgumentOutOfRangeException(nameof(unit), unit, null)
    };
}

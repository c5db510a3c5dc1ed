// Stands in for Boeing's STAS (takeoff) and LAND (landing) SCAP programs, host programs that are not
// rebuilt here: the figures are plain formulas of the input values (runway length, elevation,
// temperature, wind, pressure, flap), not aircraft data.
using System;
using System.Collections.Generic;

namespace BoeingScap;

/// <summary>
/// The unit set of the input: the UNIT (takeoff) or UNITL (landing) array, positions 1 altitude
/// (0 ft, 1 m), 2 distance (0 m, 1 ft), 3 speed (0 kt, 1 km/h), 4 weight (0 kg, 1 lb),
/// 5 temperature (0 C, 1 F, 2 K), 6 pressure (0 hPa, 1 inHg); a position not given takes the first
/// choice. The formulas work in ft, m, kt, kg, C and hPa.
/// </summary>
public sealed class Units
{
    private readonly Func<int, double> _code;

    public Units(ScapInput input, string array)
    {
        _code = position => input.Get(array, position) ?? 0;
    }

    public double AltitudeToFeet(double value) => _code(1) == 1 ? value / 0.3048 : value;

    public double DistanceToMeters(double value) => _code(2) == 1 ? value * 0.3048 : value;

    public double SpeedToKnots(double value) => _code(3) == 1 ? value / 1.852 : value;

    public double SpeedFromKnots(double knots) => _code(3) == 1 ? knots * 1.852 : knots;

    public double WeightToKilograms(double value) => _code(4) == 1 ? value * 0.45359237 : value;

    public double WeightFromKilograms(double kilograms) => _code(4) == 1 ? kilograms / 0.45359237 : kilograms;

    public double TemperatureToCelsius(double value) => _code(5) switch
    {
        1 => (value - 32) * 5 / 9,
        2 => value - 273.15,
        _ => value
    };

    public double PressureToHectoPascals(double value) => _code(6) == 1 ? value * 33.8639 : value;
}

/// <summary>
/// Figures shared by takeoff and landing.
/// </summary>
public static class Atmosphere
{
    /// <summary>
    /// Pressure altitude in ft from the altitude flag and value (0 pressure altitude, 1 QNH, 2 QFE;
    /// 27 ft per hPa); the runway elevation when neither is given.
    /// </summary>
    public static double PressureAltitudeFeet(double? flag, double? value, double elevationFeet, Units units)
    {
        if (value is not { } v)
        {
            return elevationFeet;
        }

        return flag switch
        {
            1 => elevationFeet + (1013.25 - units.PressureToHectoPascals(v)) * 27,
            2 => (1013.25 - units.PressureToHectoPascals(v)) * 27,
            _ => units.AltitudeToFeet(v)
        };
    }

    /// <summary>
    /// Standard-atmosphere density ratio at the pressure altitude and outside air temperature.
    /// </summary>
    public static double DensityRatio(double pressureAltitudeFeet, double temperatureCelsius)
    {
        var pressureRatio = Math.Pow(1 - 6.8756e-6 * pressureAltitudeFeet, 5.2559);
        return pressureRatio / ((temperatureCelsius + 273.15) / 288.15);
    }

    /// <summary>
    /// Length credit of the wind component in kt (positive head wind): 0.4 % per kt of head wind,
    /// 1.5 % off per kt of tail wind.
    /// </summary>
    public static double WindFactor(double windKnots) => windKnots >= 0 ? 1 + 0.004 * windKnots : 1 + 0.015 * windKnots;

    /// <summary>
    /// Pressure altitude in ft, temperature in C and density ratio at the runway, from the met array
    /// <paramref name="met"/> ((4) altitude flag, (5) its value); null, with an error line, when the
    /// density ratio is out of range.
    /// </summary>
    public static (double PressureAltitude, double Celsius, double Density)? Air(ScapInput input, string met,
        double elevation, double temperature, Units units, string runway, List<string> errors)
    {
        var pressureAltitude = PressureAltitudeFeet(input.Get(met, 4), input.Get(met, 5), units.AltitudeToFeet(elevation), units);
        var celsius = units.TemperatureToCelsius(temperature);
        var density = DensityRatio(pressureAltitude, celsius);
        if (double.IsNaN(density) || density <= 0.3)
        {
            errors.Add($"RUNWAY {runway}: ALTITUDE {pressureAltitude:0} FT / TEMPERATURE {celsius:0} C OUT OF RANGE");
            return null;
        }

        return (pressureAltitude, celsius, density);
    }
}

/// <summary>
/// STAS: CLIMIT(1) maximum takeoff weight, CLIMIT(5) V2, CLIMIT(6) VR, CLIMIT(7) minimum V1,
/// CLIMIT(13) maximum V1, CLIMIT(19) balanced V1, CLIMIT(27) thrust setting parameter (1, N1) and
/// CLIMIT(28) its value.
/// </summary>
public static class Takeoff
{
    /// <summary>
    /// Shortest usable length in m below which no weight is given.
    /// </summary>
    private const double MinimumLengthMeters = 900;

    public static Dictionary<(string, int), double> Calculate(ScapInput input, List<string> errors)
    {
        var results = new Dictionary<(string, int), double>();
        var units = new Units(input, "UNIT");
        var runway = input.Elements.GetValueOrDefault("RWYNBR") ?? "?";

        var elevation = input.Get("RWYD", 1);
        var tora = input.Get("RWYD", 3);
        var temperature = input.Get("XMET", 1);
        var flap = input.Get("CONF", 3) ?? input.Get("CONF", 29) ?? input.Get("CONF", 28);
        if (elevation == null || tora == null || temperature == null || flap == null)
        {
            var missing = elevation == null ? "RWYD(1) ELEVATION" : tora == null ? "RWYD(3) TORA"
                : temperature == null ? "XMET(1) TEMPERATURE" : "CONF(3) FLAP POSITION";
            errors.Add($"RUNWAY {runway}: {missing} MISSING");
            return results;
        }

        // TORA, ASDA and TODA less the alignment allowances; an ASDA or TODA shorter than TORA is
        // a stopway or clearway length.
        var toraMeters = units.DistanceToMeters(tora.Value - (input.Get("POPT", 12) ?? 0));
        var asdaMeters = ExtendedLength(units.DistanceToMeters(input.Get("RWYD", 4) ?? tora.Value), toraMeters)
                         - units.DistanceToMeters(input.Get("POPT", 13) ?? 0);
        var todaMeters = ExtendedLength(units.DistanceToMeters(input.Get("RWYD", 5) ?? tora.Value), toraMeters);

        // Clearway counts up to 15 % of TORA; 5 % of length off per % of up slope; 10 % off a wet
        // or contaminated surface (POPT(14) not 0).
        var available = Math.Min(Math.Min(todaMeters, 1.15 * toraMeters), asdaMeters);
        var wind = units.SpeedToKnots(input.Get("XMET", 2) ?? 0);
        var effective = available * (1 - 0.05 * (input.Get("RWYD", 6) ?? 0)) * Atmosphere.WindFactor(wind)
                        * ((input.Get("POPT", 14) ?? 0) != 0 ? 0.9 : 1);
        if (effective < MinimumLengthMeters)
        {
            errors.Add($"RUNWAY {runway}: RUNWAY TOO SHORT FOR ANY WEIGHT ({effective:0} M EFFECTIVE LENGTH)");
            return results;
        }

        if (Atmosphere.Air(input, "XMET", elevation.Value, temperature.Value, units, runway, errors) is not { } air)
        {
            return results;
        }

        // Weight grows with the square root of the effective length and of the density ratio, and
        // with the flap setting (0.4 % per degree from flap 5).
        var flapDegrees = Math.Clamp(flap.Value, 0, 30);
        var weight = 1500 * Math.Sqrt(effective) * Math.Sqrt(air.Density) * (1 + 0.004 * (flapDegrees - 5));
        if ((input.Get("POPT", 23) ?? 0) != 0 && input.Get("POPT", 24) is { } selected)
        {
            weight = Math.Min(weight, units.WeightToKilograms(selected));
        }

        // Stall speed from the weight and flap; V2 = 1.2 VS, VR 6 kt below V2, balanced V1 3 kt
        // below VR, V1 range from 12 kt below balanced V1 up to VR.
        var stall = 0.45 * Math.Sqrt(weight) / Math.Sqrt(1 + 0.02 * (flapDegrees - 5));
        var v2 = 1.2 * stall;
        var vr = v2 - 6;
        var v1Balanced = vr - 3;

        results[("CLIMIT", 1)] = Math.Round(units.WeightFromKilograms(weight));
        results[("CLIMIT", 5)] = Math.Round(units.SpeedFromKnots(v2), 1);
        results[("CLIMIT", 6)] = Math.Round(units.SpeedFromKnots(vr), 1);
        results[("CLIMIT", 7)] = Math.Round(units.SpeedFromKnots(v1Balanced - 12), 1);
        results[("CLIMIT", 13)] = Math.Round(units.SpeedFromKnots(vr), 1);
        results[("CLIMIT", 19)] = Math.Round(units.SpeedFromKnots(v1Balanced), 1);
        // N1 (%) rises 0.3 per 1000 ft of pressure altitude and 0.08 per degree C, at most 102.
        results[("CLIMIT", 27)] = 1;
        results[("CLIMIT", 28)] = Math.Round(Math.Min(102, 93 + 0.3 * air.PressureAltitude / 1000 + 0.08 * air.Celsius), 1);
        return results;
    }

    private static double ExtendedLength(double value, double tora) => value < tora ? tora + value : value;
}

/// <summary>
/// LAND: CLIMIL(1) maximum landing weight from the landing distance available.
/// </summary>
public static class Landing
{
    /// <summary>
    /// Shortest usable length in m below which no weight is given.
    /// </summary>
    private const double MinimumLengthMeters = 800;

    public static Dictionary<(string, int), double> Calculate(ScapInput input, List<string> errors)
    {
        var results = new Dictionary<(string, int), double>();
        var units = new Units(input, "UNITL");
        var runway = input.Elements.GetValueOrDefault("RWYNBL") ?? "?";

        var elevation = input.Get("RWYDL", 1);
        var lda = input.Get("RWYDL", 2);
        var temperature = input.Get("XMETL", 1);
        if (elevation == null || lda == null || temperature == null)
        {
            var missing = elevation == null ? "RWYDL(1) ELEVATION" : lda == null ? "RWYDL(2) LDA" : "XMETL(1) TEMPERATURE";
            errors.Add($"RUNWAY {runway}: {missing} MISSING");
            return results;
        }

        // The actual distance allowed is (LDA - A) / K (RWYDL(6), RWYDL(5)), divided by the 1.67
        // landing distance factor, and by 1.15 more on a wet or contaminated surface (POPTL(2) not 0).
        var factor = input.Get("RWYDL", 5) is { } k and > 0 ? k : 1;
        var allowed = (units.DistanceToMeters(lda.Value) - units.DistanceToMeters(input.Get("RWYDL", 6) ?? 0)) / factor;
        var wet = (input.Get("POPTL", 2) ?? 0) != 0 ? 1.15 : 1;
        if (allowed < MinimumLengthMeters)
        {
            errors.Add($"RUNWAY {runway}: RUNWAY TOO SHORT FOR ANY WEIGHT ({allowed:0} M LANDING DISTANCE AVAILABLE)");
            return results;
        }

        if (Atmosphere.Air(input, "XMETL", elevation.Value, temperature.Value, units, runway, errors) is not { } air)
        {
            return results;
        }

        // The stopping distance is 0.022 m per kg at density ratio 1, growing as the density falls;
        // the wind factor applies, and 3 % of length per % of up slope is gained.
        var wind = units.SpeedToKnots(input.Get("XMETL", 2) ?? 0);
        var weight = allowed / 1.67 / wet * air.Density / 0.022 * Atmosphere.WindFactor(wind)
                     * (1 + 0.03 * (input.Get("RWYDL", 3) ?? 0));
        results[("CLIMIL", 1)] = Math.Round(units.WeightFromKilograms(weight));
        return results;
    }
}

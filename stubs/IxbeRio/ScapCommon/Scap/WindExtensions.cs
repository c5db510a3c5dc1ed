// Replaces the maker's ScapCommon module (not in this repository): wind components on a runway.
using System;

namespace IxbeRio.ScapCommon.Scap;

public static class WindExtensions
{
    /// <summary>
    /// Head-wind component (positive head wind, negative tail wind) on a runway of
    /// <paramref name="magneticBearing"/> of a wind from <paramref name="windDirection"/> (degrees),
    /// rounded to <paramref name="digits"/>.
    /// </summary>
    public static double GetWindComponent(this double magneticBearing, double windDirection, double windSpeed, int digits)
        => Math.Round(windSpeed * Math.Cos(ToRadians(windDirection - magneticBearing)), digits);

    /// <summary>
    /// Cross-wind component (positive from the right, negative from the left), rounded to
    /// <paramref name="digits"/>.
    /// </summary>
    public static double GetCrossWindComponent(this double magneticBearing, double windDirection, double windSpeed, int digits)
        => Math.Round(windSpeed * Math.Sin(ToRadians(windDirection - magneticBearing)), digits);

    public static double GetWindComponent(this short magneticBearing, double windDirection, double windSpeed, int digits)
        => ((double)magneticBearing).GetWindComponent(windDirection, windSpeed, digits);

    public static double GetCrossWindComponent(this short magneticBearing, double windDirection, double windSpeed, int digits)
        => ((double)magneticBearing).GetCrossWindComponent(windDirection, windSpeed, digits);

    private static double ToRadians(double degrees) => degrees * Math.PI / 180;
}

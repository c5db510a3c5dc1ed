// Replaces the maker's ScapCommon module (not in this repository): the common calculation request.
using System;

namespace IxbeRio.ScapCommon.Scap;

/// <summary>
/// What a takeoff or landing calculation is asked for: type pair, registration, airport and weather.
/// </summary>
public class ScapCommonInput<TAcType, TEngineType>
{
    public TAcType AcType { get; set; }

    public TEngineType EngineType { get; set; }

    /// <summary>
    /// Registration; its overrides apply when given.
    /// </summary>
    public string AcReg { get; set; }

    /// <summary>
    /// The time whose stored options and configuration are used (UTC); null for the current ones.
    /// </summary>
    public DateTime? Timestamp { get; set; }

    public string AirportIcaoIdentifier { get; set; }

    public Guid? AirportId { get; set; }

    /// <summary>
    /// Direction the wind blows from, in degrees.
    /// </summary>
    public double WindDirection { get; set; }

    public double WindSpeedInKt { get; set; }

    public double TemperatureInCelsius { get; set; }

    public double QnhInHPa { get; set; } = 1013.25;
}

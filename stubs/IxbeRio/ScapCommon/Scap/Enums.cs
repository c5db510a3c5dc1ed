// Replaces the maker's ScapCommon module (not in this repository): the common SCAP enums.
using System.ComponentModel.DataAnnotations;

namespace IxbeRio.ScapCommon.Scap;

/// <summary>
/// Error flag of a SCAP result.
/// </summary>
public enum ErrorCode
{
    None = 0,
    ConversionError = 1
}

/// <summary>
/// The calculation a SCAP manager runs.
/// </summary>
public enum CalculationStage
{
    TakeoffObstacle = 0,
    Landing = 1
}

/// <summary>
/// Meaning of the altitude value of the meteorological conditions.
/// </summary>
public enum AltitudeFlag
{
    PressureAltitude = 0,
    AirportPressureAltitude = PressureAltitude,
    Qnh = 1,
    QNH = Qnh,
    Qfe = 2,
    QFE = Qfe
}

/// <summary>
/// How the runway length data is given.
/// </summary>
public enum RunwayDataType
{
    Boeing = 0,
    Standard = 1
}

/// <summary>
/// Reference of the obstacle heights and distances of an airport file.
/// </summary>
public enum ObstacleDatumFlag
{
    AerodromeElevation = 0,
    ThresholdElevation = 1
}

/// <summary>
/// Obstacle height reference; the display name is the flag letter of the airport record.
/// </summary>
public enum ObstacleHeightReference
{
    [Display(Name = "M")] MSL = 0,
    [Display(Name = "R")] Runway = 1
}

/// <summary>
/// Obstacle distance reference; the display name is the flag letter of the airport record.
/// </summary>
public enum ObstacleDistanceReference
{
    [Display(Name = "A")] Aerodrome = 0,
    [Display(Name = "T")] Threshold = 1
}

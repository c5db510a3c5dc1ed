// Replaces the maker's AirportManagement module (not in this repository): the runway enums of the
// airport information.
namespace IxbeRio.AirportManagement.AirportInformation;

/// <summary>
/// Surface of a runway part as the airport information records it; the number is what the SCAP
/// runway records carry.
/// </summary>
public enum RunwaySurface
{
    Unknown = 0,
    Dry = 1,
    Wet = 2,
    Asphalt = 3
}

/// <summary>
/// Pavement type of a runway (the PCN pavement letter).
/// </summary>
public enum RunwayPavement
{
    Unknown = 0,
    Rigid = 1,
    Flexible = 2
}

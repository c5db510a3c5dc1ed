/*
 * Plain data holder for one runway direction: its ids, declared distances, elevations, slope,
 * entry angle, pavement and the surface for each phase. Each property name carries its unit.
 */
using System;
using IxbeRio.AirportManagement.AirportInformation;

namespace IxbeRio.ScapBoeing.Scap.Data;

public class BoeingQfuItem
{
    /// <summary>
    /// Both ids are nullable, so an item can exist before it is linked to stored runway or QFU
    /// records.
    /// </summary>
    public Guid? RunwayId { get; set; }

    public Guid? QfuId { get; set; }
    public string RunwayIdentifier { get; set; } = null!;

    public int? WidthInMeters { get; set; }

    public short? MagneticBearing { get; set; }

    public string? Ident { get; set; }

    public int ToraInMeters { get; set; }

    public int AsdaInMeters { get; set; }

    public int TodaInMeters { get; set; }
    /// <summary>
    /// Unlike TORA, ASDA and TODA, the LDA is nullable, so a direction may carry no landing
    /// distance.
    /// </summary>
    public int? LdaInMeters { get; set; }
    public double RunwayEndElevationInFeet { get; set; }

    public double ThresholdElevationInFeet { get; set; }

    public double SlopeInPercent { get; set; }

    public BoeingEntryAngle? EntryAngle { get; set; }
    
    public RunwayPavement RunwayPavement { get; set; }

    public RunwaySurface? TakeoffRunwaySurface { get; set; }

    public RunwaySurface? StopwayRunwaySurface { get; set; }

    public RunwaySurface? LandingRunwaySurface { get; set; }
}

/*
 * Holds one airport and renders it, with its runways, as an AIRPORT1 text block. The protected
 * constructor reads the unit from AsyncLocalScapUnitAccessor, so an instance must be created while
 * that ambient unit is set. The public constructor validates the text inputs, maps the obstacle
 * datum flag to height and distance references, and converts elevation into that unit. ToString
 * writes the fields on one tab-separated line, then appends each RwysData's text on its own line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Units;
using IxbeRio.ZmvbMissia.Extensions;
using Volo.Abp;

namespace IxbeRio.ScapBoeing.Scap.AirportData;

public class Airport1
{
    /// <summary>
    /// Captured once by the protected constructor, and read by both the elevation conversion and
    /// the unit letters in ToString, so the two always agree.
    /// </summary>
    internal readonly ScapUnit Unit;

    public string IcaoIdentifier { get; protected set; } = null!;

    public string Name { get; protected set; } = null!;

    public string City { get; protected set; } = null!;

    public ObstacleHeightReference HeightReference { get; protected set; }

    public ObstacleDistanceReference DistanceReference { get; protected set; }

    public int Elevation { get; protected set; }

    public List<RwysData> Runways { get; protected set; }

    public Airport1(string icaoIdentifier, string name, string city, ObstacleDatumFlag obstacleDatumFlag, double elevation, List<RwysData> runways, AltitudeUnit altitudeUnit = AltitudeUnit.Foot)
        : this()
    {
        // Check.Length sets only maximum lengths here: the identifier may have up to 4 characters,
        // and the name and city up to 18 each. City is never null-checked, and ToString tolerates
        // a null city.
        Check.NotNullOrWhiteSpace(icaoIdentifier, nameof(icaoIdentifier));
        Check.Length(icaoIdentifier, nameof(icaoIdentifier), 4);
        Check.NotNullOrWhiteSpace(name, nameof(name));
        Check.Length(name, nameof(name), 18);
        Check.Length(city, nameof(city), 18);
        Check.NotNullOrEmpty(runways, nameof(runways));

        IcaoIdentifier = icaoIdentifier;
        Name = name;
        City = city;
        // Any other flag value throws, so HeightReference and DistanceReference are always set
        // together as one of two pairs.
        switch (obstacleDatumFlag)
        {
            case ObstacleDatumFlag.AerodromeElevation:
                HeightReference = ObstacleHeightReference.MSL;
                DistanceReference = ObstacleDistanceReference.Aerodrome;
                break;
            case ObstacleDatumFlag.ThresholdElevation:
                HeightReference = ObstacleHeightReference.Runway;
                DistanceReference = ObstacleDistanceReference.Threshold;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(obstacleDatumFlag), obstacleDatumFlag, null);
        }
        // Converted from altitudeUnit into the captured altitude unit and rounded to a whole
        // number. Math.Round sends exact halves to the even integer, so 304.5 becomes 304.
        Elevation = (int)Math.Round(elevation.ConvertFromTo(altitudeUnit, Unit.Altitude));
        Runways = runways;
    }

    protected Airport1()
    {
        Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
    }

    public override string ToString()
    {
        var sb = new StringBuilder();

        sb.AppendLine("AIRPORT1");
        sb.AppendFormat("\t'{0}'\t'{1}'\t'{2}'\t", IcaoIdentifier,  Name.Replace("'", "''"), City?.Replace("'", "''"));
        // Any unit other than Meter gives F. The four-letter code joins the altitude letter, the
        // distance letter and the display names of the two references.
        var altitudeUnitLetter = Unit.Altitude == AltitudeUnit.Meter ? 'M' : 'F';
        var distanceUnitLetter = Unit.Distance == DistanceUnit.Meter ? 'M' : 'F';
        sb.AppendFormat("'{0}{1}{2}{3}'\t", altitudeUnitLetter, distanceUnitLetter, HeightReference.DisplayNameOrStringValue(), DistanceReference.DisplayNameOrStringValue());
        sb.AppendLine(Elevation.ToString());
        foreach (var rwysData in Runways)
        {
            sb.AppendLine(rwysData.ToString());
        }

        return sb.ToString();
    }
}

/*
 * Holds one runway's distances, slopes, surface and obstacles, and renders them as a RWYS text
 * block. Like Airport1, the protected constructor captures the ambient unit, and the main
 * constructor converts each distance into that unit and rounds it. The second public constructor
 * runs the first and then replaces the default empty obstacle list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using IxbeRio.AirportManagement.AirportInformation;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;
using Volo.Abp;

namespace IxbeRio.ScapBoeing.Scap.AirportData;

public class RwysData
{
    /// <summary>
    /// Captured by the protected constructor, which both public constructors reach, so every
    /// distance is converted against this one unit.
    /// </summary>
    internal readonly ScapUnit Unit;
    /// <summary>
    /// Not set by either constructor; callers assign it afterwards.
    /// </summary>
    public Guid? RunwayId { get; set; }

    public string RunwayDesignator { get; protected set; } = null!;

    public RunwayDataType DataType { get; protected set; }

    public int Tora { get; protected set; }

    public int TodaOrClearway { get; protected set; }

    public int AsdaOrStopway { get; protected set; }

    public int Lda { get; protected set; }

    public double TodaSlope { get; protected set; }
    public double AsdaSlope { get; protected set; }

    public double LdaSlope { get; protected set; }

    public List<ScapObstacleItem> Obstacles { get; protected set; } = new List<ScapObstacleItem>();

    public RunwaySurface RunwaySurface { get; protected set; }

    public RwysData(string runwayDesignator, RunwayDataType dataType, double tora, double asdaOrStopway, double todaOrClearway, double lda, double todaSlope, double asdaSlope, double ldaSlope, RunwaySurface runwaySurface,
        DistanceUnit distanceUnit = DistanceUnit.Meter)
        : this()
    {
        Check.NotNullOrWhiteSpace(runwayDesignator, nameof(runwayDesignator));
        // The designator must be non-blank and at most 7 characters long.
        Check.Length(runwayDesignator, nameof(runwayDesignator), 7);
        RunwayDesignator = runwayDesignator;
        DataType = dataType;
        // Distances are converted from distanceUnit, with metres as the default, and then rounded.
        // Slopes are stored unchanged. Note that the parameter order is tora, asda, toda, which
        // differs from the order of the properties.
        Tora = (int)Math.Round(tora.ConvertFromTo(distanceUnit, Unit.Distance));
        AsdaOrStopway = (int)Math.Round(asdaOrStopway.ConvertFromTo(distanceUnit, Unit.Distance));
        TodaOrClearway = (int)Math.Round(todaOrClearway.ConvertFromTo(distanceUnit, Unit.Distance));
        Lda = (int)Math.Round(lda.ConvertFromTo(distanceUnit, Unit.Distance));
        TodaSlope = todaSlope;
        AsdaSlope = asdaSlope;
        LdaSlope = ldaSlope;
        RunwaySurface = runwaySurface;
    }

    public RwysData(string runwayDesignator, RunwayDataType dataType, double tora, double asdaOrStopway, double todaOrClearway, double lda, double todaSlope, double asdaSlope, double ldaSlope, RunwaySurface runwaySurface, List<ScapObstacleItem> obstacles,
        DistanceUnit distanceUnit = DistanceUnit.Meter)
        : this(runwayDesignator, dataType, tora, asdaOrStopway, todaOrClearway, lda, todaSlope, asdaSlope, ldaSlope, runwaySurface, distanceUnit)
    {
        // The list must not be null, but an empty list is accepted and gives an obstacle count of
        // 0.
        Check.NotNull(obstacles, nameof(obstacles));
        Obstacles = obstacles;
    }

    protected RwysData()
    {
        Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
    }

    public override string ToString()
    {
        var sb = new StringBuilder();

        sb.AppendLine("RWYS");
        // TODA or clearway is written before ASDA or stopway, and enums are written as integers.
        // The F format under the invariant culture gives two decimals, so a slope of 0.5 is
        // written as 0.50.
        sb.AppendFormat(CultureInfo.InvariantCulture, "\t'{0}'\t{1}\t{2}\t{3}\t{4}\t{5}\t{6:F}\t{7:F}\t{8:F}\t{9}\t{10}",
            RunwayDesignator,
            (int)DataType,
            Tora,
            TodaOrClearway,
            AsdaOrStopway,
            Lda,
            TodaSlope,
            AsdaSlope,
            LdaSlope,
            Obstacles.Count,
            (int)RunwaySurface);
        if (Obstacles.Any())
        {
            foreach (var obstacleData in Obstacles)
            {
                // Each obstacle starts a new line, but no newline follows the last one; Airport1
                // supplies that with AppendLine. Obstacle values are written as stored, with no
                // unit conversion.
                sb.AppendLine();
                sb.AppendFormat(CultureInfo.InvariantCulture, "\t{0:F}\t{1:F}\t{2:F}", obstacleData.Height, obstacleData.Distance, obstacleData.LateralDistance);
            }
        }

        return sb.ToString();
    }
}

// Replaces the maker's ScapCommon module (not in this repository): the takeoff obstacle section.
using System.Collections.Generic;
using System.Linq;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;

namespace IxbeRio.ScapCommon.Scap.Takeoff;

/// <summary>
/// The OBSD array: output flag, obstacle count, then height, distance and lateral distance of each
/// obstacle from position 3, in the ambient units.
/// </summary>
public class ScapToObstacleData : IHasScapItems, IHasArrayName
{
    public string ArrayName => "OBSD";

    [ScapItem(1, Description = "OBSTACLE OUTPUT FLAG: 0. FULL 1. MINIMAL")]
    public int OutputFlag { get; protected set; }

    [ScapItemGetter(2, Description = "NUMBER OF OBSTACLES")]
    public int NumberOfObstacles => Obstacles.Count;

    public List<ScapObstacleItem> Obstacles { get; protected set; } = new();

    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    public ScapToObstacleData()
    {
    }

    public ScapToObstacleData(IEnumerable<ScapObstacleItem> obstacles, AltitudeUnit heightUnit = AltitudeUnit.Foot,
        DistanceUnit distanceUnit = DistanceUnit.Meter)
    {
        var unit = AsyncLocalScapUnitAccessor.Instance.Unit;
        Obstacles = obstacles.Select(x => new ScapObstacleItem(
            x.Height.ConvertFromTo(heightUnit, unit.Altitude),
            x.Distance.ConvertFromTo(distanceUnit, unit.Distance),
            x.LateralDistance.ConvertFromTo(distanceUnit, unit.Distance))).ToList();
        for (var i = 0; i < Obstacles.Count; i++)
        {
            ScapItems.Add(new ScapItem(3 + i * 3, Obstacles[i].Height, "OBSTACLE HEIGHT"));
            ScapItems.Add(new ScapItem(4 + i * 3, Obstacles[i].Distance, "OBSTACLE DISTANCE"));
            ScapItems.Add(new ScapItem(5 + i * 3, Obstacles[i].LateralDistance, "OBSTACLE LATERAL DISTANCE"));
        }
    }

    /// <summary>
    /// Asks for the minimal obstacle output.
    /// </summary>
    public ScapToObstacleData WithMinimalOutput()
    {
        OutputFlag = 1;
        return this;
    }
}

// Replaces the maker's ScapCommon module (not in this repository): the obstacle data of a runway
// as callers give it, and its conversion into the takeoff OBSD section.
using System.Collections.Generic;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Takeoff;

namespace IxbeRio.ScapCommon.Data
{
    /// <summary>
    /// The obstacles of a runway direction, heights in <see cref="HeightUnit"/> and distances in
    /// <see cref="DistanceUnit"/>.
    /// </summary>
    public class ObstacleData
    {
        public List<ScapObstacleItem> Obstacles { get; set; } = new();

        public AltitudeUnit HeightUnit { get; set; } = AltitudeUnit.Foot;

        public DistanceUnit DistanceUnit { get; set; } = DistanceUnit.Meter;
    }
}

namespace IxbeRio.ScapCommon.Scap
{
    /// <summary>
    /// One obstacle: height, distance from the reference and lateral distance from the centre line.
    /// </summary>
    public class ScapObstacleItem
    {
        public ScapObstacleItem()
        {
        }

        public ScapObstacleItem(double height, double distance, double lateralDistance = 0)
        {
            Height = height;
            Distance = distance;
            LateralDistance = lateralDistance;
        }

        public double Height { get; set; }

        public double Distance { get; set; }

        public double LateralDistance { get; set; }
    }
}

namespace IxbeRio.ScapCommon.Extensions
{
    public static class ObstacleDataExtensions
    {
        /// <summary>
        /// The OBSD section of <paramref name="data"/> (no obstacles when null).
        /// </summary>
        public static ScapToObstacleData ToScapToObstacleData(this IxbeRio.ScapCommon.Data.ObstacleData data)
            => data == null
                ? new ScapToObstacleData(new List<ScapObstacleItem>())
                : new ScapToObstacleData(data.Obstacles ?? new List<ScapObstacleItem>(), data.HeightUnit, data.DistanceUnit);
    }
}

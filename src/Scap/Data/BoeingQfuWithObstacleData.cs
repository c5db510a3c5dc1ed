/*
 * Pairs a BoeingQfuItem with its ObstacleData; neither one is assigned by default.
 */
using IxbeRio.ScapCommon.Data;

namespace IxbeRio.ScapBoeing.Scap.Data;

public class BoeingQfuWithObstacleData
{
    public BoeingQfuItem Qfu { get; set; } = null!;
    
    public ObstacleData ObstacleData { get; set; } = null!;
}

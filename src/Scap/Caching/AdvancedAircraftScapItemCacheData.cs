/*
 * Cache payload stored under the ScapBoeing:AdvancedAircraftScapData name: a list of indexed
 * values, each with an effective time and an optional due time.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Caching;

namespace IxbeRio.ScapBoeing.Scap.Caching;

[CacheName("ScapBoeing:AdvancedAircraftScapData")]
public class AdvancedAircraftScapItemCacheData
{
    public List<AdvancedAircraftScapItemCacheItem> Items { get; set; } = null!;
}

public class AdvancedAircraftScapItemCacheItem
{
    public int Index { get; set; }
    
    public double Value { get; set; }

    
    public DateTime EffectiveTime { get; set; }

    
    public DateTime? DueTime { get; set; }
}

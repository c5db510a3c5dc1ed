/*
 * Produces the program-options and aircraft-configuration inputs for a given aircraft and engine
 * type. Each path fetches the cached record as of retrieveTime and maps it to the output type.
 * When a registration is given, it then writes that aircraft's array items over the mapped values.
 * An item is written only if its time window covers departureTime and its index matches a property
 * position for the type's version. Collaborating services are resolved lazily from the service
 * provider.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Scap.Caching;
using IxbeRio.ScapBoeing.Scap.Takeoff;
using IxbeRio.ScapBoeing.Takeoff.Caching;
using IxbeRio.ScapBoeing.Takeoff.Managers;
using IxbeRio.ScapBoeing.Version;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Utilities;
using Volo.Abp.Domain.Services;
using Volo.Abp.ObjectMapping;

namespace IxbeRio.ScapBoeing.Takeoff;

public class TakeoffManager : DomainService, ITakeoffManager
{
    protected IObjectMapper<ScapBoeingDomainModule> ObjectMapper => LazyServiceProvider.LazyGetRequiredService<IObjectMapper<ScapBoeingDomainModule>>();

    protected IAdvancedAircraftScapItemManager AdvancedAircraftScapItemManager => LazyServiceProvider.LazyGetRequiredService<IAdvancedAircraftScapItemManager>();

    protected IPoptManager PoptManager => LazyServiceProvider.LazyGetRequiredService<IPoptManager>();
    protected IConfManager ConfManager => LazyServiceProvider.LazyGetRequiredService<IConfManager>();

    /// <summary>
    /// A null departureTime makes both lifted comparisons false, so no per-aircraft item applies
    /// and the mapped record comes back unchanged.
    /// </summary>
    public virtual async Task<ScapToProgramOptions> GetProgramOptionsAsync(AcType acType, EngineType engineType, string? acReg, DateTime? departureTime, DateTime? retrieveTime)
    {
        var poptCacheItem = await PoptManager.GetPoptAsync(acType, engineType, retrieveTime).ConfigureAwait(false);

        var popt = ObjectMapper.Map<PoptCacheItem, ScapToProgramOptions>(poptCacheItem);

        // A null or blank registration returns the shared record without looking up any aircraft
        // items.
        if (acReg.IsNullOrWhiteSpace()) return popt;

        var advancedAircraftScapItems = await AdvancedAircraftScapItemManager.GetAdvancedAircraftScapItems(acReg!, AdvancedScapArrayName.Popt).ConfigureAwait(false);

        var version = ScapVersionConsts.GetVersion(acType, engineType);
        var scapPropertyMetas = ScapMetaHelper.GetScapPropertyMetas<ScapToProgramOptions>(version);

        // A null DueTime is treated as open-ended. For example, an item with an effective time and
        // no due time matches every departure at or after that effective time. Items whose index
        // matches no property position for this version are skipped.
        foreach (var item in advancedAircraftScapItems.Where(x => x.EffectiveTime <= departureTime && departureTime <= (x.DueTime ?? DateTime.MaxValue) && scapPropertyMetas.Any(m => m.Value.Position == x.Index)).ToList())
            popt.WithArrayItem("POPT", item.Index, item.Value);

        return popt;
    }

    public virtual async Task<ScapToAircraftConfiguration> GetAircraftConfigurationAsync(AcType acType, EngineType engineType, string? acReg, DateTime? departureTime, DateTime? retrieveTime)
    {
        var confCacheItem = await ConfManager.GetConfAsync(acType, engineType, retrieveTime).ConfigureAwait(false);

        var conf = ObjectMapper.Map<ConfCacheItem, ScapToAircraftConfiguration>(confCacheItem);

        if (acReg.IsNullOrWhiteSpace()) return conf;

        var advancedAircraftScapItems = await AdvancedAircraftScapItemManager.GetAdvancedAircraftScapItems(acReg!, AdvancedScapArrayName.Conf).ConfigureAwait(false);

        // Same filtering as the program-options path, but checked against configuration metadata
        // and written into the CONF array.
        var version = ScapVersionConsts.GetVersion(acType, engineType);
        var scapPropertyMetas = ScapMetaHelper.GetScapPropertyMetas<ScapToAircraftConfiguration>(version);

        foreach (var item in advancedAircraftScapItems.Where(x => x.EffectiveTime <= departureTime && departureTime <= (x.DueTime ?? DateTime.MaxValue) && scapPropertyMetas.Any(m => m.Value.Position == x.Index)).ToList())
            conf.WithArrayItem("CONF", item.Index, item.Value);

        return conf;
    }

    /// <summary>
    /// Plain mapping with no per-aircraft overrides, for callers that already hold a cache item.
    /// </summary>
    public ScapToProgramOptions MapToProgramOptions(PoptCacheItem cacheItem)
        => ObjectMapper.Map<PoptCacheItem, ScapToProgramOptions>(cacheItem);

    public ScapToAircraftConfiguration MapToAircraftConfiguration(ConfCacheItem cacheItem)
        => ObjectMapper.Map<ConfCacheItem, ScapToAircraftConfiguration>(cacheItem);
}

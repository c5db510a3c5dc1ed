/*
 * Builds the landing program options and the aircraft configuration for an aircraft type and
 * engine type, optionally adjusted for one registration. Each Get method first loads the cached
 * record valid at retrieveTime and maps it to the landing model. When a registration is given, it
 * then overwrites array slots with that aircraft's advanced items that are effective at
 * arrivalTime and whose index is known for the type's version. The two Map methods do only the
 * first mapping step, with no per-aircraft overlay.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Landing.Caching;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Scap.Caching;
using IxbeRio.ScapBoeing.Scap.Landing;
using IxbeRio.ScapBoeing.Version;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Utilities;
using Volo.Abp.Domain.Services;
using Volo.Abp.ObjectMapping;

namespace IxbeRio.ScapBoeing.Landing;

public class LandingManager : DomainService, ILandingManager
{
    /// <summary>
    /// Resolved through LazyServiceProvider on first access, using this module's mapping
    /// configuration.
    /// </summary>
    protected IObjectMapper<ScapBoeingDomainModule> ObjectMapper =>
        this.LazyServiceProvider.LazyGetRequiredService<IObjectMapper<ScapBoeingDomainModule>>();


    protected IPoptlManager PoptlManager => LazyServiceProvider.LazyGetRequiredService<IPoptlManager>();

    protected IConflManager ConflManager => LazyServiceProvider.LazyGetRequiredService<IConflManager>();

    protected IAdvancedAircraftScapItemManager AdvancedAircraftScapItemManager =>
        LazyServiceProvider.LazyGetRequiredService<IAdvancedAircraftScapItemManager>();



    /// <summary>
    /// arrivalTime decides which per-aircraft items apply and retrieveTime decides which cached
    /// base record is loaded; the two may differ.
    /// </summary>
    public virtual async Task<ScapLdgProgramOptions> GetProgramOptionsAsync(AcType acType, EngineType engineType, string acReg, DateTime? arrivalTime, DateTime? retrieveTime)
    {
        var poptlCacheItem = await PoptlManager.GetPoptlAsync(acType, engineType, retrieveTime).ConfigureAwait(false);

        var poptl = ObjectMapper.Map<PoptlCacheItem, ScapLdgProgramOptions>(poptlCacheItem);

        // A null, empty or whitespace registration returns the plain type-level options with no
        // overlay.
        if (!acReg.IsNullOrWhiteSpace())
        {
            var advancedScaps = await
                AdvancedAircraftScapItemManager.GetAdvancedAircraftScapItems(acReg, AdvancedScapArrayName.POPTL)
                    .ConfigureAwait(false);

            // The version derived from type and engine decides which property metadata, and so
            // which array positions, count as valid.
            var version = ScapVersionConsts.GetVersion(acType, engineType);

            var scapPropertyMetas = ScapMetaHelper.GetScapPropertyMetas<ScapLdgProgramOptions>(version);

            // An item applies when EffectiveTime <= arrivalTime <= DueTime, and a missing DueTime
            // counts as DateTime.MaxValue, so the item stays open-ended. If arrivalTime is null
            // the lifted comparisons are false and no item applies. Items whose Index matches no
            // metadata Position are dropped. For example, an item effective before arrival with no
            // DueTime passes, while one whose DueTime falls before arrival is skipped. ToList
            // evaluates the filter once, before any value is written.
            foreach (var advancedItem in advancedScaps.Where(x =>
                         x.EffectiveTime <= arrivalTime && (x.DueTime ?? DateTime.MaxValue) >= arrivalTime &&
                         scapPropertyMetas.Any(m => m.Value.Position == x.Index)).ToList())
            {
                // The value is written into the POPTL array at the item's index only after the
                // cache mapping, so it lands on top of the mapped values.
                poptl.WithArrayItem("POPTL", advancedItem.Index, advancedItem.Value);
            }
        }


        return poptl;
    }



    public virtual async Task<ScapLdgAircraftConfiguration> GetAircraftConfigurationAsync(AcType acType,
        EngineType engineType, string acReg, DateTime? arrivalTime, DateTime? retrieveTime)
    {
        // Follows the same flow as GetProgramOptionsAsync, but with the CONFL cache record, the
        // CONFL advanced-item array and the configuration metadata.
        var conflCacheItem = await ConflManager.GetConflAsync(acType, engineType, retrieveTime).ConfigureAwait(false);

        var confl = ObjectMapper.Map<ConflCacheItem, ScapLdgAircraftConfiguration>(conflCacheItem);

        if (!acReg.IsNullOrWhiteSpace())
        {
            var advancedScaps = await
                AdvancedAircraftScapItemManager.GetAdvancedAircraftScapItems(acReg, AdvancedScapArrayName.CONFL)
                    .ConfigureAwait(false);

            var version = ScapVersionConsts.GetVersion(acType, engineType);

            var scapPropertyMetas = ScapMetaHelper.GetScapPropertyMetas<ScapLdgAircraftConfiguration>(version);

            foreach (var advancedItem in advancedScaps.Where(x =>
                         x.EffectiveTime <= arrivalTime && (x.DueTime ?? DateTime.MaxValue) >= arrivalTime &&
                         scapPropertyMetas.Any(m => m.Value.Position == x.Index)).ToList())
            {
                confl.WithArrayItem("CONFL", advancedItem.Index, advancedItem.Value);
            }
        }



        return confl;
    }

    /// <summary>
    /// Maps a cache item the caller already holds, with no registration overlay.
    /// </summary>
    public ScapLdgProgramOptions MapToProgramOptions(PoptlCacheItem cacheItem)
    {
        return ObjectMapper.Map<PoptlCacheItem, ScapLdgProgramOptions>(cacheItem);
    }

    public ScapLdgAircraftConfiguration MapToAircraftConfiguration(ConflCacheItem cacheItem)
    {
        return ObjectMapper.Map<ConflCacheItem, ScapLdgAircraftConfiguration>(cacheItem);
    }
}

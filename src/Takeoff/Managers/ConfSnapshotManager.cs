/*
 * Maps aircraft configuration records into cache items and frozen snapshots for an anchored
 * snapshot base manager, with every id a Guid. Both cache-item overloads pass work to the domain
 * module's object mapper: one starts from the live record and one from a stored snapshot. The
 * snapshot itself is built by hand with a newly generated id and the source record's id.
 */
using System;
using IxbeRio.ScapBoeing.Takeoff.Caching;
using IxbeRio.ScapBoeing.Takeoff;
using IxbeRio.EntitySnapshot.Manager;
using Volo.Abp.ObjectMapping;

namespace IxbeRio.ScapBoeing.Takeoff.Managers;

public class ConfSnapshotManager : AnchorEntitySnapshotManagerBase<Conf, Guid, ConfSnapshot, Guid, ConfCacheItem>, IConfSnapshotManager
{
    /// <summary>
    /// Resolved through the lazy service provider when first read, not injected through a
    /// constructor.
    /// </summary>
    protected IObjectMapper<ScapBoeingDomainModule> ObjectMapper => LazyServiceProvider.LazyGetRequiredService<IObjectMapper<ScapBoeingDomainModule>>();

    protected override ConfCacheItem MapToCacheItem(Conf entity)
        => ObjectMapper.Map<Conf, ConfCacheItem>(entity);

    protected override ConfCacheItem MapToCacheItem(ConfSnapshot snapshot)
        => ObjectMapper.Map<ConfSnapshot, ConfCacheItem>(snapshot);

    /// <summary>
    /// Arguments are positional, so their order must follow the ConfSnapshot constructor. A field
    /// added to Conf is not copied until it is added here.
    /// </summary>
    protected override ConfSnapshot MapToSnapshot(Conf entity)
        => new(
            GuidGenerator.Create(),
            entity.Id,
            entity.AcType,
            entity.EngineType,
            entity.SlatFlapChoice,
            entity.AirConditioning,
            entity.AntiSkid,
            entity.ThrustReverseCredit,
            entity.LandingGearPositionAfterFirstSegment,
            entity.PowerManagementSystem,
            entity.MinFlapPosition,
            entity.MaxFlapPosition,
            entity.FlapPosition,
            entity.AntiIcing3,
            entity.AntiIcing4,
            entity.TireSpeed,
            entity.ApproachFlapPosition,
            entity.ApproachAirConditioning,
            entity.ApproachAntiIcing,
            entity.TailskidConfiguration,
            entity.LandingFlapPosition,
            entity.ZeroFuelWeightInKilograms,
            entity.ApproachClimbSpeedFlag,
            entity.ApproachClimbSpeedIncrementInKt,
            entity.FmcConfiguration,
            entity.FlapCutoutRestorationDoors
        );
}

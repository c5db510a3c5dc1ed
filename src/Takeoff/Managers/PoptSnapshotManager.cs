/*
 * Adapts the generic anchor-entity snapshot manager to Popt by supplying the three mappings it
 * needs: entity to cache item, snapshot to cache item, and entity to new snapshot. Cache items are
 * produced through the ScapBoeingDomainModule object mapper. Snapshots are built directly through
 * PoptSnapshot's constructor with positional arguments.
 */
using System;
using System.Linq.Expressions;
using IxbeRio.EntitySnapshot.Manager;
using IxbeRio.ScapBoeing.Takeoff.Caching;
using Volo.Abp.Guids;
using Volo.Abp.ObjectMapping;

namespace IxbeRio.ScapBoeing.Takeoff.Managers;

public class PoptSnapshotManager : AnchorEntitySnapshotManagerBase<Popt,
    Guid,
    PoptSnapshot,
    Guid, PoptCacheItem>, IPoptSnapshotManager
{
    /// <summary>
    /// Resolved through LazyServiceProvider each time the property is read, so the class declares
    /// no constructor of its own.
    /// </summary>
    protected IObjectMapper<ScapBoeingDomainModule> ObjectMapper =>
        LazyServiceProvider.LazyGetRequiredService<IObjectMapper<ScapBoeingDomainModule>>();

    protected override PoptCacheItem MapToCacheItem(Popt entity)
        => ObjectMapper.Map<Popt, PoptCacheItem>(entity);

    /// <summary>
    /// A snapshot and a live entity map to the same cache item type, so readers get the same shape
    /// from either source.
    /// </summary>
    protected override PoptCacheItem MapToCacheItem(PoptSnapshot snapshot)
        => ObjectMapper.Map<PoptSnapshot, PoptCacheItem>(snapshot);

    /// <summary>
    /// Each call creates a fresh snapshot id and passes the entity's Id second, so many snapshots
    /// can point at one Popt. The arguments are positional and include many values of the same
    /// type, such as double? and int?, so they must follow PoptSnapshot's constructor order
    /// exactly; a swap would still compile. AcType and EngineType go into the snapshot even though
    /// PoptCacheItem has no members for them.
    /// </summary>
    protected override PoptSnapshot MapToSnapshot(Popt entity)
        => new(GuidGenerator.Create(),
            entity.Id,
            entity.AcType,
            entity.EngineType,
            entity.V1VrRangeChoice,
            entity.V1VrChoice,
            entity.ImprovedClimbChoice,
            entity.ImprovedClimbValue,
            entity.TakeoffFlightPath,
            entity.AlignmentAllowanceForToraTodaInMeters,
            entity.AlignmentAllowanceForAsdaInMeters,
            entity.FixedGrossLevelOffHeightFlag,
            entity.SelectedMaxComputationalWeightFlag,
            entity.TakeoffThrustTimeLimit,
            entity.ImprovedClimbRangeChoice,
            entity.OutputDistanceAdjustmentFlag,
            entity.LowestLimitOrFixedGrossLevelOffHeightType,
            entity.DividedClimbRunwayLimitedWeightFlag,
            entity.AccountForContaminantDragDuringRtoOperation,
            entity.V1VrRangeMinValue,
            entity.V1VrRangeMaxValue,
            entity.FixedV1ValueInKtOrV1VrRatio,
            entity.LowestLimitGrossLevelOffHeightInFeet,
            entity.SelectedMaxComputationalWeightInKilograms,
            entity.DeratedTakeoffThrustLevelOfB24,
            entity.DeratedTakeoffThrustLevelOfB24A,
            entity.DeratedTakeoffThrustLevelOfB26,
            entity.DeratedTakeoffThrustLevelOfB28,
            entity.ImprovedClimbRangeMinValue,
            entity.ImprovedClimbRangeMaxValue,
            entity.ForwardCenterOfGravityPositionLimitFlag4,
            entity.ForwardCenterOfGravityPositionLimitFlag2,
            entity.AirplaneCenterOfGravity,
            entity.DryCheckDeactivation,
            entity.UseMfrRecommendedAlignmentDistancesFlag,
            entity.AssumedTemperatureMaxThrustPowerReduction,
            entity.MaxUsableAssumedTemperatureCalculation
        );
}

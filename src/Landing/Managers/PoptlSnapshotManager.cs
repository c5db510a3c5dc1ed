/*
 * Supplies the Poptl-specific conversions that the generic anchor snapshot manager base declares
 * as overrides. Cache items can be built either from a live Poptl or from a stored PoptlSnapshot.
 * A new PoptlSnapshot is built by copying every value its constructor accepts. The mapper is
 * resolved lazily through ABP's service provider rather than injected.
 */
using System;
using IxbeRio.EntitySnapshot.Manager;
using IxbeRio.ScapBoeing.Landing.Caching;
using Volo.Abp.ObjectMapping;

namespace IxbeRio.ScapBoeing.Landing.Managers
{
    public class PoptlSnapshotManager : AnchorEntitySnapshotManagerBase<Poptl, Guid, PoptlSnapshot, Guid,
        PoptlCacheItem>, IPoptlSnapshotManager
    {
        protected IObjectMapper<ScapBoeingDomainModule> ObjectMapper =>
            LazyServiceProvider.LazyGetRequiredService<IObjectMapper<ScapBoeingDomainModule>>();

        protected override PoptlCacheItem MapToCacheItem(Poptl entity) => ObjectMapper.Map<Poptl, PoptlCacheItem>(entity);

        /// <summary>
        /// Lets a cache item be built from a historical snapshot as well as from the current row,
        /// through the same mapper configuration.
        /// </summary>
        protected override PoptlCacheItem MapToCacheItem(PoptlSnapshot snapshot) 
            => ObjectMapper.Map<PoptlSnapshot, PoptlCacheItem>(snapshot);

        /// <summary>
        /// A new Guid is the snapshot's own id and entity.Id goes into PoptlId; the rest follow
        /// PoptlSnapshot's constructor order exactly, and since eight trailing values are double?,
        /// a swap would compile yet store data in the wrong field.
        /// </summary>
        protected override PoptlSnapshot MapToSnapshot(Poptl entity) =>
            new PoptlSnapshot(
                GuidGenerator.Create(),
                entity.Id,
                entity.AcType,
                entity.EngineType,
                entity.SelectedMaxComputationalWeightFlag,
                entity.ForwardCenterOfGravityPositionLimitFlag,
                entity.ThresholdSpeedFlag,
                entity.ApproachClimbGrossGradientFlag,
                entity.LandingClimbGrossGradientFlag,
                entity.LandingClimbSpeedFlag,
                entity.SelectedMaxComputationalWeightInKilograms,
                entity.ThresholdSpeedIncrementInKt,
                entity.ApproachClimbGrossGradientValue,
                entity.ApproachClimbSpeedFlagOfOpts034,
                entity.ApproachClimbSpeedFlagOfOpts013,
                entity.ApproachClimbSpeedIncrementOrFixedSpeedInKt,
                entity.LandingClimbGrossGradientValue,
                entity.LandingClimbSpeedIncrementOrFixedSpeedInKt,
                entity.AirplaneCenterOfGravity,
                entity.LandingDistanceCalculationMode,
                entity.BrakeTemperatureIndicationPriorToLanding
            );
    }
}

/*
 * Supplies the Confl-specific conversions that the generic anchor snapshot manager base declares
 * as overrides. Cache items can be built either from a live Confl or from a stored ConflSnapshot.
 * A new ConflSnapshot is built by copying the entity's configuration values into a fresh record.
 * The object mapper is fetched lazily from ABP's service provider, so the class needs no
 * constructor injection.
 */
using System;
using IxbeRio.EntitySnapshot.Manager;
using IxbeRio.ScapBoeing.Landing.Caching;
using Volo.Abp.ObjectMapping;

namespace IxbeRio.ScapBoeing.Landing.Managers
{
    public class ConflSnapshotManager : AnchorEntitySnapshotManagerBase<Confl, Guid, ConflSnapshot, Guid,
        ConflCacheItem>, IConflSnapshotManager
    {
        protected IObjectMapper<ScapBoeingDomainModule> ObjectMapper =>
            LazyServiceProvider.LazyGetRequiredService<IObjectMapper<ScapBoeingDomainModule>>();

        protected override ConflCacheItem MapToCacheItem(Confl entity) => ObjectMapper.Map<Confl, ConflCacheItem>(entity);

        /// <summary>
        /// Uses the same domain-module mapper as the entity overload, so both sources of a cache
        /// item share one mapping configuration.
        /// </summary>
        protected override ConflCacheItem MapToCacheItem(ConflSnapshot snapshot) 
            => ObjectMapper.Map<ConflSnapshot, ConflCacheItem>(snapshot);

        /// <summary>
        /// Arguments are positional: a new Guid becomes the snapshot's own id and entity.Id the
        /// link back to the Confl, so swapping two arguments of the same type would compile yet
        /// store values in the wrong fields.
        /// </summary>
        protected override ConflSnapshot MapToSnapshot(Confl entity) =>
            new ConflSnapshot(
                GuidGenerator.Create(),
                entity.Id,
                entity.AcType,
                entity.EngineType,
                entity.ApproachClimbFlapPosition,
                entity.AirConditioning,
                entity.AntiIcing,
                entity.GroundSpoilers,
                entity.AntiSkid,
                entity.ThrustReverseCredit,
                entity.LandingGearPositionForApproachLandingAndGoAround,
                entity.PowerManagementSystem,
                entity.AutoBrakesChoice,
                entity.LandingCategoryChoice,
                entity.ResidualIceAccretion,
                entity.AutoLandContaminatedDistanceFactor,
                entity.LandingFlapPosition3,
                entity.LandingFlapPosition4,
                entity.ReverseThrustLevelSelection,
                entity.AutoBrakesSetting,
                entity.TireSpeed,
                entity.TailskidConfiguration,
                entity.AntiSkidControlBox,
                entity.FlapCutoutRestorationDoors
            );
    }
}

/*
 * Holds a cacheable copy of a set of landing configuration choices: flap positions, systems such
 * as anti-skid and autobrakes, and one numeric distance factor.
 */
using System;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp.Caching;

namespace IxbeRio.ScapBoeing.Landing.Caching
{
    /// <summary>
    /// ABP's distributed cache uses this name in its keys, so changing it leaves entries cached
    /// under the old name unread.
    /// </summary>
    [CacheName("ScapBoeing:CONFLs")]
    public class ConflCacheItem
    {
        public Guid Id { get; set; }

        public ApproachClimbFlapPosition ApproachClimbFlapPosition { get; set; }
        /// <summary>
        /// Nullable settings may stay unset, and a null is kept as null rather than read back as
        /// the enum's default member.
        /// </summary>
        public LandingFlapPosition3? LandingFlapPosition3 { get; set; }
        public LandingFlapPosition4? LandingFlapPosition4 { get; set; }
        public AirConditioning2 AirConditioning { get; set; }
        public AntiIcing3 AntiIcing { get; set; }
        public GroundSpoilers GroundSpoilers { get; set; }
        public AntiSkid AntiSkid { get; set; }
        public ThrustReverseCredit ThrustReverseCredit { get; set; }
        public ReverseThrustLevelSelection? ReverseThrustLevelSelection { get; set; }
        public LandingGearPositionForApproachLandingAndGoAround LandingGearPositionForApproachLandingAndGoAround { get; set; }
        public PowerManagementSystem PowerManagementSystem { get; set; }
        public AutoBrakesChoice AutoBrakesChoice { get; set; }
        public AutoBrakesSetting? AutoBrakesSetting { get; set; }
        public TireSpeed? TireSpeed { get; set; }
        public LandingCategoryChoice LandingCategoryChoice { get; set; }
        public ResidualIceAccretion ResidualIceAccretion { get; set; }
        /// <summary>
        /// Not nullable, so an item built without this factor carries 0.
        /// </summary>
        public double AutoLandContaminatedDistanceFactor { get; set; }
        public TailskidConfiguration? TailskidConfiguration { get; set; }
        public AntiSkidControlBox? AntiSkidControlBox { get; set; }
        public FlapCutoutRestorationDoors? FlapCutoutRestorationDoors { get; set; }
    }
}

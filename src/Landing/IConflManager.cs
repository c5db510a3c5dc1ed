/*
 * Declares operations for Confl landing configuration records of an AcType and EngineType pair:
 * reading a cache item, creating, updating by id, and deleting. Unlike the Basis managers, it does
 * not extend IDomainService or ITransientDependency. Its GetConflAsync result is the
 * ConflCacheItem type that ILandingManager.MapToAircraftConfiguration accepts.
 */
using System.Threading.Tasks;
using JetBrains.Annotations;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Landing.Caching;
using IxbeRio.ScapBoeing.Scap;

namespace IxbeRio.ScapBoeing.Landing;

public interface IConflManager
{
    /// <summary>
    /// retrieveTime is nullable and defaults to null, so callers may omit it and pass only the type
    /// pair.
    /// </summary>
    Task<ConflCacheItem> GetConflAsync(
        AcType acType,
        EngineType engineType,
        [CanBeNull] System.DateTime? retrieveTime = null);

    /// <summary>
    /// Eleven configuration enums are marked NotNull, along with the contaminated-distance factor,
    /// which is a double. The trailing eight nullable enums default to null, so a caller can give
    /// only the settings its aircraft uses, for example a flap position 3 or 4 value but not both.
    /// </summary>
    Task<Confl> CreateAsync(
        AcType acType,
        EngineType engineType,
        [NotNull] ApproachClimbFlapPosition approachClimbFlapPosition,
        [NotNull] AirConditioning2 airConditioning,
        [NotNull] AntiIcing3 antiIcing,
        [NotNull] GroundSpoilers groundSpoilers,
        [NotNull] AntiSkid antiSkid,
        [NotNull] ThrustReverseCredit thrustReverseCredit,
        [NotNull] LandingGearPositionForApproachLandingAndGoAround landingGearPositionForApproachLandingAndGoAround,
        [NotNull] PowerManagementSystem powerManagementSystem,
        [NotNull] AutoBrakesChoice autoBrakesChoice,
        [NotNull] LandingCategoryChoice landingCategoryChoice,
        [NotNull] ResidualIceAccretion residualIceAccretion,
        [NotNull] double autoLandContaminatedDistanceFactor,
        LandingFlapPosition3? landingFlapPosition3 = null,
        LandingFlapPosition4? landingFlapPosition4 = null,
        ReverseThrustLevelSelection? reverseThrustLevelSelection = null,
        AutoBrakesSetting? autoBrakesSetting = null,
        TireSpeed? tireSpeed = null,
        TailskidConfiguration? tailskidConfiguration = null,
        AntiSkidControlBox? antiSkidControlBox = null,
        FlapCutoutRestorationDoors? flapCutoutRestorationDoors = null);

    /// <summary>
    /// Takes the same configuration arguments as CreateAsync in the same order, but it selects the
    /// record by id and has no AcType or EngineType, so the record's type pair is not changed
    /// through this call.
    /// </summary>
    Task<Confl> UpdateAsync(
        System.Guid id,
        [NotNull] ApproachClimbFlapPosition approachClimbFlapPosition,
        [NotNull] AirConditioning2 airConditioning,
        [NotNull] AntiIcing3 antiIcing,
        [NotNull] GroundSpoilers groundSpoilers,
        [NotNull] AntiSkid antiSkid,
        [NotNull] ThrustReverseCredit thrustReverseCredit,
        [NotNull] LandingGearPositionForApproachLandingAndGoAround landingGearPositionForApproachLandingAndGoAround,
        [NotNull] PowerManagementSystem powerManagementSystem,
        [NotNull] AutoBrakesChoice autoBrakesChoice,
        [NotNull] LandingCategoryChoice landingCategoryChoice,
        [NotNull] ResidualIceAccretion residualIceAccretion,
        [NotNull] double autoLandContaminatedDistanceFactor,
        LandingFlapPosition3? landingFlapPosition3 = null,
        LandingFlapPosition4? landingFlapPosition4 = null,
        ReverseThrustLevelSelection? reverseThrustLevelSelection = null,
        AutoBrakesSetting? autoBrakesSetting = null,
        TireSpeed? tireSpeed = null,
        TailskidConfiguration? tailskidConfiguration = null,
        AntiSkidControlBox? antiSkidControlBox = null,
        FlapCutoutRestorationDoors? flapCutoutRestorationDoors = null);

    Task DeleteAsync(
        System.Guid id);
}

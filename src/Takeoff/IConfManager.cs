/*
 * Declares operations for Conf takeoff configuration records of an AcType and EngineType pair:
 * reading a ConfCacheItem, creating, updating by id, and deleting. It uses no NotNull or CanBeNull
 * annotations and does not extend IDomainService or ITransientDependency.
 */
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Takeoff.Caching;

namespace IxbeRio.ScapBoeing.Takeoff;

public interface IConfManager
{
    /// <summary>
    /// retrieveTime defaults to null, so it may be omitted.
    /// </summary>
    Task<ConfCacheItem> GetConfAsync(
        AcType acType,
        EngineType engineType,
        System.DateTime? retrieveTime = null);

    /// <summary>
    /// The eight arguments from slatFlapChoice to maxFlapPosition are required, and the minimum and
    /// maximum takeoff flap positions are both TakeoffFlapPosition values. The specific
    /// flapPosition is optional, as are the approach and landing settings, the zero fuel weight in
    /// kilograms, the approach climb speed increment and the FMC configuration.
    /// </summary>
    Task<Conf> CreateAsync(
        AcType acType,
        EngineType engineType,
        SlatFlapChoice slatFlapChoice,
        AirConditioning3 airConditioning,
        AntiSkid antiSkid,
        ThrustReverseCredit thrustReverseCredit,
        LandingGearPositionAfterFirstSegment landingGearPositionAfterFirstSegment,
        PowerManagementSystem powerManagementSystem,
        TakeoffFlapPosition minFlapPosition,
        TakeoffFlapPosition maxFlapPosition,
        TakeoffFlapPosition? flapPosition = null,
        AntiIcing3? antiIcing3 = null,
        AntiIcing4? antiIcing4 = null,
        TireSpeed? tireSpeed = null,
        ApproachClimbFlapPosition? approachFlapPosition = null,
        AirConditioning2? approachAirConditioning = null,
        AntiIcing3? approachAntiIcing = null,
        TailskidConfiguration? tailskidConfiguration = null,
        LandingFlapPosition4? landingFlapPosition = null,
        double? zeroFuelWeightInKilograms = null,
        ApproachClimbSpeedFlag2? approachClimbSpeedFlag = null,
        double? approachClimbSpeedIncrementInKt = null,
        FlightManagementComputerConfiguration? fmcConfiguration = null,
        FlapCutoutRestorationDoors? flapCutoutRestorationDoors = null);

    /// <summary>
    /// Takes the same arguments in the same order as CreateAsync, but it selects the record by id
    /// and has no AcType or EngineType, so the type pair is not changed through this call.
    /// </summary>
    Task<Conf> UpdateAsync(
        System.Guid id,
        SlatFlapChoice slatFlapChoice,
        AirConditioning3 airConditioning,
        AntiSkid antiSkid,
        ThrustReverseCredit thrustReverseCredit,
        LandingGearPositionAfterFirstSegment landingGearPositionAfterFirstSegment,
        PowerManagementSystem powerManagementSystem,
        TakeoffFlapPosition minFlapPosition,
        TakeoffFlapPosition maxFlapPosition,
        TakeoffFlapPosition? flapPosition = null,
        AntiIcing3? antiIcing3 = null,
        AntiIcing4? antiIcing4 = null,
        TireSpeed? tireSpeed = null,
        ApproachClimbFlapPosition? approachFlapPosition = null,
        AirConditioning2? approachAirConditioning = null,
        AntiIcing3? approachAntiIcing = null,
        TailskidConfiguration? tailskidConfiguration = null,
        LandingFlapPosition4? landingFlapPosition = null,
        double? zeroFuelWeightInKilograms = null,
        ApproachClimbSpeedFlag2? approachClimbSpeedFlag = null,
        double? approachClimbSpeedIncrementInKt = null,
        FlightManagementComputerConfiguration? fmcConfiguration = null,
        FlapCutoutRestorationDoors? flapCutoutRestorationDoors = null);

    Task DeleteAsync(
        System.Guid id);
}

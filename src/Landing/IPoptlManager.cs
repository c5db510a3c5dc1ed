/*
 * Declares operations for Poptl landing program option records of an AcType and EngineType pair:
 * reading a PoptlCacheItem, creating, updating by id, and deleting. Each record has six required
 * flag enums, followed by optional numeric values and enums. It does not extend IDomainService or
 * ITransientDependency.
 */
using System.Threading.Tasks;
using JetBrains.Annotations;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Landing.Caching;
using IxbeRio.ScapBoeing.Scap;

namespace IxbeRio.ScapBoeing.Landing;

public interface IPoptlManager
{
    /// <summary>
    /// retrieveTime is optional and defaults to null, matching GetConflAsync.
    /// </summary>
    Task<PoptlCacheItem> GetPoptlAsync(
        AcType acType,
        EngineType engineType,
        [CanBeNull] System.DateTime? retrieveTime = null);

    /// <summary>
    /// The six flag enums are required and are not nullable. Every later argument is nullable and
    /// defaults to null, including the kilogram weight, the kt increments, the gradient values,
    /// centre of gravity and brake temperature. Two speed-flag enums,
    /// ApproachClimbSpeedFlagOfOpts034 and ApproachClimbSpeedFlagOfOpts013, are separate optional
    /// arguments.
    /// </summary>
    Task<Poptl> CreateAsync(
        AcType acType,
        EngineType engineType,
        SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
        ForwardCenterOfGravityPositionLimitFlag2 forwardCenterOfGravityPositionLimitFlag,
        ThresholdSpeedFlag thresholdSpeedFlag,
        ApproachClimbGrossGradientFlag approachClimbGrossGradientFlag,
        LandingClimbGrossGradientFlag landingClimbGrossGradientFlag,
        LandingClimbSpeedFlag landingClimbSpeedFlag,
        double? selectedMaxComputationalWeightInKilograms = null,
        double? thresholdSpeedIncrementInKt = null,
        double? approachClimbGrossGradientValue = null,
        ApproachClimbSpeedFlagOfOpts034? approachClimbSpeedFlagOfOpts034 = null,
        ApproachClimbSpeedFlagOfOpts013? approachClimbSpeedFlagOfOpts013 = null,
        double? approachClimbSpeedIncrementOrFixedSpeedInKt = null,
        double? landingClimbGrossGradientValue = null,
        double? landingClimbSpeedIncrementOrFixedSpeedInKt = null,
        double? airplaneCenterOfGravity = null,
        LandingDistanceCalculationMode? landingDistanceCalculationMode = null,
        double? brakeTemperatureIndicationPriorToLanding = null);

    /// <summary>
    /// Takes the same arguments in the same order as CreateAsync, but it selects the record by id
    /// and has no type pair, so AcType and EngineType stay as they were created.
    /// </summary>
    Task<Poptl> UpdateAsync(
        System.Guid id,
        SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
        ForwardCenterOfGravityPositionLimitFlag2 forwardCenterOfGravityPositionLimitFlag,
        ThresholdSpeedFlag thresholdSpeedFlag,
        ApproachClimbGrossGradientFlag approachClimbGrossGradientFlag,
        LandingClimbGrossGradientFlag landingClimbGrossGradientFlag,
        LandingClimbSpeedFlag landingClimbSpeedFlag,
        double? selectedMaxComputationalWeightInKilograms = null,
        double? thresholdSpeedIncrementInKt = null,
        double? approachClimbGrossGradientValue = null,
        ApproachClimbSpeedFlagOfOpts034? approachClimbSpeedFlagOfOpts034 = null,
        ApproachClimbSpeedFlagOfOpts013? approachClimbSpeedFlagOfOpts013 = null,
        double? approachClimbSpeedIncrementOrFixedSpeedInKt = null,
        double? landingClimbGrossGradientValue = null,
        double? landingClimbSpeedIncrementOrFixedSpeedInKt = null,
        double? airplaneCenterOfGravity = null,
        LandingDistanceCalculationMode? landingDistanceCalculationMode = null,
        double? brakeTemperatureIndicationPriorToLanding = null);

    Task DeleteAsync(System.Guid id);
}

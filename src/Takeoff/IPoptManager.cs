/*
 * Declares the operations for reading and maintaining Popt option sets, each tied to one aircraft
 * type and engine type. Reads go through GetPoptAsync, which yields a PoptCacheItem rather than
 * the Popt entity, while CreateAsync, UpdateAsync and DeleteAsync work on Popt itself. Creation
 * names the set by aircraft and engine type, whereas update and delete name it by its Guid id, so
 * those two types cannot be changed through this interface after creation. CreateAsync and
 * UpdateAsync carry the same option parameters in the same order.
 */
using System;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Takeoff.Caching;
using IxbeRio.ScapBoeing.Workspace;
using Volo.Abp.Domain.Services;

namespace IxbeRio.ScapBoeing.Takeoff;

public interface IPoptManager
{
    /// <summary>
    /// Returns the option set for one aircraft and engine type pair as a cache item. retrieveTime
    /// defaults to null, so callers may omit it.
    /// </summary>
    Task<PoptCacheItem> GetPoptAsync(
        AcType acType,
        EngineType engineType,
        DateTime? retrieveTime = null
    );

    /// <summary>
    /// Required choices and flags come first. Every nullable parameter after them defaults to null
    /// and can be left out. The derated thrust level has one parameter per variant: B24, B24A and
    /// B26 take their own enum types, and B28 takes a plain int.
    /// </summary>
    Task<Popt> CreateAsync(
        AcType acType,
        EngineType engineType,

        V1VrRangeChoice v1VrRangeChoice,
        V1VrChoice v1VrChoice,
        ImprovedClimbChoice improvedClimbChoice,
        int improvedClimbValue,
        TakeoffFlightPath takeoffFlightPath,
        double alignmentAllowanceForToraTodaInMeters,
        double alignmentAllowanceForAsdaInMeters,
        FixedGrossLevelOffHeightFlag fixedGrossLevelOffHeightFlag,
        SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
        TakeoffThrustTimeLimit takeoffThrustTimeLimit,
        ImprovedClimbRangeChoice improvedClimbRangeChoice,
        OutputDistanceAdjustmentFlag outputDistanceAdjustmentFlag,
        LowestLimitOrFixedGrossLevelOffHeightType lowestLimitOrFixedGrossLevelOffHeightType,
        DividedClimbRunwayLimitedWeightFlag dividedClimbRunwayLimitedWeightFlag,
        AccountForContaminantDragDuringRtoOperation accountForContaminantDragDuringRtoOperation,
        double? v1VrRangeMinValue = null,
        double? v1VrRangeMaxValue = null,
        double? fixedV1ValueInKtOrV1VrRatio = null,
        double? lowestLimitGrossLevelOffHeightInFeet = null,
        double? selectedMaxComputationalWeightInKilograms = null,
        DeratedTakeoffThrustLevelOfB24? deratedTakeoffThrustLevelOfB24 = null,
        DeratedTakeoffThrustLevelOfB24A? deratedTakeoffThrustLevelOfB24A = null,
        DeratedTakeoffThrustLevelOfB26? deratedTakeoffThrustLevelOfB26 = null,
        int? deratedTakeoffThrustLevelOfB28 = null,
        int? improvedClimbRangeMinValue = null,
        int? improvedClimbRangeMaxValue = null,
        ForwardCenterOfGravityPositionLimitFlag4? forwardCenterOfGravityPositionLimitFlag4 = null,
        ForwardCenterOfGravityPositionLimitFlag2? forwardCenterOfGravityPositionLimitFlag2 = null,
        double? airplaneCenterOfGravity = null,
        DryCheckDeactivation? dryCheckDeactivation = null,
        UseMfrRecommendedAlignmentDistancesFlag? useMfrRecommendedAlignmentDistancesFlag = null,
        AssumedTemperatureMaxThrustPowerReduction?
            assumedTemperatureMaxThrustPowerReduction = null,
        MaxUsableAssumedTemperatureCalculation? maxUsableAssumedTemperatureCalculation = null
    );

    /// <summary>
    /// Takes the Guid of an existing set plus the full list of required options again, so each
    /// update must resend every non-nullable value, not just the changed ones.
    /// </summary>
    Task<Popt> UpdateAsync(
        Guid id,

        V1VrRangeChoice v1VrRangeChoice,
        V1VrChoice v1VrChoice,
        ImprovedClimbChoice improvedClimbChoice,
        int improvedClimbValue,
        TakeoffFlightPath takeoffFlightPath,
        double alignmentAllowanceForToraTodaInMeters,
        double alignmentAllowanceForAsdaInMeters,
        FixedGrossLevelOffHeightFlag fixedGrossLevelOffHeightFlag,
        SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
        TakeoffThrustTimeLimit takeoffThrustTimeLimit,
        ImprovedClimbRangeChoice improvedClimbRangeChoice,
        OutputDistanceAdjustmentFlag outputDistanceAdjustmentFlag,
        LowestLimitOrFixedGrossLevelOffHeightType lowestLimitOrFixedGrossLevelOffHeightType,
        DividedClimbRunwayLimitedWeightFlag dividedClimbRunwayLimitedWeightFlag,
        AccountForContaminantDragDuringRtoOperation accountForContaminantDragDuringRtoOperation,
        double? v1VrRangeMinValue = null,
        double? v1VrRangeMaxValue = null,
        double? fixedV1ValueInKtOrV1VrRatio = null,
        double? lowestLimitGrossLevelOffHeightInFeet = null,
        double? selectedMaxComputationalWeightInKilograms = null,
        DeratedTakeoffThrustLevelOfB24? deratedTakeoffThrustLevelOfB24 = null,
        DeratedTakeoffThrustLevelOfB24A? deratedTakeoffThrustLevelOfB24A = null,
        DeratedTakeoffThrustLevelOfB26? deratedTakeoffThrustLevelOfB26 = null,
        int? deratedTakeoffThrustLevelOfB28 = null,
        int? improvedClimbRangeMinValue = null,
        int? improvedClimbRangeMaxValue = null,
        ForwardCenterOfGravityPositionLimitFlag4? forwardCenterOfGravityPositionLimitFlag4 = null,
        ForwardCenterOfGravityPositionLimitFlag2? forwardCenterOfGravityPositionLimitFlag2 = null,
        double? airplaneCenterOfGravity = null,
        DryCheckDeactivation? dryCheckDeactivation = null,
        UseMfrRecommendedAlignmentDistancesFlag? useMfrRecommendedAlignmentDistancesFlag = null,
        AssumedTemperatureMaxThrustPowerReduction?
            assumedTemperatureMaxThrustPowerReduction = null,
        MaxUsableAssumedTemperatureCalculation? maxUsableAssumedTemperatureCalculation = null
    );

    /// <summary>
    /// Takes only the Guid of the set and returns no value.
    /// </summary>
    Task DeleteAsync(Guid id);
}

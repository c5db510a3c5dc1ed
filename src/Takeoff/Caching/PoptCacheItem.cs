/*
 * A flat cache payload, stored under the cache name "ScapBoeing:POPTs", that holds one record's
 * takeoff option values identified by Id. Many options come as a choice or flag paired with
 * optional numbers, such as a range choice with nullable min and max values, or a flag with a
 * nullable height or weight. PoptSnapshotManager maps both live Popt entities and PoptSnapshot
 * objects into this type, so every member here must be filled by both mappings.
 */
using System;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp.Caching;

namespace IxbeRio.ScapBoeing.Takeoff.Caching;

[CacheName("ScapBoeing:POPTs")]
public class PoptCacheItem
{
    public Guid Id { get; set; }
    public V1VrRangeChoice V1VrRangeChoice { get; set; }
    /// <summary>
    /// Nullable bounds that pair with V1VrRangeChoice; null leaves a bound unset.
    /// </summary>
    public double? V1VrRangeMinValue { get; set; }
    public double? V1VrRangeMaxValue { get; set; }
    public V1VrChoice V1VrChoice { get; set; }
    public double? FixedV1ValueInKtOrV1VrRatio { get; set; }
    public ImprovedClimbChoice ImprovedClimbChoice { get; set; }
    /// <summary>
    /// Not nullable, unlike the improved-climb range bounds below, so it defaults to zero when
    /// unset.
    /// </summary>
    public int ImprovedClimbValue { get; set; }
    public TakeoffFlightPath TakeoffFlightPath { get; set; }
    public double AlignmentAllowanceForToraTodaInMeters { get; set; }
    public double AlignmentAllowanceForAsdaInMeters { get; set; }
    public FixedGrossLevelOffHeightFlag FixedGrossLevelOffHeightFlag { get; set; }
    public double? LowestLimitGrossLevelOffHeightInFeet { get; set; }
    public SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; set; }
    public double? SelectedMaxComputationalWeightInKilograms { get; set; }
    /// <summary>
    /// The B24, B24A and B26 derate levels are enum-typed, while the B28 level is a plain nullable
    /// int, so it accepts any integer.
    /// </summary>
    public DeratedTakeoffThrustLevelOfB24? DeratedTakeoffThrustLevelOfB24 { get; set; }
    public DeratedTakeoffThrustLevelOfB24A? DeratedTakeoffThrustLevelOfB24A { get; set; }
    public DeratedTakeoffThrustLevelOfB26? DeratedTakeoffThrustLevelOfB26 { get; set; }
    public int? DeratedTakeoffThrustLevelOfB28 { get; set; }
    public TakeoffThrustTimeLimit TakeoffThrustTimeLimit { get; set; }
    public ImprovedClimbRangeChoice ImprovedClimbRangeChoice { get; set; }
    public int? ImprovedClimbRangeMinValue { get; set; }
    public int? ImprovedClimbRangeMaxValue { get; set; }
    /// <summary>
    /// Two nullable flag types with the same purpose; the type with suffix 4 and the type with
    /// suffix 2 are separate enums.
    /// </summary>
    public ForwardCenterOfGravityPositionLimitFlag4? ForwardCenterOfGravityPositionLimitFlag4 { get; set; }
    public ForwardCenterOfGravityPositionLimitFlag2? ForwardCenterOfGravityPositionLimitFlag2 { get; set; }
    public double? AirplaneCenterOfGravity { get; set; }
    public OutputDistanceAdjustmentFlag OutputDistanceAdjustmentFlag { get; set; }
    public DryCheckDeactivation? DryCheckDeactivation { get; set; }
    public LowestLimitOrFixedGrossLevelOffHeightType LowestLimitOrFixedGrossLevelOffHeightType { get; set; }
    public DividedClimbRunwayLimitedWeightFlag DividedClimbRunwayLimitedWeightFlag { get; set; }
    public UseMfrRecommendedAlignmentDistancesFlag? UseMfrRecommendedAlignmentDistancesFlag { get; set; }
    public AssumedTemperatureMaxThrustPowerReduction? AssumedTemperatureMaxThrustPowerReduction { get; set; }
    public AccountForContaminantDragDuringRtoOperation AccountForContaminantDragDuringRtoOperation { get; set; }
    public MaxUsableAssumedTemperatureCalculation? MaxUsableAssumedTemperatureCalculation { get; set; }
}

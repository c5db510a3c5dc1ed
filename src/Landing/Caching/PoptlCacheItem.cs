/*
 * Holds a cacheable copy of landing performance options, mostly pairs of a flag enum and an
 * optional numeric value such as a weight in kilograms or a speed in knots.
 */
using System;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp.Caching;

namespace IxbeRio.ScapBoeing.Landing.Caching;

/// <summary>
/// This cache name has a different prefix from the CONFL item's, so the two never share a name.
/// </summary>
[CacheName("Sa:POPTLs")]
public class PoptlCacheItem
{
    public Guid Id { get; set; }

    public SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; set; }
    public double? SelectedMaxComputationalWeightInKilograms { get; set; }
    public ForwardCenterOfGravityPositionLimitFlag2 ForwardCenterOfGravityPositionLimitFlag { get; set; }
    public ThresholdSpeedFlag ThresholdSpeedFlag { get; set; }
    public double? ThresholdSpeedIncrementInKt { get; set; }
    public ApproachClimbGrossGradientFlag ApproachClimbGrossGradientFlag { get; set; }
    public double? ApproachClimbGrossGradientValue { get; set; }
    /// <summary>
    /// There are two separate nullable speed flags, and nothing here forces exactly one to be set.
    /// </summary>
    public ApproachClimbSpeedFlagOfOpts034? ApproachClimbSpeedFlagOfOpts034 { get; set; }
    public ApproachClimbSpeedFlagOfOpts013? ApproachClimbSpeedFlagOfOpts013 { get; set; }
    public double? ApproachClimbSpeedIncrementOrFixedSpeedInKt { get; set; }
    public LandingClimbGrossGradientFlag LandingClimbGrossGradientFlag { get; set; }
    public double? LandingClimbGrossGradientValue { get; set; }
    public LandingClimbSpeedFlag LandingClimbSpeedFlag { get; set; }
    public double? LandingClimbSpeedIncrementOrFixedSpeedInKt { get; set; }
    public double? AirplaneCenterOfGravity { get; set; }
    public LandingDistanceCalculationMode? LandingDistanceCalculationMode { get; set; }
    public double? BrakeTemperatureIndicationPriorToLanding { get; set; }
}

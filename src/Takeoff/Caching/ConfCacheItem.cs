/*
 * A flat cache payload, stored under the cache name "ScapBoeing:CONFs", that holds one
 * configuration's aircraft and approach choices identified by Id. Enum members that are not
 * nullable always carry a value, their enum default when unset. Nullable members stay null when
 * the configuration does not specify them.
 */
using System;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp.Auditing;
using Volo.Abp.Caching;

namespace IxbeRio.ScapBoeing.Takeoff.Caching;

/// <summary>
/// This attribute fixes the name that the distributed cache uses for these entries, so changing it
/// stops earlier entries from being found.
/// </summary>
[CacheName("ScapBoeing:CONFs")]
public class ConfCacheItem
{
    public Guid Id { get; set; }
    public SlatFlapChoice SlatFlapChoice { get; set; }
    /// <summary>
    /// FlapPosition may be null, but the min and max flap positions below are not nullable, so a
    /// flap range is always present even when no single position is chosen.
    /// </summary>
    public TakeoffFlapPosition? FlapPosition { get; set; }
    public AirConditioning3 AirConditioning { get; set; }
    public AntiIcing3? AntiIcing3 { get; set; }
    public AntiIcing4? AntiIcing4 { get; set; }
    public AntiSkid AntiSkid { get; set; }
    public ThrustReverseCredit ThrustReverseCredit { get; set; }
    public LandingGearPositionAfterFirstSegment LandingGearPositionAfterFirstSegment { get; set; }
    public PowerManagementSystem PowerManagementSystem { get; set; }
    public TireSpeed? TireSpeed { get; set; }
    public TakeoffFlapPosition MinFlapPosition { get; set; }
    public TakeoffFlapPosition MaxFlapPosition { get; set; }
    public ApproachClimbFlapPosition? ApproachFlapPosition { get; set; }
    public AirConditioning2? ApproachAirConditioning { get; set; }
    public AntiIcing3? ApproachAntiIcing { get; set; }
    public TailskidConfiguration? TailskidConfiguration { get; set; }
    public LandingFlapPosition4? LandingFlapPosition { get; set; }
    public double? ZeroFuelWeightInKilograms { get; set; }
    public ApproachClimbSpeedFlag2? ApproachClimbSpeedFlag { get; set; }
    public double? ApproachClimbSpeedIncrementInKt { get; set; }
    public FlightManagementComputerConfiguration? FmcConfiguration { get; set; }
    public FlapCutoutRestorationDoors? FlapCutoutRestorationDoors { get; set; }
}

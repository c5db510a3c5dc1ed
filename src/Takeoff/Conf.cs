/*
 * A fully audited, soft-deletable, tenant-scoped aggregate root that stores one set of
 * configuration choices tagged with an aircraft type and an engine type. Ten enum settings are
 * required, and the rest are nullable and may be left unset. Every property is virtual and has a
 * public setter, so values can change after construction and ORM proxies can override them.
 */
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;
using System;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap;

namespace IxbeRio.ScapBoeing.Takeoff;

public class Conf : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    /// <summary>
    /// Null marks a host-owned record, and ABP's multi-tenant data filter uses this value to scope
    /// queries to the current tenant. Neither constructor sets it, so it must be assigned
    /// separately.
    /// </summary>
    public virtual Guid? TenantId { get; set; }

    public virtual AcType AcType { get; set; }

    public virtual EngineType EngineType { get; set; }

    public virtual SlatFlapChoice SlatFlapChoice { get; set; }

    /// <summary>
    /// Nullable, unlike the required MinFlapPosition and MaxFlapPosition. This class stores all
    /// three independently and does not relate them to one another.
    /// </summary>
    public virtual TakeoffFlapPosition? FlapPosition { get; set; }

    public virtual AirConditioning3 AirConditioning { get; set; }

    /// <summary>
    /// Two anti-icing properties of different enum types exist side by side. Both are nullable, the
    /// constructor defaults both to null, and both may be set at once.
    /// </summary>
    public virtual AntiIcing3? AntiIcing3 { get; set; }

    public virtual AntiIcing4? AntiIcing4 { get; set; }

    public virtual AntiSkid AntiSkid { get; set; }

    public virtual ThrustReverseCredit ThrustReverseCredit { get; set; }

    public virtual LandingGearPositionAfterFirstSegment LandingGearPositionAfterFirstSegment { get; set; }

    public virtual PowerManagementSystem PowerManagementSystem { get; set; }

    public virtual TireSpeed? TireSpeed { get; set; }

    public virtual TakeoffFlapPosition MinFlapPosition { get; set; }

    public virtual TakeoffFlapPosition MaxFlapPosition { get; set; }

    public virtual ApproachClimbFlapPosition? ApproachFlapPosition { get; set; }

    public virtual AirConditioning2? ApproachAirConditioning { get; set; }

    public virtual AntiIcing3? ApproachAntiIcing { get; set; }

    public virtual TailskidConfiguration? TailskidConfiguration { get; set; }

    public virtual LandingFlapPosition4? LandingFlapPosition { get; set; }

    /// <summary>
    /// Stored in kilograms. Null means no value was supplied.
    /// </summary>
    public virtual double? ZeroFuelWeightInKilograms { get; set; }

    public virtual ApproachClimbSpeedFlag2? ApproachClimbSpeedFlag { get; set; }

    /// <summary>
    /// Stored in knots, separately from ApproachClimbSpeedFlag. Each of the two may be null without
    /// the other.
    /// </summary>
    public virtual double? ApproachClimbSpeedIncrementInKt { get; set; }

    public virtual FlightManagementComputerConfiguration? FmcConfiguration { get; set; }

    public virtual FlapCutoutRestorationDoors? FlapCutoutRestorationDoors { get; set; }

    /// <summary>
    /// Leaves every property at its default value, so the required enum settings hold their zero
    /// value until they are assigned. It lets an ORM or serializer create instances.
    /// </summary>
    public Conf()
    {
    }

    /// <summary>
    /// Takes the id plus the ten required settings; the other fourteen settings default to null.
    /// The id goes to the base aggregate, so the caller must generate it.
    /// </summary>
    public Conf(Guid id, AcType acType, EngineType engineType, SlatFlapChoice slatFlapChoice, AirConditioning3 airConditioning, AntiSkid antiSkid, ThrustReverseCredit thrustReverseCredit, LandingGearPositionAfterFirstSegment landingGearPositionAfterFirstSegment, PowerManagementSystem powerManagementSystem, TakeoffFlapPosition minFlapPosition, TakeoffFlapPosition maxFlapPosition, TakeoffFlapPosition? flapPosition = null, AntiIcing3? antiIcing3 = null, AntiIcing4? antiIcing4 = null, TireSpeed? tireSpeed = null, ApproachClimbFlapPosition? approachFlapPosition = null, AirConditioning2? approachAirConditioning = null, AntiIcing3? approachAntiIcing = null, TailskidConfiguration? tailskidConfiguration = null, LandingFlapPosition4? landingFlapPosition = null, double? zeroFuelWeightInKilograms = null, ApproachClimbSpeedFlag2? approachClimbSpeedFlag = null, double? approachClimbSpeedIncrementInKt = null, FlightManagementComputerConfiguration? fmcConfiguration = null, FlapCutoutRestorationDoors? flapCutoutRestorationDoors = null) : base(id)
    {
        AcType = acType;
        EngineType = engineType;
        SlatFlapChoice = slatFlapChoice;
        AirConditioning = airConditioning;
        AntiSkid = antiSkid;
        ThrustReverseCredit = thrustReverseCredit;
        LandingGearPositionAfterFirstSegment = landingGearPositionAfterFirstSegment;
        PowerManagementSystem = powerManagementSystem;
        MinFlapPosition = minFlapPosition;
        MaxFlapPosition = maxFlapPosition;
        FlapPosition = flapPosition;
        AntiIcing3 = antiIcing3;
        AntiIcing4 = antiIcing4;
        TireSpeed = tireSpeed;
        ApproachFlapPosition = approachFlapPosition;
        ApproachAirConditioning = approachAirConditioning;
        ApproachAntiIcing = approachAntiIcing;
        TailskidConfiguration = tailskidConfiguration;
        LandingFlapPosition = landingFlapPosition;
        ZeroFuelWeightInKilograms = zeroFuelWeightInKilograms;
        ApproachClimbSpeedFlag = approachClimbSpeedFlag;
        ApproachClimbSpeedIncrementInKt = approachClimbSpeedIncrementInKt;
        FmcConfiguration = fmcConfiguration;
        FlapCutoutRestorationDoors = flapCutoutRestorationDoors;
    }
}

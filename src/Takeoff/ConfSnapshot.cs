/*
 * Holds a copy of one Conf's settings, together with the ConfId it belongs to and the time fields
 * AnchorTime and UnAnchorTime. Its settings properties match the parameters that ConfManager
 * passes when it builds a Conf, with the same names, types and nullability. ConfId carries
 * AnchorEntityForeignKey, which marks it as the link back to the anchored entity. The
 * parameterless constructor leaves every property at its default. The other constructor sets
 * ConfId, the key pair and all settings, but not TenantId, ModifierId or either time field.
 */
using System;
using IxbeRio.EntitySnapshot.Anchoring;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapBoeing.Takeoff;

/// <summary>
/// IMultiTenant lets ABP's data filter scope these rows by TenantId.
/// </summary>
public class ConfSnapshot : Entity<Guid>, IMultiTenant, IEntitySnapshot, IHasAnchorTime, IHasUnAnchorTime, IHasModifierId
{
    /// <summary>
    /// Neither constructor sets it; under ABP multi-tenancy null means host-side data.
    /// </summary>
    public virtual Guid? TenantId
    {
        get;
        set;
    }

    /// <summary>
    /// AcType and EngineType are the pair that ConfManager.GetConfAsync filters on when it asks the
    /// snapshot manager for a Conf.
    /// </summary>
    public virtual AcType AcType
    {
        get;
        set;
    }

    public virtual EngineType EngineType
    {
        get;
        set;
    }

    public virtual SlatFlapChoice SlatFlapChoice
    {
        get;
        set;
    }

    /// <summary>
    /// Nullable settings like this one match the optional constructor parameters and stay null
    /// unless a value is given.
    /// </summary>
    public virtual TakeoffFlapPosition? FlapPosition
    {
        get;
        set;
    }

    public virtual AirConditioning3 AirConditioning
    {
        get;
        set;
    }

    public virtual AntiIcing3? AntiIcing3
    {
        get;
        set;
    }

    public virtual AntiIcing4? AntiIcing4
    {
        get;
        set;
    }

    public virtual AntiSkid AntiSkid
    {
        get;
        set;
    }

    public virtual ThrustReverseCredit ThrustReverseCredit
    {
        get;
        set;
    }

    public virtual LandingGearPositionAfterFirstSegment LandingGearPositionAfterFirstSegment
    {
        get;
        set;
    }

    public virtual PowerManagementSystem PowerManagementSystem
    {
        get;
        set;
    }

    public virtual TireSpeed? TireSpeed
    {
        get;
        set;
    }

    /// <summary>
    /// MinFlapPosition and MaxFlapPosition are required bounds, copied from the constructor without
    /// any check.
    /// </summary>
    public virtual TakeoffFlapPosition MinFlapPosition
    {
        get;
        set;
    }

    public virtual TakeoffFlapPosition MaxFlapPosition
    {
        get;
        set;
    }

    public virtual ApproachClimbFlapPosition? ApproachFlapPosition
    {
        get;
        set;
    }

    public virtual AirConditioning2? ApproachAirConditioning
    {
        get;
        set;
    }

    public virtual AntiIcing3? ApproachAntiIcing
    {
        get;
        set;
    }

    public virtual TailskidConfiguration? TailskidConfiguration
    {
        get;
        set;
    }

    public virtual LandingFlapPosition4? LandingFlapPosition
    {
        get;
        set;
    }

    /// <summary>
    /// Units are in the names: kilograms here and knots for ApproachClimbSpeedIncrementInKt; both
    /// are stored as given, with no range check.
    /// </summary>
    public virtual double? ZeroFuelWeightInKilograms
    {
        get;
        set;
    }

    public virtual ApproachClimbSpeedFlag2? ApproachClimbSpeedFlag
    {
        get;
        set;
    }

    public virtual double? ApproachClimbSpeedIncrementInKt
    {
        get;
        set;
    }

    public virtual FlightManagementComputerConfiguration? FmcConfiguration
    {
        get;
        set;
    }

    public virtual FlapCutoutRestorationDoors? FlapCutoutRestorationDoors
    {
        get;
        set;
    }

    /// <summary>
    /// Neither constructor sets it, so it stays default(DateTime) until the creator of the snapshot
    /// assigns a value.
    /// </summary>
    public virtual DateTime AnchorTime
    {
        get;
        set;
    }

    /// <summary>
    /// Left null by both constructors; null means the snapshot has no end time yet.
    /// </summary>
    public virtual DateTime? UnAnchorTime
    {
        get;
        set;
    }

    /// <summary>
    /// Not set by either constructor.
    /// </summary>
    public virtual Guid? ModifierId
    {
        get;
        set;
    }

    /// <summary>
    /// Id of the Conf this snapshot copies; it is the same id that ConfManager passes to
    /// GetOrAddAsync and UnAnchorLatestSnapshotAsync.
    /// </summary>
    [AnchorEntityForeignKey]
    public virtual Guid ConfId
    {
        get;
        set;
    }

    /// <summary>
    /// Leaves every property at its default, for use when rows are read back from storage.
    /// </summary>
    public ConfSnapshot() : base()
    {

    }

    /// <summary>
    /// id is the snapshot's own key, separate from confId; the optional settings default to null,
    /// matching the nullable properties.
    /// </summary>
    public ConfSnapshot(Guid id, Guid confId, AcType acType, EngineType engineType, SlatFlapChoice slatFlapChoice
        , AirConditioning3 airConditioning, AntiSkid antiSkid, ThrustReverseCredit thrustReverseCredit, LandingGearPositionAfterFirstSegment landingGearPositionAfterFirstSegment
        , PowerManagementSystem powerManagementSystem, TakeoffFlapPosition minFlapPosition, TakeoffFlapPosition maxFlapPosition
        , TakeoffFlapPosition? flapPosition = null, AntiIcing3? antiIcing3 = null, AntiIcing4? antiIcing4 = null, TireSpeed? tireSpeed = null
        , ApproachClimbFlapPosition? approachFlapPosition = null, AirConditioning2? approachAirConditioning = null, AntiIcing3? approachAntiIcing = null
        , TailskidConfiguration? tailskidConfiguration = null, LandingFlapPosition4? landingFlapPosition = null
        , double? zeroFuelWeightInKilograms = null, ApproachClimbSpeedFlag2? approachClimbSpeedFlag = null, double? approachClimbSpeedIncrementInKt = null
        , FlightManagementComputerConfiguration? fmcConfiguration = null, FlapCutoutRestorationDoors? flapCutoutRestorationDoors = null) : base(id)
    {
        ConfId = confId;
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

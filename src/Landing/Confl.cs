/*
 * Holds one landing configuration record: the aircraft type, the engine type, and a set of flap,
 * brake, reverse-thrust, anti-ice and other settings. As an ABP full-audited aggregate root it
 * carries creation, modification and soft-deletion audit fields. IMultiTenant ties each record to
 * a tenant. ConflManager creates it through the full constructor and changes it through the
 * property setters; it also makes sure each AcType and EngineType pair appears only once.
 */
using JetBrains.Annotations;
using System;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapBoeing.Landing;

public class Confl : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    /// <summary>
    /// In ABP multi-tenancy a null TenantId marks a host-side record rather than a tenant's record.
    /// </summary>
    public virtual Guid? TenantId { get; set; }
    /// <summary>
    /// NotNull is only a JetBrains analysis hint and the entity does not enforce it; ConflManager
    /// rejects nulls for these members with Check.NotNull before construction.
    /// </summary>
    [NotNull]
    public virtual AcType AcType { get; set; }

    [NotNull]
    public virtual EngineType EngineType { get; set; }

    [NotNull]
    public virtual ApproachClimbFlapPosition ApproachClimbFlapPosition { get; set; }

    /// <summary>
    /// Nullable settings are optional: the constructor leaves them null unless given, and
    /// ConflManager.UpdateAsync writes null back whenever the caller omits them.
    /// </summary>
    public virtual LandingFlapPosition3? LandingFlapPosition3 { get; set; }

    public virtual LandingFlapPosition4? LandingFlapPosition4 { get; set; }

    [NotNull]
    public virtual AirConditioning2 AirConditioning { get; set; }

    [NotNull]
    public virtual AntiIcing3 AntiIcing { get; set; }

    [NotNull]
    public virtual GroundSpoilers GroundSpoilers { get; set; }

    [NotNull]
    public virtual AntiSkid AntiSkid { get; set; }

    [NotNull]
    public virtual ThrustReverseCredit ThrustReverseCredit { get; set; }

    public virtual ReverseThrustLevelSelection? ReverseThrustLevelSelection { get; set; }

    [NotNull]
    public virtual LandingGearPositionForApproachLandingAndGoAround LandingGearPositionForApproachLandingAndGoAround { get; set; }

    [NotNull]
    public virtual PowerManagementSystem PowerManagementSystem { get; set; }

    [NotNull]
    public virtual AutoBrakesChoice AutoBrakesChoice { get; set; }

    public virtual AutoBrakesSetting? AutoBrakesSetting { get; set; }

    public virtual TireSpeed? TireSpeed { get; set; }

    [NotNull]
    public virtual LandingCategoryChoice LandingCategoryChoice { get; set; }

    [NotNull]
    public virtual ResidualIceAccretion ResidualIceAccretion { get; set; }

    /// <summary>
    /// A plain double with no range check here, so zero or negative values are stored as given.
    /// </summary>
    public virtual double AutoLandContaminatedDistanceFactor { get; set; }

    public virtual TailskidConfiguration? TailskidConfiguration { get; set; }

    public virtual AntiSkidControlBox? AntiSkidControlBox { get; set; }

    public virtual FlapCutoutRestorationDoors? FlapCutoutRestorationDoors { get; set; }

    /// <summary>
    /// Leaves Id empty and every setting at its default, with no validation.
    /// </summary>
    public Confl()
    {
    }

    /// <summary>
    /// Required settings come first and the optional nullable ones last, each defaulting to null;
    /// the id goes to the ABP base constructor.
    /// </summary>
    public Confl(Guid id, AcType acType, EngineType engineType, ApproachClimbFlapPosition approachClimbFlapPosition, AirConditioning2 airConditioning, AntiIcing3 antiIcing, GroundSpoilers groundSpoilers, AntiSkid antiSkid, ThrustReverseCredit thrustReverseCredit, LandingGearPositionForApproachLandingAndGoAround landingGearPositionForApproachLandingAndGoAround, PowerManagementSystem powerManagementSystem, AutoBrakesChoice autoBrakesChoice, LandingCategoryChoice landingCategoryChoice, ResidualIceAccretion residualIceAccretion, double autoLandContaminatedDistanceFactor, LandingFlapPosition3? landingFlapPosition3 = default, LandingFlapPosition4? landingFlapPosition4 = default, ReverseThrustLevelSelection? reverseThrustLevelSelection = default, AutoBrakesSetting? autoBrakesSetting = default, TireSpeed? tireSpeed = default, TailskidConfiguration? tailskidConfiguration = default, AntiSkidControlBox? antiSkidControlBox = default, FlapCutoutRestorationDoors? flapCutoutRestorationDoors = default) : base(id)
    {
        // Assigns the arguments without checks, so callers that bypass ConflManager can store
        // nulls in members annotated NotNull.
        AcType = acType;
        EngineType = engineType;
        ApproachClimbFlapPosition = approachClimbFlapPosition;
        AirConditioning = airConditioning;
        AntiIcing = antiIcing;
        GroundSpoilers = groundSpoilers;
        AntiSkid = antiSkid;
        ThrustReverseCredit = thrustReverseCredit;
        LandingGearPositionForApproachLandingAndGoAround = landingGearPositionForApproachLandingAndGoAround;
        PowerManagementSystem = powerManagementSystem;
        AutoBrakesChoice = autoBrakesChoice;
        LandingCategoryChoice = landingCategoryChoice;
        ResidualIceAccretion = residualIceAccretion;
        AutoLandContaminatedDistanceFactor = autoLandContaminatedDistanceFactor;
        LandingFlapPosition3 = landingFlapPosition3;
        LandingFlapPosition4 = landingFlapPosition4;
        ReverseThrustLevelSelection = reverseThrustLevelSelection;
        AutoBrakesSetting = autoBrakesSetting;
        TireSpeed = tireSpeed;
        TailskidConfiguration = tailskidConfiguration;
        AntiSkidControlBox = antiSkidControlBox;
        FlapCutoutRestorationDoors = flapCutoutRestorationDoors;
    }
}

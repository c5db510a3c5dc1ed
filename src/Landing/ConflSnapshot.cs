/*
 * Holds one time-bounded copy of a landing aircraft configuration record. The copy carries the
 * enum-typed settings plus one distance factor, and ConflId ties it back to its source record.
 * Through the snapshot, anchor-time, un-anchor-time and modifier interfaces, AnchorTime,
 * UnAnchorTime and ModifierId hold the period of the copy and who changed it. The full constructor
 * fills only the configuration values and ConflId. Tenant, period and modifier are left for the
 * caller to set after construction.
 */
using System;
using IxbeRio.EntitySnapshot.Anchoring;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapBoeing.Landing;

public class ConflSnapshot : Entity<Guid>, IMultiTenant, IEntitySnapshot, IHasAnchorTime, IHasUnAnchorTime, IHasModifierId
{
    #region base type


    /// <summary>
    /// Neither constructor assigns this, so it stays null until it is set after construction.
    /// </summary>
    public virtual Guid? TenantId { get; set; }

    public virtual AcType AcType {  get; set; } 

    public virtual EngineType EngineType {  get; set; } 

    public virtual ApproachClimbFlapPosition ApproachClimbFlapPosition { get; set; } 

    /// <summary>
    /// Both landing flap properties are nullable and default to null in the constructor, so a
    /// snapshot may carry either one, both or neither.
    /// </summary>
    public virtual LandingFlapPosition3? LandingFlapPosition3 { get; set; }  

    public virtual LandingFlapPosition4? LandingFlapPosition4 { get; set; } 

    public virtual AirConditioning2 AirConditioning {get; set; }  

    public virtual AntiIcing3 AntiIcing {get; set; }   

    public virtual GroundSpoilers GroundSpoilers {get; set; }  

    public virtual AntiSkid AntiSkid {get; set;} 

    public virtual ThrustReverseCredit ThrustReverseCredit {get; set;} 

    public virtual ReverseThrustLevelSelection? ReverseThrustLevelSelection {get; set;} 

    public virtual LandingGearPositionForApproachLandingAndGoAround LandingGearPositionForApproachLandingAndGoAround {get; set;} 

    public virtual PowerManagementSystem PowerManagementSystem {get; set;} 

    public virtual AutoBrakesChoice AutoBrakesChoice {get; set;} 

    public virtual AutoBrakesSetting? AutoBrakesSetting {get; set;} 

    public virtual TireSpeed? TireSpeed {get; set;} 

    public virtual LandingCategoryChoice LandingCategoryChoice {get; set;} 

    public virtual ResidualIceAccretion ResidualIceAccretion {get; set;} 

    /// <summary>
    /// This is the only non-enum configuration value. The full constructor requires it and it has
    /// no null state, so a stored 0 cannot be told apart from a value that was never given.
    /// </summary>
    public virtual double AutoLandContaminatedDistanceFactor {get; set;}

    public virtual TailskidConfiguration? TailskidConfiguration {get; set;}

    public virtual AntiSkidControlBox? AntiSkidControlBox {get; set;}

    public virtual FlapCutoutRestorationDoors? FlapCutoutRestorationDoors {get; set;}


    #region snapshot period

    /// <summary>
    /// No constructor sets this, so unless it is assigned it keeps default(DateTime), which is
    /// DateTime.MinValue.
    /// </summary>
    public virtual DateTime AnchorTime { get; set; }

    /// <summary>
    /// Unlike AnchorTime this is nullable, so a snapshot can be stored with no end to its period.
    /// </summary>
    public virtual DateTime? UnAnchorTime { get; set; }

    public virtual Guid? ModifierId { get; set; }

    #endregion snapshot period

    #endregion base type


    #region virtual type.

    /// <summary>
    /// Links the snapshot to its source configuration record; the AnchorEntityForeignKey attribute
    /// marks it as the key of the anchored entity.
    /// </summary>
    [AnchorEntityForeignKey] public virtual Guid ConflId { get; set; }

    #endregion virtual type.

    #region Constructors

    /// <summary>
    /// Leaves every property at its default: enums at their zero value, nullable settings at null,
    /// the factor at 0 and ConflId at Guid.Empty.
    /// </summary>
    public ConflSnapshot()
    {
    }

    /// <summary>
    /// Required settings come first and the nullable ones come last with null defaults, as C#
    /// requires optional parameters to follow required ones, so callers may leave out any nullable
    /// setting. The id is passed to the Entity base constructor.
    /// </summary>
    public ConflSnapshot(
        Guid id,
        Guid conflId,
        AcType acType,
        EngineType engineType,
        ApproachClimbFlapPosition approachClimbFlapPosition,
        AirConditioning2 airConditioning,
        AntiIcing3 antiIcing,
        GroundSpoilers groundSpoilers,
        AntiSkid antiSkid,
        ThrustReverseCredit thrustReverseCredit,
        LandingGearPositionForApproachLandingAndGoAround landingGearPositionForApproachLandingAndGoAround,
        PowerManagementSystem powerManagementSystem,
        AutoBrakesChoice autoBrakesChoice,
        LandingCategoryChoice landingCategoryChoice,
        ResidualIceAccretion residualIceAccretion, 
        double autoLandContaminatedDistanceFactor,
        LandingFlapPosition3? landingFlapPosition3 = null,
        LandingFlapPosition4? landingFlapPosition4 = null,
        ReverseThrustLevelSelection? reverseThrustLevelSelection = null,
        AutoBrakesSetting? autoBrakesSetting = null,
        TireSpeed? tireSpeed = null,         
        TailskidConfiguration? tailskidConfiguration = null,
        AntiSkidControlBox? antiSkidControlBox = null,
        FlapCutoutRestorationDoors? flapCutoutRestorationDoors = null )
        : base(id)
    {
        // Only ConflId and the configuration values are assigned here; TenantId, AnchorTime,
        // UnAnchorTime and ModifierId must be set separately.
        ConflId = conflId;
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

    #endregion Constructors
}

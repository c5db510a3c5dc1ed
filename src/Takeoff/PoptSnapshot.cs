/*
 * Holds a tenant-scoped copy of one program-options record, linked back to it through PoptId and
 * carrying the takeoff settings as enums, flags and numeric values. The constructor fills the
 * required settings and takes every nullable setting as an optional argument that defaults to
 * null. Anchor time, unanchor time, modifier id and tenant id come from the implemented
 * interfaces. Neither constructor touches them, so they keep their defaults until the caller
 * assigns them.
 */
using System;
using IxbeRio.EntitySnapshot.Anchoring;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapBoeing.Takeoff;

public class PoptSnapshot : Entity<Guid>, IMultiTenant, IEntitySnapshot, IHasAnchorTime, IHasUnAnchorTime, IHasModifierId
{
    /// <summary>
    /// Not assigned by either constructor. Under ABP's multi-tenancy convention a null value marks
    /// a host-level record rather than one owned by a tenant.
    /// </summary>
    public virtual Guid? TenantId { get; set; }
    public virtual AcType AcType { get; set; }
    public virtual EngineType EngineType { get; set; }
    /// <summary>
    /// The choice is required, while the two bounds below are nullable and stay null unless passed
    /// to the constructor.
    /// </summary>
    public virtual V1VrRangeChoice V1VrRangeChoice { get; set; }
    public virtual double? V1VrRangeMinValue { get; set; }
    public virtual double? V1VrRangeMaxValue { get; set; }
    public virtual V1VrChoice V1VrChoice { get; set; }
    public virtual double? FixedV1ValueInKtOrV1VrRatio { get; set; }

    public virtual ImprovedClimbChoice ImprovedClimbChoice { get; set; }
    /// <summary>
    /// Unlike the nullable range bounds further down, this is a required int. It reads 0 when an
    /// object is built with the parameterless constructor and never assigned.
    /// </summary>
    public virtual int ImprovedClimbValue { get; set; }
    public virtual TakeoffFlightPath TakeoffFlightPath { get; set; }
    /// <summary>
    /// Both alignment allowances are required doubles in metres, kept as separate values so the
    /// ToraToda and Asda figures can differ.
    /// </summary>
    public virtual double AlignmentAllowanceForToraTodaInMeters { get; set; }
    public virtual double AlignmentAllowanceForAsdaInMeters { get; set; }
    public virtual FixedGrossLevelOffHeightFlag FixedGrossLevelOffHeightFlag { get; set; }
    public virtual double? LowestLimitGrossLevelOffHeightInFeet { get; set; }
    public virtual SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; set; }
    public virtual double? SelectedMaxComputationalWeightInKilograms { get; set; }
    /// <summary>
    /// Three derate levels are nullable enums and the B28 one is a nullable int. All four default
    /// to null in the constructor, so a snapshot can carry any subset of them.
    /// </summary>
    public virtual DeratedTakeoffThrustLevelOfB24? DeratedTakeoffThrustLevelOfB24 { get; set; }
    public virtual DeratedTakeoffThrustLevelOfB24A? DeratedTakeoffThrustLevelOfB24A { get; set; }
    public virtual DeratedTakeoffThrustLevelOfB26? DeratedTakeoffThrustLevelOfB26 { get; set; }
    public virtual int? DeratedTakeoffThrustLevelOfB28 { get; set; }
    public virtual TakeoffThrustTimeLimit TakeoffThrustTimeLimit { get; set; }
    public virtual ImprovedClimbRangeChoice ImprovedClimbRangeChoice { get; set; }
    /// <summary>
    /// These bounds are ints, unlike the double bounds of the V1Vr range above.
    /// </summary>
    public virtual int? ImprovedClimbRangeMinValue { get; set; }
    public virtual int? ImprovedClimbRangeMaxValue { get; set; }
    public virtual ForwardCenterOfGravityPositionLimitFlag4? ForwardCenterOfGravityPositionLimitFlag4 { get; set; }
    public virtual ForwardCenterOfGravityPositionLimitFlag2? ForwardCenterOfGravityPositionLimitFlag2 { get; set; }
    public virtual double? AirplaneCenterOfGravity { get; set; }
    public virtual OutputDistanceAdjustmentFlag OutputDistanceAdjustmentFlag { get; set; }
    public virtual DryCheckDeactivation? DryCheckDeactivation { get; set; }
    public virtual LowestLimitOrFixedGrossLevelOffHeightType LowestLimitOrFixedGrossLevelOffHeightType { get; set; }
    public virtual DividedClimbRunwayLimitedWeightFlag DividedClimbRunwayLimitedWeightFlag { get; set; }
    public virtual UseMfrRecommendedAlignmentDistancesFlag? UseMfrRecommendedAlignmentDistancesFlag { get; set; }
    public virtual AssumedTemperatureMaxThrustPowerReduction? AssumedTemperatureMaxThrustPowerReduction { get; set; }
    public virtual AccountForContaminantDragDuringRtoOperation AccountForContaminantDragDuringRtoOperation { get; set; }
    public virtual MaxUsableAssumedTemperatureCalculation? MaxUsableAssumedTemperatureCalculation { get; set; }
    /// <summary>
    /// Non-nullable, so it holds DateTime.MinValue until assigned. Neither constructor sets this,
    /// UnAnchorTime or ModifierId.
    /// </summary>
    public virtual DateTime AnchorTime { get; set; }
    public virtual DateTime? UnAnchorTime { get; set; }
    public virtual Guid? ModifierId { get; set; }

    /// <summary>
    /// The attribute marks this as the key of the anchored source record. The constructor fills it
    /// from poptId, its second argument.
    /// </summary>
    [AnchorEntityForeignKey]
    public virtual Guid PoptId { get; set; }

    /// <summary>
    /// Leaves every property at its type default: enum properties hold their zero value and
    /// nullable ones hold null.
    /// </summary>
    public PoptSnapshot()
    {
    }

    /// <summary>
    /// Required settings come first, and every nullable one trails with a null default, so callers
    /// can name only the optional values they have. The parameter order differs from the property
    /// declarations, so positional calls must follow this list. The id goes to the Entity base.
    /// </summary>
    public PoptSnapshot(Guid id, Guid poptId, AcType acType, EngineType engineType, V1VrRangeChoice v1VrRangeChoice, V1VrChoice v1VrChoice, ImprovedClimbChoice improvedClimbChoice, int improvedClimbValue, TakeoffFlightPath takeoffFlightPath, double alignmentAllowanceForToraTodaInMeters, double alignmentAllowanceForAsdaInMeters, FixedGrossLevelOffHeightFlag fixedGrossLevelOffHeightFlag, SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag, TakeoffThrustTimeLimit takeoffThrustTimeLimit, ImprovedClimbRangeChoice improvedClimbRangeChoice, OutputDistanceAdjustmentFlag outputDistanceAdjustmentFlag, LowestLimitOrFixedGrossLevelOffHeightType lowestLimitOrFixedGrossLevelOffHeightType, DividedClimbRunwayLimitedWeightFlag dividedClimbRunwayLimitedWeightFlag, AccountForContaminantDragDuringRtoOperation accountForContaminantDragDuringRtoOperation, double? v1VrRangeMinValue = null, double? v1VrRangeMaxValue = null, double? fixedV1ValueInKtOrV1VrRatio = null, double? lowestLimitGrossLevelOffHeightInFeet = null, double? selectedMaxComputationalWeightInKilograms = null, DeratedTakeoffThrustLevelOfB24? deratedTakeoffThrustLevelOfB24 = null, DeratedTakeoffThrustLevelOfB24A? deratedTakeoffThrustLevelOfB24A = null, DeratedTakeoffThrustLevelOfB26? deratedTakeoffThrustLevelOfB26 = null, int? deratedTakeoffThrustLevelOfB28 = null, int? improvedClimbRangeMinValue = null, int? improvedClimbRangeMaxValue = null, ForwardCenterOfGravityPositionLimitFlag4? forwardCenterOfGravityPositionLimitFlag4 = null, ForwardCenterOfGravityPositionLimitFlag2? forwardCenterOfGravityPositionLimitFlag2 = null, double? airplaneCenterOfGravity = null, DryCheckDeactivation? dryCheckDeactivation = null, UseMfrRecommendedAlignmentDistancesFlag? useMfrRecommendedAlignmentDistancesFlag = null, AssumedTemperatureMaxThrustPowerReduction? assumedTemperatureMaxThrustPowerReduction = null, MaxUsableAssumedTemperatureCalculation? maxUsableAssumedTemperatureCalculation = null) : base(id)
    {
        // Required values are copied in parameter order. No cross-field check is made here, so a
        // range choice and its bounds are stored exactly as passed.
        PoptId = poptId;
        AcType = acType;
        EngineType = engineType;
        V1VrRangeChoice = v1VrRangeChoice;
        V1VrChoice = v1VrChoice;
        ImprovedClimbChoice = improvedClimbChoice;
        ImprovedClimbValue = improvedClimbValue;
        TakeoffFlightPath = takeoffFlightPath;
        AlignmentAllowanceForToraTodaInMeters = alignmentAllowanceForToraTodaInMeters;
        AlignmentAllowanceForAsdaInMeters = alignmentAllowanceForAsdaInMeters;
        FixedGrossLevelOffHeightFlag = fixedGrossLevelOffHeightFlag;
        SelectedMaxComputationalWeightFlag = selectedMaxComputationalWeightFlag;
        TakeoffThrustTimeLimit = takeoffThrustTimeLimit;
        ImprovedClimbRangeChoice = improvedClimbRangeChoice;
        OutputDistanceAdjustmentFlag = outputDistanceAdjustmentFlag;
        LowestLimitOrFixedGrossLevelOffHeightType = lowestLimitOrFixedGrossLevelOffHeightType;
        DividedClimbRunwayLimitedWeightFlag = dividedClimbRunwayLimitedWeightFlag;
        AccountForContaminantDragDuringRtoOperation = accountForContaminantDragDuringRtoOperation;

        // The optional values follow, and any omitted argument leaves its property null.
        V1VrRangeMinValue = v1VrRangeMinValue;
        V1VrRangeMaxValue = v1VrRangeMaxValue;
        FixedV1ValueInKtOrV1VrRatio = fixedV1ValueInKtOrV1VrRatio;

        LowestLimitGrossLevelOffHeightInFeet = lowestLimitGrossLevelOffHeightInFeet;
        SelectedMaxComputationalWeightInKilograms = selectedMaxComputationalWeightInKilograms;
        DeratedTakeoffThrustLevelOfB24 = deratedTakeoffThrustLevelOfB24;
        DeratedTakeoffThrustLevelOfB24A = deratedTakeoffThrustLevelOfB24A;
        DeratedTakeoffThrustLevelOfB26 = deratedTakeoffThrustLevelOfB26;
        DeratedTakeoffThrustLevelOfB28 = deratedTakeoffThrustLevelOfB28;

        ImprovedClimbRangeMinValue = improvedClimbRangeMinValue;
        ImprovedClimbRangeMaxValue = improvedClimbRangeMaxValue;
        ForwardCenterOfGravityPositionLimitFlag4 = forwardCenterOfGravityPositionLimitFlag4;
        ForwardCenterOfGravityPositionLimitFlag2 = forwardCenterOfGravityPositionLimitFlag2;

        AirplaneCenterOfGravity = airplaneCenterOfGravity;
        DryCheckDeactivation = dryCheckDeactivation;
        UseMfrRecommendedAlignmentDistancesFlag = useMfrRecommendedAlignmentDistancesFlag;
        AssumedTemperatureMaxThrustPowerReduction = assumedTemperatureMaxThrustPowerReduction;
        MaxUsableAssumedTemperatureCalculation = maxUsableAssumedTemperatureCalculation;
    }
}

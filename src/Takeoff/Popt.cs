/*
 * Stores one set of takeoff computation options as a persisted, multi-tenant aggregate root; the
 * class only holds values and runs no calculation. Each option is a public virtual property. The
 * full constructor copies its arguments into those properties one by one, with no checks or
 * conversions, and the parameterless constructor leaves them at their defaults. Enum and numeric
 * choices are required arguments. Companion values such as range bounds, weights, heights and
 * per-model thrust levels are optional and stay null when omitted.
 */
using System;
using IxbeRio.ScapBoeing.Basis;


using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;
using IxbeRio.ScapBoeing.Scap;

namespace IxbeRio.ScapBoeing.Takeoff
{
    /// <summary>
    /// Deriving from FullAuditedAggregateRoot&lt;Guid&gt; gives a Guid key plus creation,
    /// modification and soft-deletion audit fields, and IMultiTenant lets ABP's tenant data filter
    /// scope queries by TenantId.
    /// </summary>
    public class Popt : FullAuditedAggregateRoot<Guid>,
        IMultiTenant
    {
        /// <summary>
        /// Neither constructor assigns TenantId, so it stays null until something sets it after
        /// construction; in ABP a null tenant marks a host-side record.
        /// </summary>
        public virtual Guid? TenantId { get; set; }

        public virtual AcType AcType { get; set; }
        public virtual EngineType EngineType { get; set; }
        /// <summary>
        /// The choice and its two bounds are independent properties: nothing here requires the
        /// bounds for any particular choice or checks that the minimum is at most the maximum, so a
        /// min of 160 with a max of 140 is stored as given.
        /// </summary>
        public virtual V1VrRangeChoice V1VrRangeChoice { get; set; }
        public virtual double? V1VrRangeMinValue { get; set; }
        public virtual double? V1VrRangeMaxValue { get; set; }
        public virtual V1VrChoice V1VrChoice { get; set; }
        /// <summary>
        /// Stored as a bare double with no unit handling, so whatever reads it must work out from
        /// the surrounding choices how to interpret the number.
        /// </summary>
        public virtual double? FixedV1ValueInKtOrV1VrRatio { get; set; }
        public virtual ImprovedClimbChoice ImprovedClimbChoice { get; set; }
        /// <summary>
        /// Unlike the optional ImprovedClimbRangeMinValue and ImprovedClimbRangeMaxValue, this is a
        /// required int and so always holds a number, 0 on the parameterless path.
        /// </summary>
        public virtual int ImprovedClimbValue { get; set; }
        public virtual TakeoffFlightPath TakeoffFlightPath { get; set; }
        /// <summary>
        /// Distances, heights and weights are plain doubles that carry their unit only in the
        /// property name; nothing converts them, so a value passed in feet where meters are
        /// expected is kept unchanged.
        /// </summary>
        public virtual double AlignmentAllowanceForToraTodaInMeters { get; set; }
        public virtual double AlignmentAllowanceForAsdaInMeters { get; set; }
        public virtual FixedGrossLevelOffHeightFlag FixedGrossLevelOffHeightFlag { get; set; }
        /// <summary>
        /// Becomes null when the constructor's optional argument is omitted, whatever
        /// FixedGrossLevelOffHeightFlag holds, because the two are assigned independently.
        /// </summary>
        public virtual double? LowestLimitGrossLevelOffHeightInFeet { get; set; }
        public virtual SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; set; }
        public virtual double? SelectedMaxComputationalWeightInKilograms { get; set; }
        /// <summary>
        /// There are four separate nullable derate properties, three enum-typed and one an int. The
        /// constructor does not require exactly one of them to be set, so a caller can leave all
        /// four null or fill several.
        /// </summary>
        public virtual DeratedTakeoffThrustLevelOfB24? DeratedTakeoffThrustLevelOfB24 { get; set; }
        public virtual DeratedTakeoffThrustLevelOfB24A? DeratedTakeoffThrustLevelOfB24A { get; set; }
        public virtual DeratedTakeoffThrustLevelOfB26? DeratedTakeoffThrustLevelOfB26 { get; set; }
        public virtual int? DeratedTakeoffThrustLevelOfB28 { get; set; }
        public virtual TakeoffThrustTimeLimit TakeoffThrustTimeLimit { get; set; }
        public virtual ImprovedClimbRangeChoice ImprovedClimbRangeChoice { get; set; }
        public virtual int? ImprovedClimbRangeMinValue { get; set; }
        public virtual int? ImprovedClimbRangeMaxValue { get; set; }
        /// <summary>
        /// The two nullable flag variants and AirplaneCenterOfGravity are assigned independently,
        /// so any combination of set and null values can be stored.
        /// </summary>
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
        /// Leaves every property at its type default: required enums take their zero value, numeric
        /// fields become 0 and nullable fields become null.
        /// </summary>
        public Popt()
        {

        }
        /// <summary>
        /// The caller supplies the id, which passes unchanged to the base constructor. Every
        /// argument after accountForContaminantDragDuringRtoOperation defaults to null. A call with
        /// only the first eighteen arguments, id included, therefore yields an entity whose
        /// eighteen optional values are all null.
        /// </summary>
        public Popt(Guid id
            , AcType acType
            , EngineType engineType
            , V1VrRangeChoice v1VrRangeChoice
            , V1VrChoice v1VrChoice
            , ImprovedClimbChoice improvedClimbChoice
            , int improvedClimbValue
            , TakeoffFlightPath takeoffFlightPath
            , double alignmentAllowanceForToraTodaInMeters
            , double alignmentAllowanceForAsdaInMeters
            , FixedGrossLevelOffHeightFlag fixedGrossLevelOffHeightFlag
            , SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag
            , TakeoffThrustTimeLimit takeoffThrustTimeLimit
            , ImprovedClimbRangeChoice improvedClimbRangeChoice
            , OutputDistanceAdjustmentFlag outputDistanceAdjustmentFlag
            , LowestLimitOrFixedGrossLevelOffHeightType lowestLimitOrFixedGrossLevelOffHeightType
            , DividedClimbRunwayLimitedWeightFlag dividedClimbRunwayLimitedWeightFlag
            , AccountForContaminantDragDuringRtoOperation accountForContaminantDragDuringRtoOperation
            , double? v1VrRangeMinValue = null
            , double? v1VrRangeMaxValue = null
            , double? fixedV1ValueInKtOrV1VrRatio = null
            , double? lowestLimitGrossLevelOffHeightInFeet = null
            , double? selectedMaxComputationalWeightInKilograms = null
            , DeratedTakeoffThrustLevelOfB24? deratedTakeoffThrustLevelOfB24 = null
            , DeratedTakeoffThrustLevelOfB24A? deratedTakeoffThrustLevelOfB24A = null
            , DeratedTakeoffThrustLevelOfB26? deratedTakeoffThrustLevelOfB26 = null
            , int? deratedTakeoffThrustLevelOfB28 = null
            , int? improvedClimbRangeMinValue = null
            , int? improvedClimbRangeMaxValue = null
            , ForwardCenterOfGravityPositionLimitFlag4? forwardCenterOfGravityPositionLimitFlag4 = null
            , ForwardCenterOfGravityPositionLimitFlag2? forwardCenterOfGravityPositionLimitFlag2 = null
            , double? airplaneCenterOfGravity = null
            , DryCheckDeactivation? dryCheckDeactivation = null
            , UseMfrRecommendedAlignmentDistancesFlag? useMfrRecommendedAlignmentDistancesFlag = null
            , AssumedTemperatureMaxThrustPowerReduction? assumedTemperatureMaxThrustPowerReduction = null
            , MaxUsableAssumedTemperatureCalculation? maxUsableAssumedTemperatureCalculation = null
            )
            : base(id)
        {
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
            // The optional useMfrRecommendedAlignmentDistancesFlag is assigned among the required
            // values. The order does not matter, because each line writes a distinct property and
            // none reads another.
            UseMfrRecommendedAlignmentDistancesFlag = useMfrRecommendedAlignmentDistancesFlag;
            AccountForContaminantDragDuringRtoOperation = accountForContaminantDragDuringRtoOperation;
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
            AssumedTemperatureMaxThrustPowerReduction = assumedTemperatureMaxThrustPowerReduction;
            MaxUsableAssumedTemperatureCalculation = maxUsableAssumedTemperatureCalculation;
        }

    }
}

/*
 * Stores one point-in-time copy of a Poptl's configuration, linked to it through PoptlId and
 * bounded in time by AnchorTime and UnAnchorTime. It carries the same AcType, EngineType, flags
 * and nullable values as Poptl, plus TenantId for ABP multi-tenancy and ModifierId. The full
 * constructor fills only the copied values and the two ids. Tenant, modifier and both anchoring
 * times keep their defaults until something assigns them after construction.
 */
using System;
using IxbeRio.EntitySnapshot.Anchoring;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Landing;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapBoeing.Landing
{
    public class PoptlSnapshot : Entity<Guid>, IMultiTenant, IEntitySnapshot
    {
        /// <summary>
        /// Required by IMultiTenant; neither constructor sets it, so it stays null unless assigned.
        /// </summary>
        public virtual Guid? TenantId { get; set; }

        /// <summary>
        /// Copied from the Poptl, so each snapshot carries the same pair that PoptlManager uses to
        /// look a Poptl up.
        /// </summary>
        public virtual AcType AcType { get; set; }

        public virtual EngineType EngineType { get; set; }

        public virtual SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; set; }

        public virtual double? SelectedMaxComputationalWeightInKilograms { get; set; }

        public virtual ForwardCenterOfGravityPositionLimitFlag2 ForwardCenterOfGravityPositionLimitFlag { get; set; }

        public virtual ThresholdSpeedFlag ThresholdSpeedFlag { get; set; }

        public virtual double? ThresholdSpeedIncrementInKt { get; set; }

        public virtual ApproachClimbGrossGradientFlag ApproachClimbGrossGradientFlag { get; set; }

        public virtual double? ApproachClimbGrossGradientValue { get; set; }

        public virtual ApproachClimbSpeedFlagOfOpts034? ApproachClimbSpeedFlagOfOpts034 { get; set; }

        public virtual ApproachClimbSpeedFlagOfOpts013? ApproachClimbSpeedFlagOfOpts013 { get; set; }

        public virtual double? ApproachClimbSpeedIncrementOrFixedSpeedInKt { get; set; }

        public virtual LandingClimbGrossGradientFlag LandingClimbGrossGradientFlag { get; set; }

        public virtual double? LandingClimbGrossGradientValue { get; set; }

        public virtual LandingClimbSpeedFlag LandingClimbSpeedFlag { get; set; }

        public virtual double? LandingClimbSpeedIncrementOrFixedSpeedInKt { get; set; }

        public virtual double? AirplaneCenterOfGravity { get; set; }

        public virtual LandingDistanceCalculationMode? LandingDistanceCalculationMode { get; set; }

        public virtual double? BrakeTemperatureIndicationPriorToLanding { get; set; }

        /// <summary>
        /// Not set by either constructor, so it holds DateTime.MinValue, the default for DateTime,
        /// until assigned.
        /// </summary>
        public virtual DateTime AnchorTime { get; set; }

        /// <summary>
        /// Nullable and null after construction; PoptlManager passes a modification or deletion
        /// time to the snapshot manager's un-anchor call after each update or delete.
        /// </summary>
        public virtual DateTime? UnAnchorTime { get; set; }

        /// <summary>
        /// Not set by either constructor, so it stays null unless assigned.
        /// </summary>
        public virtual Guid? ModifierId { get; set; }

        /// <summary>
        /// Marked with AnchorEntityForeignKey to point at the Poptl this record copies; the
        /// constructor's second argument, poptlId, is stored here, distinct from the snapshot's own
        /// Id.
        /// </summary>
        [AnchorEntityForeignKey]
        public virtual Guid PoptlId { get; set; }

        /// <summary>
        /// Leaves every property at its default, for code such as an ORM or object mapper that
        /// fills properties after creating the instance.
        /// </summary>
        public PoptlSnapshot()
        {
        }

        /// <summary>
        /// The first Guid becomes Id through Entity's base constructor and the second becomes
        /// PoptlId; both are Guids, so swapping them compiles. The eleven nullable values default
        /// to null.
        /// </summary>
        public PoptlSnapshot(Guid id, Guid poptlId,
            AcType acType, EngineType engineType,
            SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag,
            ForwardCenterOfGravityPositionLimitFlag2 forwardCenterOfGravityPositionLimitFlag,
            ThresholdSpeedFlag thresholdSpeedFlag,
            ApproachClimbGrossGradientFlag approachClimbGrossGradientFlag,
            LandingClimbGrossGradientFlag landingClimbGrossGradientFlag,
            LandingClimbSpeedFlag landingClimbSpeedFlag,
            double? selectedMaxComputationalWeightInKilograms = null,
            double? thresholdSpeedIncrementInKt = null,
            double? approachClimbGrossGradientValue = null,
            ApproachClimbSpeedFlagOfOpts034? approachClimbSpeedFlagOfOpts034 = null,
            ApproachClimbSpeedFlagOfOpts013? approachClimbSpeedFlagOfOpts013 = null,
            double? approachClimbSpeedIncrementOrFixedSpeedInKt = null,
            double? landingClimbGrossGradientValue = null,
            double? landingClimbSpeedIncrementOrFixedSpeedInKt = null,
            double? airplaneCenterOfGravity = null,
            LandingDistanceCalculationMode? landingDistanceCalculationMode = null,
            double? brakeTemperatureIndicationPriorToLanding = null
        ) : base(id)
        {
            PoptlId = poptlId;
            AcType = acType;
            EngineType = engineType;
            SelectedMaxComputationalWeightFlag = selectedMaxComputationalWeightFlag;
            ForwardCenterOfGravityPositionLimitFlag = forwardCenterOfGravityPositionLimitFlag;
            ThresholdSpeedFlag = thresholdSpeedFlag;
            ApproachClimbGrossGradientFlag = approachClimbGrossGradientFlag;
            LandingClimbGrossGradientFlag = landingClimbGrossGradientFlag;
            LandingClimbSpeedFlag = landingClimbSpeedFlag;
            // Assignment order differs from parameter order, but each property is set once by
            // name, so the order here has no effect.
            LandingDistanceCalculationMode = landingDistanceCalculationMode;
            SelectedMaxComputationalWeightInKilograms = selectedMaxComputationalWeightInKilograms;
            ThresholdSpeedIncrementInKt = thresholdSpeedIncrementInKt;
            ApproachClimbGrossGradientValue = approachClimbGrossGradientValue;
            ApproachClimbSpeedFlagOfOpts034 = approachClimbSpeedFlagOfOpts034;
            ApproachClimbSpeedFlagOfOpts013 = approachClimbSpeedFlagOfOpts013;
            ApproachClimbSpeedIncrementOrFixedSpeedInKt = approachClimbSpeedIncrementOrFixedSpeedInKt;
            LandingClimbGrossGradientValue = landingClimbGrossGradientValue;
            LandingClimbSpeedIncrementOrFixedSpeedInKt = landingClimbSpeedIncrementOrFixedSpeedInKt;
            AirplaneCenterOfGravity = airplaneCenterOfGravity;
            BrakeTemperatureIndicationPriorToLanding = brakeTemperatureIndicationPriorToLanding;
        }
    }
}

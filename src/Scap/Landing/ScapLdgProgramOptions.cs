/*
 * Collects the landing program options sent as the POPTL array, with each property tagged by its
 * item number. Some numbers are claimed by different properties for different aircraft version
 * constants in ScapVersionConsts: item 19 by two speed-flag properties, and item 34 by a fixed
 * getter and a settable property. Items 36 and 39 are tagged only for listed versions. Options
 * come from the long constructor or from fluent With methods that return the same instance. Speed
 * and weight values are converted into the unit system captured at construction, while gradients,
 * the friction value and the centre of gravity are stored as given.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using IxbeRio.ScapBoeing.Version;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;
using Volo.Abp;

namespace IxbeRio.ScapBoeing.Scap.Landing
{
    public class ScapLdgProgramOptions : IHasScapItems, IHasArrayName
    {
        protected internal const string ConstArrayName = "POPTL";

        /// <summary>
        /// Read once by the parameterless constructor and never reassigned. The long constructor
        /// chains to that one, so Unit is set before its conversions run.
        /// </summary>
        internal readonly ScapUnit Unit;

        public string ArrayName => ConstArrayName;

        /// <summary>
        /// 计算选项
        /// </summary>
        [ScapItem(1, Description = "CALCULATION OPTION")]
        public LandingCalculationOption CalculationOption { get; protected set; }

        [ScapItem(2, Description = "SURFACE CONTAMINATION CONDITION")]
        public SurfaceContaminationCondition SurfaceContaminationCondition { get; protected set; }

        /// <summary>
        /// Not a constructor parameter, so this fluent call is how it gets set. It returns the same
        /// instance so calls chain onto the constructor.
        /// </summary>
        public ScapLdgProgramOptions WithSurfaceContaminationCondition(SurfaceContaminationCondition condition)
        {
            this.SurfaceContaminationCondition = condition;
            return this;
        }

        [ScapItem(4, Description = "ACTUAL µB")]
        [CanBeNull]
        public double? ActualUb { get; protected set; }

        /// <summary>
        /// Stored exactly as passed, with no unit conversion. Both constructors leave it null.
        /// </summary>
        public ScapLdgProgramOptions WithActualUbValue(double actualUb)
        {
            ActualUb = actualUb;
            return this;
        }

        [ScapItem(5, Description = "TRACE FLAG LEVEL")]
        public TraceFlagLevel TraceFlagLevel { get; protected set; }

        [ScapItem(6, Description = "LOGICAL UNIT NUMBER FOR TRACE OUTPUT")]
        [CanBeNull]
        public int? LogicalUnitNumberForTraceOutput { get; protected set; }

        [ScapItem(7, Description = "LOGICAL UNIT NUMBER FOR THE DATABASE")]
        [CanBeNull]
        public int? LogicalUnitNumberForTheDatabase { get; protected set; }

        [ScapItem(8, Description = "SELECTED MAX. COMPUTATIONAL WEIGHT FLAG")]
        public SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; protected set; }

        /// <summary>
        /// Converted in the constructor from selectedMaxComputationalWeightUnit, kilograms by
        /// default, into Unit.Weight. It stays null when no weight is passed.
        /// </summary>
        [ScapItem(9, Description = "SELECTED MAX. COMPUTATIONAL WEIGHT VALUE")]
        [CanBeNull]
        public double? SelectedMaxComputationalWeight { get; protected set; }

        /// <summary>
        /// Item 11 is reported only through this getter and always reads FlexTemperature; it cannot
        /// be set.
        /// </summary>
        [ScapItemGetter(11, Description = "DERATED GO-AROUND THRUST LEVEL")]
        public DeratedGoAroundThrustLevel DeratedGoAroundThrustLevel => DeratedGoAroundThrustLevel.FlexTemperature;

        [ScapItem(12, Description = "FORWARD CENTER OF GRAVITY POSITION LIMIT FLAG")]
        public ForwardCenterOfGravityPositionLimitFlag2 ForwardCenterOfGravityPositionLimitFlag { get; protected set; }

        [ScapItem(13, Description = "THRESHOLD SPEED FLAG")]
        public ThresholdSpeedFlag ThresholdSpeedFlag { get; protected set; }

        [CanBeNull]
        [ScapItem(14, Description = "THRESHOLD SPEED INCREMENT")]
        public double? ThresholdSpeedIncrement { get; protected set; }

        /// <summary>
        /// Item 15 likewise always reads Sufficient.
        /// </summary>
        [ScapItemGetter(15, Description = "VISIBILITY")]
        public Visibility Visibility => Visibility.Sufficient;

        [ScapItem(17, Description = "APPROACH CLIMB GROSS GRADIENT FLAG")]
        public ApproachClimbGrossGradientFlag ApproachClimbGrossGradientFlag { get; protected set; }

        [CanBeNull]
        [ScapItem(18, Description = "APPROACH CLIMB GROSS GRADIENT VALUE")]
        public double? ApproachClimbGrossGradientValue { get; protected set; }

        /// <summary>
        /// Item 19 is tagged on two properties: this one for the B737_8_Leap_1B28 constant, and the
        /// next one for three other version constants. The constructor sets both, each defaulting
        /// to Normal.
        /// </summary>
        [ScapItem(19, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28),
            Description = "APPROACH CLIMB SPEED FLAG")]
        public ApproachClimbSpeedFlagOfOpts034 ApproachClimbSpeedFlagOfOpts034 { get; protected set; }
        
        [ScapItem(19, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24),
            Description = "APPROACH CLIMB SPEED FLAG")]
        [ScapItem(19, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24A),
            Description = "APPROACH CLIMB SPEED FLAG")]
        [ScapItem(19, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26),
            Description = "APPROACH CLIMB SPEED FLAG")]
        public ApproachClimbSpeedFlagOfOpts013 ApproachClimbSpeedFlagOfOpts013 { get; protected set; }

        /// <summary>
        /// Converted in the constructor from approachClimbSpeedUnit into Unit.Speed. Null stays
        /// null, and the threshold increment and landing climb speed follow the same pattern with
        /// their own unit arguments.
        /// </summary>
        [ScapItem(20, Description = "APPROACH CLIMB SPEED INCREMENT OR FIXED SPEED")]
        [CanBeNull]
        public double? ApproachClimbSpeedIncrementOrFixedSpeed { get; protected set; }

        [ScapItem(21, Description = "LANDING CLIMB GROSS GRADIENT FLAG")]
        public LandingClimbGrossGradientFlag LandingClimbGrossGradientFlag { get; protected set; }

        [ScapItem(22, Description = "LANDING CLIMB GROSS GRADIENT VALUE")]
        [CanBeNull]
        public double? LandingClimbGrossGradientValue { get; protected set; }

        [ScapItem(23, Description = "LANDING CLIMB SPEED FLAG")]
        public LandingClimbSpeedFlag LandingClimbSpeedFlag { get; protected set; }

        [ScapItem(24, Description = "LANDING CLIMB SPEED INCREMENT OR FIXED SPEED")]
        [CanBeNull]
        public double? LandingClimbSpeedIncrementOrFixedSpeed { get; protected set; }

        [ScapItem(29, Description = "TIME HISTORY FLAG")]
        public TimeHistoryFlag TimeHistoryFlag { get; protected set; }

        [ScapItem(30, Description = "LOGICAL UNIT NUMBER FOR TIME HISTORY")]
        [CanBeNull]
        public int? LogicalUnitNumberForTimeHistory { get; protected set; }

        /// <summary>
        /// Set as given by the constructor or by WithForwardCenterOfGravityPositionLimitFlag, with
        /// no unit conversion.
        /// </summary>
        [ScapItem(31, Description = "AIRPLANE CENTER OF GRAVITY")]
        public double? AirplaneCenterOfGravity { get; protected set; }

        /// <summary>
        /// Sets items 12 and 31 together. The selected-limit flag requires a centre of gravity,
        /// while the not-in-use flag accepts a value or none. Whatever is passed, even null,
        /// replaces the earlier value. Example: the selected flag with 25.0 stores both; a later
        /// call with the not-in-use flag and no value puts item 31 back to null.
        /// </summary>
        public ScapLdgProgramOptions WithForwardCenterOfGravityPositionLimitFlag(
            ForwardCenterOfGravityPositionLimitFlag2 forwardCenterOfGravityPositionLimitFlag,
            double? airplaneCenterOfGravity = null)
        {
            ForwardCenterOfGravityPositionLimitFlag = forwardCenterOfGravityPositionLimitFlag;
            switch (ForwardCenterOfGravityPositionLimitFlag)
            {
                case ForwardCenterOfGravityPositionLimitFlag2.ForwardCenterOfGravityPositionLimitNotInUse:
                    break;
                case ForwardCenterOfGravityPositionLimitFlag2.SelectedForwardCenterOfGravityPostionLimit:
                    // ABP's Check.NotNull throws when the value is null, so the assignment below
                    // is not reached in that case.
                    Check.NotNull(airplaneCenterOfGravity, nameof(airplaneCenterOfGravity));
                    break;
                // Taken for any value other than the two handled members, such as an undefined
                // integer cast to the enum.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            AirplaneCenterOfGravity = airplaneCenterOfGravity;


            return this;
        }

        /// <summary>
        /// For the B737_8_Leap_1B28 constant, item 34 comes from this fixed getter and always reads
        /// ApproachLandFlaps30.
        /// </summary>
        [ScapItemGetter(34, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28),
            Description = "LANDING PROCEDURE")]
        public LandingProcedureOfOpts0 LandingProcedureOfOpts0 => LandingProcedureOfOpts0.ApproachLandFlaps30;

        /// <summary>
        /// For the B737_700W_Cfm56_7B24A constant, item 34 comes from this nullable property
        /// instead. It is null unless passed to the constructor or set by the method below.
        /// </summary>
        [ScapItem(34, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24A),
            Description = "LANDING PROCEDURE")]
        public LandingProcedureOfOpts_69_? LandingProcedure { get; protected set; }

        /// <summary>
        /// Fluent shortcut for the one procedure it names; any other value must come through the
        /// constructor argument.
        /// </summary>
        public ScapLdgProgramOptions WithApproachFlaps5AndLandingFlaps30LandingProcedure()
        {
            LandingProcedure = LandingProcedureOfOpts_69_.ApproachFlaps5AndLandingFlaps30;
            return this;
        }

       

        /// <summary>
        /// Tagged for three version constants only. The constructor defaults it to normal landing
        /// distance on pavement.
        /// </summary>
        [ScapItem(36, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28),
            Description = "LANDING DISTANCE CALCULATION MODE")]
        [ScapItem(36, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24),
            Description = "LANDING DISTANCE CALCULATION MODE")]
        [ScapItem(36, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26),
            Description = "LANDING DISTANCE CALCULATION MODE")]
        public LandingDistanceCalculationMode LandingDistanceCalculationMode { get; protected set; }

        /// <summary>
        /// Tagged for the B737_8_Leap_1B28 constant only. It is initialised to 0 and then
        /// overwritten by the long constructor, whose own default is also 0, so it reads 0 unless a
        /// caller passes another value.
        /// </summary>
        [ScapItem(39, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28),
            Description = "BRAKE TEMPERATURE INDICATION PRIOR TO LANDING")]
        public double BrakeTemperatureIndicationPriorToLanding { get; protected set; } = 0;

        /// <summary>
        /// Copies every argument onto its property. Only the max computational weight and the three
        /// speed values are converted, each with its own unit argument, defaulting to kilograms and
        /// knots. Flags and their values are stored as passed with no cross-check, so a centre of
        /// gravity is kept whatever the flag is. SurfaceContaminationCondition and ActualUb are not
        /// parameters and keep their defaults until the With methods set them.
        /// </summary>
        public ScapLdgProgramOptions(
            LandingCalculationOption calculationOption = LandingCalculationOption.Normal,
            TraceFlagLevel traceFlagLevel = TraceFlagLevel.NoTraceOutput,
            int? logicalUnitNumberForTraceOutput = null,
            int? logicalUnitNumberForTheDatabase = null,
            SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag
                = SelectedMaxComputationalWeightFlag.DefaultComputationalWeight,
            double? selectedMaxComputationalWeight = null,
            WeightUnit selectedMaxComputationalWeightUnit = WeightUnit.Kg,
            ForwardCenterOfGravityPositionLimitFlag2 forwardCenterOfGravityPositionLimitFlag =
                ForwardCenterOfGravityPositionLimitFlag2.ForwardCenterOfGravityPositionLimitNotInUse,
            ThresholdSpeedFlag thresholdSpeedFlag = ThresholdSpeedFlag.DefaultThresholdSpeed,
            double? thresholdSpeedIncrement = null,
            SpeedUnit thresholdSpeedIncrementUnit = SpeedUnit.Kts,
            ApproachClimbGrossGradientFlag approachClimbGrossGradientFlag = ApproachClimbGrossGradientFlag.SelectedApproachClimbGrossGradient,
            double? approachClimbGrossGradientValue = null,
            ApproachClimbSpeedFlagOfOpts034 approachClimbSpeedFlagOfOpts034
                = ApproachClimbSpeedFlagOfOpts034.Normal,
            ApproachClimbSpeedFlagOfOpts013 approachClimbSpeedFlagOfOpts013
                = ApproachClimbSpeedFlagOfOpts013.Normal,
            double? approachClimbSpeedIncrementOrFixedSpeed = null,
            SpeedUnit approachClimbSpeedUnit = SpeedUnit.Kts,
            LandingClimbGrossGradientFlag landingClimbGrossGradientFlag = LandingClimbGrossGradientFlag.SelectedLandingClimbGrossGradient,
            double? landingClimbGrossGradientValue = null,
            LandingClimbSpeedFlag landingClimbSpeedFlag = LandingClimbSpeedFlag.SelectedLandingClimbSpeed,
            double? landingClimbSpeedIncrementOrFixedSpeed = null,
            SpeedUnit landingClimbSpeedUnit = SpeedUnit.Kts,
            TimeHistoryFlag timeHistoryFlag = TimeHistoryFlag.NoTimeHistoryOutput,
            int? logicalUnitNumberForTimeHistory = null,
            double? airplaneCenterOfGravity = null,
            LandingProcedureOfOpts_69_? landingProcedureOfOpts69 = null,
            LandingDistanceCalculationMode landingDistanceCalculationMode =
                LandingDistanceCalculationMode.NormalLandingDistanceOnPavement,
            double brakeTemperatureIndicationPriorToLanding = 0) : this()
        {
            CalculationOption = calculationOption;
            TraceFlagLevel = traceFlagLevel;
            LogicalUnitNumberForTraceOutput = logicalUnitNumberForTraceOutput;
            LogicalUnitNumberForTheDatabase = logicalUnitNumberForTheDatabase;
            SelectedMaxComputationalWeightFlag = selectedMaxComputationalWeightFlag;
            // The null-conditional call skips conversion for a null argument, so an omitted weight
            // stays null.
            SelectedMaxComputationalWeight = selectedMaxComputationalWeight?.ConvertFromTo(
                selectedMaxComputationalWeightUnit,
                Unit.Weight);
            ForwardCenterOfGravityPositionLimitFlag = forwardCenterOfGravityPositionLimitFlag;
            ThresholdSpeedFlag = thresholdSpeedFlag;
            ThresholdSpeedIncrement = thresholdSpeedIncrement?.ConvertFromTo(
                thresholdSpeedIncrementUnit,
                Unit.Speed);
            ApproachClimbGrossGradientFlag = approachClimbGrossGradientFlag;
            // Gradient values have no unit argument and are stored exactly as passed.
            ApproachClimbGrossGradientValue = approachClimbGrossGradientValue;
            ApproachClimbSpeedFlagOfOpts034 = approachClimbSpeedFlagOfOpts034;
            ApproachClimbSpeedFlagOfOpts013 = approachClimbSpeedFlagOfOpts013;
            ApproachClimbSpeedIncrementOrFixedSpeed = approachClimbSpeedIncrementOrFixedSpeed?.ConvertFromTo(
                approachClimbSpeedUnit,
                Unit.Speed);
            LandingClimbGrossGradientFlag = landingClimbGrossGradientFlag;
            LandingClimbGrossGradientValue = landingClimbGrossGradientValue;
            LandingClimbSpeedFlag = landingClimbSpeedFlag;
            LandingClimbSpeedIncrementOrFixedSpeed = landingClimbSpeedIncrementOrFixedSpeed?.ConvertFromTo(
                landingClimbSpeedUnit,
                Unit.Speed);
            TimeHistoryFlag = timeHistoryFlag;
            LogicalUnitNumberForTimeHistory = logicalUnitNumberForTimeHistory;
            AirplaneCenterOfGravity = airplaneCenterOfGravity;
            LandingProcedure = landingProcedureOfOpts69;
            LandingDistanceCalculationMode = landingDistanceCalculationMode;
            BrakeTemperatureIndicationPriorToLanding = brakeTemperatureIndicationPriorToLanding;
        }

        /// <summary>
        /// Starts empty for each instance; nothing in this class adds to it.
        /// </summary>
        public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

        /// <summary>
        /// Used on its own, this leaves every settable option at its type default and
        /// BrakeTemperatureIndicationPriorToLanding at 0, while the fixed getters keep their
        /// constant values.
        /// </summary>
        public ScapLdgProgramOptions()
        {
            Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
        }
    }
}

/*
 * Holds the takeoff program options that are written out as the POPT array, one property per
 * numbered item. Each property's ScapItem attribute gives its item number and, for some, the
 * ScapVersionConsts entry it belongs to. Items 25 and 30 are declared more than once, with a
 * different property type per version. Values enter through the long constructor or the fluent
 * With* methods, which return the same instance so calls can be chained. Measured inputs are
 * converted from the caller's unit into the units of the ScapUnit captured at construction. The
 * version-dependent setters branch on the static ScapVersionInfo.Version.
 */
using System;
using System.Collections.Generic;
using IxbeRio.ScapBoeing.Version;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Units;
using IxbeRio.ScapCommon.Version;
using Volo.Abp;

namespace IxbeRio.ScapBoeing.Scap.Takeoff;

/// <summary>
/// Takeoff
/// </summary>
public class ScapToProgramOptions : IHasScapItems, IHasArrayName
{
    /// <summary>
    /// Captured once by the parameterless constructor and read by every conversion. An instance
    /// keeps converting to these units even if the ambient unit setting changes later in the same
    /// flow.
    /// </summary>
    internal readonly ScapUnit Unit;
    
    /// <summary>
    /// Declared protected internal const so derived types and the assembly can use the array name
    /// without an instance. ArrayName returns it to satisfy IHasArrayName.
    /// </summary>
    protected internal const string ConstArrayName = "POPT";
    public string ArrayName => ConstArrayName;
    /// <summary>
    /// CALCULATION OPTION FLAG
    /// </summary>
    [ScapItem(1, Description = "CALCULATION OPTION FLAG")]
    public TakeoffCalculationOption CalculationOption { get; protected set; }

    /// <summary>
    /// V1/VR RANGE CHOICE FLAG
    /// </summary>
    [ScapItem(2, Description = "V1/VR RANGE CHOICE FLAG")]
    public V1VrRangeChoice V1VrRangeChoice { get; protected set; }

    /// <summary>
    /// V1/VR RANGE MINIMUM VALUE
    /// </summary>
    [ScapItem(3, Description = "V1/VR RANGE MINIMUM VALUE")]
    public double? V1VrRangeMinValue { get; protected set; }

    /// <summary>
    /// V1/VR RANGE MAXIMUM VALUE
    /// </summary>
    [ScapItem(4, Description = "V1/VR RANGE MAXIMUM VALUE")]
    public double? V1VrRangeMaxValue { get; protected set; }

    /// <summary>
    /// V1/VR CHOICE FLAG
    /// </summary>
    [ScapItem(5, Description = "V1/VR CHOICE FLAG")]
    public V1VrChoice V1VrChoice { get; protected set; }

    /// <summary>
    /// V1/VR RATIO or FIXED V1 VALUE or RATIO for INTERMEDIATE V1
    /// </summary>
    [ScapItem(6, Description = "V1/VR RATIO or FIXED V1 VALUE or RATIO for INTERMEDIATE V1")]
    public double? FixedV1ValueOrV1VrRatio { get; protected set; }

    /// <summary>
    /// IMPROVED CLIMB CHOICE
    /// </summary>
    [ScapItem(7, Description = "IMPROVED CLIMB CHOICE")]
    public ImprovedClimbChoice ImprovedClimbChoice { get; protected set; }

    /// <summary>
    /// IMPROVED CLIMB VALUE
    /// </summary>
    [ScapItem(8, Description = "IMPROVED CLIMB VALUE")]
    public int ImprovedClimbValue { get; protected set; }

    /// <summary>
    /// TAKEOFF FLIGHT PATH
    /// </summary>
    [ScapItem(11, Description = "TAKEOFF FLIGHT PATH")]
    public TakeoffFlightPath TakeoffFlightPath { get; set; }
    
    /// <summary>
    /// ALIGNMENT ALLOWANCE FOR TORA AND TODA
    /// </summary>
    [ScapItem(12, Description = "ALIGNMENT ALLOWANCE FOR TORA AND TODA")]
    public double AlignmentAllowanceForToraToda { get; protected set; }

    /// <summary>
    /// ALIGNMENT ALLOWANCE FOR ASDA
    /// </summary>
    [ScapItem(13, Description = "ALIGNMENT ALLOWANCE FOR ASDA")]
    public double AlignmentAllowanceForAsda { get; protected set; }

    /// <summary>
    /// SURFACE CONTAMINATION CONDITION
    /// </summary>
    [ScapItem(14, Description = "SURFACE CONTAMINATION CONDITION")]
    public SurfaceContaminationCondition SurfaceContaminationCondition { get; protected set; }

    /// <summary>
    /// Stores the condition as given, with no check against ContaminantDepth or other items, and
    /// returns this for chaining. For example: new
    /// ScapToProgramOptions().WithSurfaceContaminationCondition(c).WithContaminantDepth(0.01).
    /// </summary>
    public ScapToProgramOptions WithSurfaceContaminationCondition(SurfaceContaminationCondition condition)
    {
        this.SurfaceContaminationCondition = condition;
        return this;
    }

    /// <summary>
    /// CONTAMINANT DEPTH
    /// </summary>
    [ScapItem(15, Description = "CONTAMINANT DEPTH")]
    public double? ContaminantDepth { get; protected set; }

    /// <summary>
    /// Takes the depth in the caller's unit (meters unless given) and stores it in
    /// Unit.ContaminationDepth. The constructor has no depth parameter, so this method is the only
    /// way the class sets it.
    /// </summary>
    public ScapToProgramOptions WithContaminantDepth(double contaminantDepth,
        IxbeRio.ScapCommon.Scap.ContaminationDepthUnit unit = IxbeRio.ScapCommon.Scap.ContaminationDepthUnit.M)
    {
        // The conversion target comes from the captured Unit and not from the ambient accessor, so
        // the result matches the units fixed at construction.
        this.ContaminantDepth = contaminantDepth.ConvertFromTo(unit, this.Unit.ContaminationDepth);
        return this;
    }

    /// <summary>
    /// ACTUAL µB
    /// </summary>
    [ScapItem(16, Description = "ACTUAL µB")]
    public double? ActualUb { get; protected set; }

    /// <summary>
    /// Unlike the other With* methods, the value is stored unconverted because it takes no unit
    /// argument.
    /// </summary>
    public ScapToProgramOptions WithActualUbValue(double actualUb)
    {
        this.ActualUb = actualUb;
        return this;
    }

    /// <summary>
    /// LOWEST LIMIT GROSS LEVEL-OFF HEIGHT
    /// </summary>
    [ScapItem(19, Description = "LOWEST LIMIT GROSS LEVEL-OFF HEIGHT")]
    public double? LowestLimitGrossLevelOffHeight { get; protected set; } = 400;

    /// <summary>
    /// FIXED GROSS LEVEL-OFF HEIGHT FLAG
    /// </summary>
    [ScapItem(18, Description = "FIXED GROSS LEVEL-OFF HEIGHT FLAG")]
    public FixedGrossLevelOffHeightFlag FixedGrossLevelOffHeightFlag { get; protected set; }


    /// <summary>
    /// The caller's value is read as feet unless another AltitudeUnit is given, then stored in
    /// Unit.Altitude. This overwrites both the 400 initializer and the value set by the
    /// constructor.
    /// </summary>
    public ScapToProgramOptions WithLowestLimitGrossLevelOffHeight(double lowestLimitGrossLevelOffHeight,
        AltitudeUnit unit = AltitudeUnit.Ft)
    {
        this.LowestLimitGrossLevelOffHeight = lowestLimitGrossLevelOffHeight.ConvertFromTo(unit, this.Unit.Altitude);
        return this;
    }

    /// <summary>
    /// TRACE FLAG LEVEL
    /// </summary>
    [ScapItem(20, Description = "TRACE FLAG LEVEL")]
    public TraceFlagLevel TraceFlagLevel { get; protected set; }

    /// <summary>
    /// LOGICAL UNIT NUMBER FOR TRACE OUTPUT
    /// </summary>
    [ScapItem(21, Description = "LOGICAL UNIT NUMBER FOR TRACE OUTPUT")]
    public int? LogicalUnitNumberForTraceOutput { get; protected set; }

    /// <summary>
    /// LOGICAL UNIT NUMBER FOR THE DATABASE
    /// </summary>
    [ScapItem(22, Description = "LOGICAL UNIT NUMBER FOR THE DATABASE")]
    public int? LogicalUnitNumberForTheDatabase { get; protected set; }

    /// <summary>
    /// SELECTED MAX. COMPUTATIONAL WEIGHT FLAG
    /// </summary>
    [ScapItem(23, Description = "SELECTED MAX. COMPUTATIONAL WEIGHT FLAG")]
    public SelectedMaxComputationalWeightFlag SelectedMaxComputationalWeightFlag { get; protected set; }

    /// <summary>
    /// SELECTED MAX. COMPUTATIONAL WEIGHT VALUE
    /// </summary>
    [ScapItem(24, Description = "SELECTED MAX. COMPUTATIONAL WEIGHT VALUE")]
    public double? SelectedMaxComputationalWeight { get; protected set; }

    /// <summary>
    /// DERATED TAKEOFF THRUST LEVEL
    /// </summary>
    [ScapItem(25, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24), Description = "DERATED TAKEOFF THRUST LEVEL")]
    public DeratedTakeoffThrustLevelOfB24 DeratedTakeoffThrustLevelOfB24 { get; protected set; }

    /// <summary>
    /// DERATED TAKEOFF THRUST LEVEL
    /// </summary>
    [ScapItem(25, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24A), Description = "DERATED TAKEOFF THRUST LEVEL")]
    public DeratedTakeoffThrustLevelOfB24A DeratedTakeoffThrustLevelOfB24A { get; protected set; }

    /// <summary>
    /// DERATED TAKEOFF THRUST LEVEL
    /// </summary>
    [ScapItem(25, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26), Description = "DERATED TAKEOFF THRUST LEVEL")]
    public DeratedTakeoffThrustLevelOfB26 DeratedTakeoffThrustLevelOfB26 { get; protected set; }

    /// <summary>
    /// DERATED TAKEOFF THRUST LEVEL
    /// </summary>
    [ScapItem(25, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "DERATED TAKEOFF THRUST LEVEL")]
    public int DeratedTakeoffThrustLevelOfB28 { get; protected set; }


    /// <summary>
    /// Writes only the property whose ScapVersionConsts entry equals the current
    /// ScapVersionInfo.Version. The other three derated-level properties keep their earlier values.
    /// The three older versions convert the int to their own enum with To&lt;T&gt;(), while
    /// B737_8_Leap_1B28 stores the raw int. If the version matches none of the four constants,
    /// nothing is stored and the instance is returned unchanged.
    /// </summary>
    public ScapToProgramOptions WithDeratedTakeoffThrustLevel(int deratedTakeoffThrustLevel)
    {
        if (ScapVersionInfo.Version == ScapVersionConsts.B737_700W_Cfm56_7B24)
            this.DeratedTakeoffThrustLevelOfB24 = deratedTakeoffThrustLevel.To<DeratedTakeoffThrustLevelOfB24>();
        else if (ScapVersionInfo.Version == ScapVersionConsts.B737_700W_Cfm56_7B24A)
            this.DeratedTakeoffThrustLevelOfB24A = deratedTakeoffThrustLevel.To<DeratedTakeoffThrustLevelOfB24A>();
        else if (ScapVersionInfo.Version == ScapVersionConsts.B737_800W_Cfm56_7B26)
            this.DeratedTakeoffThrustLevelOfB26 = deratedTakeoffThrustLevel.To<DeratedTakeoffThrustLevelOfB26>();
        else if (ScapVersionInfo.Version == ScapVersionConsts.B737_8_Leap_1B28)
            DeratedTakeoffThrustLevelOfB28 = deratedTakeoffThrustLevel;
        // The instance is returned on every path, including the no-match path, so a chain never
        // breaks here.
        return this;
    }

    /// <summary>
    /// TAKEOFF THRUST TIME LIMIT
    /// </summary>
    [ScapItem(26, Description = "TAKEOFF THRUST TIME LIMIT")]
    public TakeoffThrustTimeLimit TakeoffThrustTimeLimit { get; protected set; }
    
    /// <summary>
    /// IMPROVED CLIMB RANGE CHOICE
    /// </summary>
    [ScapItem(27, Description = "IMPROVED CLIMB RANGE CHOICE")]
    public ImprovedClimbRangeChoice ImprovedClimbRangeChoice { get; protected set; }

    /// <summary>
    /// IMPROVED CLIMB RANGE MINIMUM VALUE
    /// </summary>
    [ScapItem(28, Description = "IMPROVED CLIMB RANGE MINIMUM VALUE")]
    public int? ImprovedClimbRangeMinValue { get; protected set; }

    /// <summary>
    /// IMPROVED CLIMB RANGE MAXIMUM VALUE
    /// </summary>
    [ScapItem(29, Description = "IMPROVED CLIMB RANGE MAXIMUM VALUE")]
    public int? ImprovedClimbRangeMaxValue { get; protected set; }
    
    /// <summary>
    /// FORWARD CENTER OF GRAVITY POSITION LIMIT FLAG
    /// </summary>
    [ScapItem(30, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "FORWARD CENTER OF GRAVITY POSITION LIMIT FLAG")]
    public ForwardCenterOfGravityPositionLimitFlag4 ForwardCenterOfGravityPositionLimitFlag4
    {
        // Its attribute ties it to B737_8_Leap_1B28 only. The constructor does not set it, so it
        // stays at its enum default until WithForwardCenterOfGravityPositionLimitFlag runs under
        // that version.
        get;
        protected set;
    }

    /// <summary>
    /// FORWARD CENTER OF GRAVITY POSITION LIMIT FLAG
    /// </summary>
    [ScapItem(30, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24),
        Description = "FORWARD CENTER OF GRAVITY POSITION LIMIT FLAG")]
    [ScapItem(30, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24A),
        Description = "FORWARD CENTER OF GRAVITY POSITION LIMIT FLAG")]
    [ScapItem(30, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26),
        Description = "FORWARD CENTER OF GRAVITY POSITION LIMIT FLAG")]
    public ForwardCenterOfGravityPositionLimitFlag2 ForwardCenterOfGravityPositionLimitFlag2
    {
        // Its attributes tie it to the 7B24, 7B24A and 7B26 versions.
        // WithForwardCenterOfGravityPositionLimitFlag accepts only its Ttb value, so after a
        // successful call under those versions it holds Ttb.
        get;
        protected set;
    }

    /// <summary>
    /// AIRPLANE CENTER OF GRAVITY
    /// </summary>
    [ScapItem(32, Description = "AIRPLANE CENTER OF GRAVITY")]
    public double? AirplaneCenterOfGravity { get; protected set; }

    /// <summary>
    /// Sets the forward CG limit flag and the airplane CG as a pair, with rules that depend on the
    /// version. Under B737_8_Leap_1B28, Manual and Ttb require a non-null center of gravity, and
    /// any other flag accepts null. Under the three older versions, only Ttb is allowed and it
    /// always needs a value. Under any other version, neither property changes.
    /// </summary>
    public ScapToProgramOptions WithForwardCenterOfGravityPositionLimitFlag(int forwardCenterOfGravityPositionLimitFlag,
        double? airplaneCenterOfGravity = default(double?))
    {
        if (ScapVersionInfo.Version == ScapVersionConsts.B737_8_Leap_1B28)
        {
            // The int goes through To<ForwardCenterOfGravityPositionLimitFlag4>() before the
            // switch, so the switch checks the converted enum value.
            this.ForwardCenterOfGravityPositionLimitFlag4 =
                forwardCenterOfGravityPositionLimitFlag.To<ForwardCenterOfGravityPositionLimitFlag4>();

            // There is no default branch, so flag values other than Manual and Ttb skip the null
            // check and fall straight through to the assignment.
            switch (this.ForwardCenterOfGravityPositionLimitFlag4)
            {
                case ForwardCenterOfGravityPositionLimitFlag4.Manual:
                case ForwardCenterOfGravityPositionLimitFlag4.Ttb:
                    // Check.NotNull from Volo.Abp throws ArgumentNullException for a null value.
                    // It runs after the flag is assigned, so a failure leaves the new flag stored
                    // beside the old center of gravity.
                    Check.NotNull(airplaneCenterOfGravity, nameof(airplaneCenterOfGravity));
                    break;
            }

            // Assigned even when null. With a flag that needs no CG, this clears any earlier
            // AirplaneCenterOfGravity.
            this.AirplaneCenterOfGravity = airplaneCenterOfGravity;
        }

        else if (ScapVersionInfo.Version == ScapVersionConsts.B737_700W_Cfm56_7B24 ||
                 ScapVersionInfo.Version == ScapVersionConsts.B737_700W_Cfm56_7B24A ||
                 ScapVersionInfo.Version == ScapVersionConsts.B737_800W_Cfm56_7B26
                )
        {
            // The flag is stored before it is validated below, so the new value stays on the
            // instance even when the else branch throws.
            this.ForwardCenterOfGravityPositionLimitFlag2 =
                forwardCenterOfGravityPositionLimitFlag.To<ForwardCenterOfGravityPositionLimitFlag2>();
            // Ttb is the only accepted value here. For example, passing the int for Ttb with a CG
            // of 20.5 stores both, while passing Ttb with null makes Check.NotNull throw.
            if (this.ForwardCenterOfGravityPositionLimitFlag2 == ForwardCenterOfGravityPositionLimitFlag2.Ttb)
            {
                Check.NotNull(airplaneCenterOfGravity, nameof(airplaneCenterOfGravity));
            }
            else
            {
                // Any flag other than Ttb ends the call with ArgumentOutOfRangeException, and
                // AirplaneCenterOfGravity is left unchanged.
                throw new ArgumentOutOfRangeException(nameof(forwardCenterOfGravityPositionLimitFlag));
            }

            // Reached only for Ttb with a non-null value, so under these versions the stored CG is
            // never set to null by this method.
            this.AirplaneCenterOfGravity = airplaneCenterOfGravity;
        }

        return this;
    }

    /// <summary>
    /// LOGICAL UNIT NUMBER FOR TIME HISTORY
    /// </summary>
    [ScapItem(37, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26), Description = "LOGICAL UNIT NUMBER FOR TIME HISTORY")]
    public int? LogicalUnitNumberForTimeHistory { get; protected set; }

    /// <summary>
    /// OUTPUT DISTANCE ADJUSTMENT FLAG
    /// </summary>
    [ScapItem(38, Description = "OUTPUT DISTANCE ADJUSTMENT FLAG")]
    public OutputDistanceAdjustmentFlag OutputDistanceAdjustmentFlag { get; protected set; }
    
    /// <summary>
    /// DRY CHECK
    /// </summary>
    [ScapItem(49, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "DRY CHECK")]
    [ScapItem(49, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24), Description = "DRY CHECK")]
    [ScapItem(49, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26), Description = "DRY CHECK")]
    public DryCheckDeactivation DryCheckDeactivation { get; protected set; }

    /// <summary>
    /// LOWEST LIMIT OR FIXED GROSS LEVEL-OFF HEIGHT TYPE
    /// </summary>
    [ScapItem(50, Description = "LOWEST LIMIT OR FIXED GROSS LEVEL-OFF HEIGHT TYPE")]
    public LowestLimitOrFixedGrossLevelOffHeightType LowestLimitOrFixedGrossLevelOffHeightType { get; protected set; }

    /// <summary>
    /// DIVIDED CLIMB/RUNWAY LIMITED WEIGHT FLAG
    /// </summary>
    [ScapItem(51, Description = "DIVIDED CLIMB/RUNWAY LIMITED WEIGHT FLAG")]
    public DividedClimbRunwayLimitedWeightFlag DividedClimbRunwayLimitedWeightFlag { get; protected set; }

    /// <summary>
    /// USE MANUFACTURER'S RECOMMENDED ALIGNMENT DISTANCES FLAG
    /// </summary>
    [ScapItem(53, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28),
        Description = "USE MANUFACTURER'S RECOMMENDED ALIGNMENT DISTANCES FLAG")]
    [ScapItem(53, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24),
        Description = "USE MANUFACTURER'S RECOMMENDED ALIGNMENT DISTANCES FLAG")]
    [ScapItem(53, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26),
        Description = "USE MANUFACTURER'S RECOMMENDED ALIGNMENT DISTANCES FLAG")]
    public UseMfrRecommendedAlignmentDistancesFlag UseMfrRecommendedAlignmentDistancesFlag { get; protected set; }


    /// <summary>
    /// ASSUMED TEMPERATURE MAXIMUM THRUST/POWER REDUCTION
    /// </summary>
    [ScapItem(54, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28),
        Description = "ASSUMED TEMPERATURE MAXIMUM THRUST/POWER REDUCTION")]
    public AssumedTemperatureMaxThrustPowerReduction AssumedTemperatureMaxThrustPowerReduction { get; protected set; }

    /// <summary>
    /// VISIBILITY
    /// </summary>
    [ScapItemGetter(55, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "VISIBILITY")]
    public Visibility Visibility
    {
        // Always reports Sufficient and has no setter, so the value cannot be changed. It is
        // marked with ScapItemGetter instead of ScapItem, and its attribute ties it to
        // B737_8_Leap_1B28.
        get => Visibility.Sufficient;
    }

    /// <summary>
    /// ACCOUNT FOR CONTAMINANT DRAG DURING RTO OPERATION
    /// </summary>
    [ScapItem(56, Description = "ACCOUNT FOR CONTAMINANT DRAG DURING RTO OPERATION")]
    public AccountForContaminantDragDuringRtoOperation AccountForContaminantDragDuringRtoOperation { get; protected set; }

    /// <summary>
    /// MAXIMUM USABLE ASSUMED TEMPERATURE CALCULATION
    /// </summary>
    [ScapItem(57, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28),
        Description = "MAXIMUM USABLE ASSUMED TEMPERATURE CALCULATION")]
    [ScapItem(57, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24),
        Description = "MAXIMUM USABLE ASSUMED TEMPERATURE CALCULATION")]
    [ScapItem(57, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26),
        Description = "MAXIMUM USABLE ASSUMED TEMPERATURE CALCULATION")]
    public MaxUsableAssumedTemperatureCalculation MaxUsableAssumedTemperatureCalculation { get; protected set; }

    /// <summary>
    /// ASSUMED TEMPERATURE CALCULATION PROCEDURE
    /// </summary>
    [ScapItem(58, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28),
        Description = "ASSUMED TEMPERATURE CALCULATION PROCEDURE")]
    [ScapItem(58, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24),
        Description = "ASSUMED TEMPERATURE CALCULATION PROCEDURE")]
    [ScapItem(58, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26),
        Description = "ASSUMED TEMPERATURE CALCULATION PROCEDURE")]
    public AssumedTemperatureCalculationProcedure AssumedTemperatureCalculationProcedure { get; protected set; }
    
    /// <summary>
    /// Sets only Unit, so every other property keeps its default or initializer.
    /// LowestLimitGrossLevelOffHeight stays at a raw 400 with no conversion to Unit.Altitude.
    /// AssumedTemperatureCalculationProcedure stays at its enum default instead of being derived
    /// from the temperature unit.
    /// </summary>
    public ScapToProgramOptions()
    {
        // Reads the ambient per-async-flow unit setting. It must be set before construction
        // because every later conversion on this instance uses the captured value.
        this.Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
    }

    /// <summary>
    /// Chains to this() first so Unit is set before any conversion in the body. Some items are not
    /// parameters here: surface contamination, contaminant depth, actual µB, both forward CG flags
    /// and the airplane CG. Those come only from the With* methods.
    /// AssumedTemperatureCalculationProcedure is derived from Unit.Temperature rather than passed
    /// in.
    /// </summary>
    public ScapToProgramOptions(
        TakeoffCalculationOption calculationOption = default,
        V1VrRangeChoice v1VrRangeChoice = default,
        double? v1VrRangeMinValue = default,
        double? v1VrRangeMaxValue = default,
        V1VrChoice v1VrChoice = default,
        double? fixedV1ValueOrV1VrRatio = null, IxbeRio.ScapCommon.Scap.SpeedUnit v1Unit = IxbeRio.ScapCommon.Scap.SpeedUnit.Kts,

        ImprovedClimbChoice improvedClimbChoice = ImprovedClimbChoice.Optimum,
        int improvedClimbValue = 0,
        TakeoffFlightPath takeoffFlightPath = default,
        double alignmentAllowanceForToraToda = 0,
        double alignmentAllowanceForAsda = 0,
        DistanceUnit alignmentAllowanceUnit = DistanceUnit.M,
        FixedGrossLevelOffHeightFlag fixedGrossLevelOffHeightFlag = default,
        double lowestLimitGrossLevelOffHeight = 400,
        AltitudeUnit lowestLimitGrossLevelOffHeightUnit = AltitudeUnit.Ft,

        TraceFlagLevel traceFlagLevel = default,
        int? logicalUnitNumberForTraceOutput = default,
        int? logicalUnitNumberForTheDatabase = default,
        SelectedMaxComputationalWeightFlag selectedMaxComputationalWeightFlag = default,
        double? selectedMaxComputationalWeight = default,
        WeightUnit selectedMaxComputationalWeightUnit = WeightUnit.Kg,
        DeratedTakeoffThrustLevelOfB24 deratedTakeoffThrustLevelOfB24 = default,
        DeratedTakeoffThrustLevelOfB24A deratedTakeoffThrustLevelOfB24A = default,
        DeratedTakeoffThrustLevelOfB26 deratedTakeoffThrustLevelOfB26 = default,
        int deratedTakeoffThrustLevelOfB28 = default,
        TakeoffThrustTimeLimit takeoffThrustTimeLimit = TakeoffThrustTimeLimit.FiveMinutes,
        ImprovedClimbRangeChoice improvedClimbRangeChoice = default,
        int? improvedClimbRangeMinValue = default,
        int? improvedClimbRangeMaxValue = default,

        int? logicalUnitNumberForTimeHistory = default,
        OutputDistanceAdjustmentFlag outputDistanceAdjustmentFlag = default,

        DryCheckDeactivation dryCheckDeactivation = default,
        LowestLimitOrFixedGrossLevelOffHeightType lowestLimitOrFixedGrossLevelOffHeightType =
            LowestLimitOrFixedGrossLevelOffHeightType.FixedHeight,
        DividedClimbRunwayLimitedWeightFlag dividedClimbRunwayLimitedWeightFlag = default,
        UseMfrRecommendedAlignmentDistancesFlag useMfrRecommendedAlignmentDistancesFlag = default,
        AssumedTemperatureMaxThrustPowerReduction assumedTemperatureMaxThrustPowerReduction =
            AssumedTemperatureMaxThrustPowerReduction.GreaterThanOrEqualTo25,
         AccountForContaminantDragDuringRtoOperation accountForContaminantDragDuringRtoOperation = default,
         MaxUsableAssumedTemperatureCalculation maxUsableAssumedTemperatureCalculation = default
    )
        : this()
    {
        // These flags and range bounds are copied as given. There is no check that
        // V1VrRangeMinValue is at most V1VrRangeMaxValue, or that the values fit the chosen flags.
        this.CalculationOption = calculationOption;
        this.V1VrRangeChoice = v1VrRangeChoice;
        this.V1VrRangeMinValue = v1VrRangeMinValue;
        this.V1VrRangeMaxValue = v1VrRangeMaxValue;
        this.V1VrChoice = v1VrChoice;
        // Only FixedV1 is treated as a speed and converted from v1Unit (knots unless given) into
        // Unit.Speed. The two ratio choices and any other value pass through unchanged because a
        // ratio has no unit. A null input stays null through the ?. operator.
        this.FixedV1ValueOrV1VrRatio = this.V1VrChoice switch
        {
            V1VrChoice.FixedV1 => fixedV1ValueOrV1VrRatio?.ConvertFromTo(v1Unit, this.Unit.Speed),
            V1VrChoice.Ratio => fixedV1ValueOrV1VrRatio,
            V1VrChoice.RatioOfIntermediateV1 => fixedV1ValueOrV1VrRatio,
            _ => fixedV1ValueOrV1VrRatio
        };
        // The parameter default is Optimum rather than the enum's zero value, so omitting it still
        // selects Optimum.
        this.ImprovedClimbChoice = improvedClimbChoice;
        this.ImprovedClimbValue = improvedClimbValue;
        this.TakeoffFlightPath = takeoffFlightPath;
        this.FixedGrossLevelOffHeightFlag = fixedGrossLevelOffHeightFlag;
        this.TraceFlagLevel = traceFlagLevel;
        this.LogicalUnitNumberForTraceOutput = logicalUnitNumberForTraceOutput;
        this.LogicalUnitNumberForTheDatabase = logicalUnitNumberForTheDatabase;
        // Both allowances share alignmentAllowanceUnit (meters unless given) and are converted
        // into Unit.Distance. Mixing units between them would need two separate calls.
        this.AlignmentAllowanceForToraToda =
            alignmentAllowanceForToraToda.ConvertFromTo(alignmentAllowanceUnit, Unit.Distance);
        this.AlignmentAllowanceForAsda =
            alignmentAllowanceForAsda.ConvertFromTo(alignmentAllowanceUnit, Unit.Distance);
        // The default of 400 is read as feet and converted into Unit.Altitude, which replaces the
        // unconverted 400 left by the initializer.
        this.LowestLimitGrossLevelOffHeight =
            lowestLimitGrossLevelOffHeight.ConvertFromTo(lowestLimitGrossLevelOffHeightUnit, this.Unit.Altitude);
        this.SelectedMaxComputationalWeightFlag = selectedMaxComputationalWeightFlag;
        // All four derated thrust levels are stored whatever the current version, unlike
        // WithDeratedTakeoffThrustLevel, which writes only the matching one.
        this.DeratedTakeoffThrustLevelOfB24 = deratedTakeoffThrustLevelOfB24;
        this.DeratedTakeoffThrustLevelOfB24A = deratedTakeoffThrustLevelOfB24A;
        this.DeratedTakeoffThrustLevelOfB26 = deratedTakeoffThrustLevelOfB26;
        this.DeratedTakeoffThrustLevelOfB28 = deratedTakeoffThrustLevelOfB28;
        // The null-conditional operator keeps null when no weight is given. Otherwise the weight
        // is read as kilograms unless another unit is given and converted into Unit.Weight.
        this.SelectedMaxComputationalWeight =
            selectedMaxComputationalWeight?.ConvertFromTo(selectedMaxComputationalWeightUnit, Unit.Weight);
        // The parameter default is FiveMinutes, not the enum's zero value.
        this.TakeoffThrustTimeLimit = takeoffThrustTimeLimit;
        this.ImprovedClimbRangeChoice = improvedClimbRangeChoice;
        this.ImprovedClimbRangeMinValue = improvedClimbRangeMinValue;
        this.ImprovedClimbRangeMaxValue = improvedClimbRangeMaxValue;
        this.LogicalUnitNumberForTimeHistory = logicalUnitNumberForTimeHistory;
        this.OutputDistanceAdjustmentFlag = outputDistanceAdjustmentFlag;
        this.DryCheckDeactivation = dryCheckDeactivation;
        // The parameter default is FixedHeight, so omitting it still selects a fixed level-off
        // height type.
        this.LowestLimitOrFixedGrossLevelOffHeightType = lowestLimitOrFixedGrossLevelOffHeightType;
        this.DividedClimbRunwayLimitedWeightFlag = dividedClimbRunwayLimitedWeightFlag;
        this.UseMfrRecommendedAlignmentDistancesFlag = useMfrRecommendedAlignmentDistancesFlag;
        // The parameter default is GreaterThanOrEqualTo25 rather than the enum's zero value.
        this.AssumedTemperatureMaxThrustPowerReduction = assumedTemperatureMaxThrustPowerReduction;
        this.AccountForContaminantDragDuringRtoOperation = accountForContaminantDragDuringRtoOperation;
        this.MaxUsableAssumedTemperatureCalculation = maxUsableAssumedTemperatureCalculation;
        // The procedure follows the captured temperature unit. C and Owat give FixedTemperature,
        // and K and F give Deg15StdTempsForLongestRunway. For example, with Unit.Temperature set
        // to F the result is Deg15StdTempsForLongestRunway. Any other unit throws
        // ArgumentOutOfRangeException and construction fails, even though all the earlier
        // assignments have already run.
        this.AssumedTemperatureCalculationProcedure = this.Unit.Temperature switch
        {
            TemperatureUnit.C => AssumedTemperatureCalculationProcedure.FixedTemperature,
            TemperatureUnit.Owat => AssumedTemperatureCalculationProcedure.FixedTemperature,
            TemperatureUnit.K => AssumedTemperatureCalculationProcedure.Deg15StdTempsForLongestRunway,
            TemperatureUnit.F => AssumedTemperatureCalculationProcedure.Deg15StdTempsForLongestRunway,
            _ => throw new ArgumentOutOfRangeException()
        };
    }
    /// <summary>
    /// Starts as an empty list, and the get-only property means the same list instance is kept for
    /// the object's lifetime. Entries are added through the ICollection interface that
    /// IHasScapItems exposes.
    /// </summary>
    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();
}

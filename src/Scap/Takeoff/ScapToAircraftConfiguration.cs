/*
 * Holds one takeoff aircraft configuration as properties tagged with an item number and
 * description under the array name "CONF", for the takeoff program input. Settable items come from
 * the full constructor, while items marked with ScapItemGetter return fixed values. Some items are
 * tied to specific ScapVersionConsts entries: item 5 maps to AntiIcing3 for one version and to
 * AntiIcing4 for three others, and item 16 is settable for one version but fixed for three others.
 * Weights and speeds are stored in the unit captured when the instance is built, and
 * WithZeroFuelWeight changes this same instance in place.
 */
namespace IxbeRio.ScapBoeing.Scap.Takeoff;

/// <summary>
///     The class is stand for TAKEOFF AIRCRAFT CONFIGURATION.
/// </summary>
public class ScapToAircraftConfiguration : IHasTryAvailableOptionsEnumDividable, IHasScapItems
{
    /// <summary>
    /// Captured once, when the instance is built, and never changed afterwards. Every later
    /// conversion targets this unit, including those in the constructor and in WithZeroFuelWeight.
    /// A value set later is therefore stored in the construction-time unit, even if the accessor's
    /// Unit has changed since.
    /// </summary>
    internal readonly ScapUnit Unit;

    /// <summary>
    ///     Initial a new instance of class <see cref="ScapToAircraftConfiguration"/>.
    /// </summary>
    public ScapToAircraftConfiguration()
    {
        // The full constructor chains here through this(), so Unit is set before the weight and
        // speed conversions below read Unit.Weight and Unit.Speed.
        Unit = AsyncLocalScapUnitAccessor.Instance.Unit;
    }

    /// <summary>
    ///     Initial a new instance of class <see cref="ScapToAircraftConfiguration"/>.
    /// </summary>
    public ScapToAircraftConfiguration(
        SlatFlapChoice slatFlapChoice,
        TakeoffFlapPosition? flapPosition,
        AirConditioning3 airConditioning = AirConditioning3.Off,
        AntiIcing3 antiIcing3 = AntiIcing3.Off,
        AntiIcing4 antiIcing4 = AntiIcing4.Off,
        AntiSkid antiSkid = AntiSkid.OnWarning,
        ThrustReverseCredit thrustReverseCredit = ThrustReverseCredit.Considered,
        LandingGearPositionAfterFirstSegment landingGearPositionAfterFirstSegment = LandingGearPositionAfterFirstSegment.Down,
        PowerManagementSystem powerManagementSystem = PowerManagementSystem.DropbackNotRequired,
        TireSpeed tireSpeed = TireSpeed.Speed225,
        TakeoffFlapPosition minFlapPosition = TakeoffFlapPosition.Flap1,
        TakeoffFlapPosition maxFlapPosition = TakeoffFlapPosition.Flap25,
        ApproachClimbFlapPosition approachFlapPosition = ApproachClimbFlapPosition.Flaps15,
        AirConditioning2 approachAirConditioning = AirConditioning2.Off,
        AntiIcing3 approachAntiIcing = AntiIcing3.Off,
        TailskidConfiguration tailskidConfiguration = TailskidConfiguration.Standard,
        LandingFlapPosition4 landingFlapPosition = LandingFlapPosition4.Flap30,
        double zeroFuelWeight = 65952,
        WeightUnit weightUnit = WeightUnit.Kilograms,
        ApproachClimbSpeedFlag2 approachClimbSpeedFlag = ApproachClimbSpeedFlag2.Off,
        double? approachClimbSpeedIncrement = null,
        SpeedUnit approachClimbSpeedIncrementUnit = SpeedUnit.Knots,
        FlightManagementComputerConfiguration fmcConfiguration = FlightManagementComputerConfiguration.Absent,
        FlapCutoutRestorationDoors flapCutoutRestorationDoors = FlapCutoutRestorationDoors.Operative) : this()
    {
        // Choice values are stored exactly as passed, and FlapPosition may be null. Only
        // ZeroFuelWeight and ApproachClimbSpeedIncrement are converted, because they are numbers
        // with a unit.
        SlatFlapChoice = slatFlapChoice;
        FlapPosition = flapPosition;
        AirConditioning = airConditioning;
        AntiIcing3 = antiIcing3;
        AntiIcing4 = antiIcing4;
        AntiSkid = antiSkid;
        ThrustReverseCredit = thrustReverseCredit;
        LandingGearPositionAfterFirstSegment = landingGearPositionAfterFirstSegment;
        PowerManagementSystem = powerManagementSystem;
        TireSpeed = tireSpeed;
        MinFlapPosition = minFlapPosition;
        MaxFlapPosition = maxFlapPosition;
        ApproachFlapPosition = approachFlapPosition;
        ApproachAirConditioning = approachAirConditioning;
        ApproachAntiIcing = approachAntiIcing;
        TailskidConfiguration = tailskidConfiguration;
        LandingFlapPosition = landingFlapPosition;
        // The incoming weight is converted from weightUnit into Unit.Weight. With the defaults
        // (65952, Kilograms) and Unit.Weight in kilograms, the stored value stays 65952. With any
        // other Unit.Weight, ConvertFromTo produces the stored number.
        ZeroFuelWeight = zeroFuelWeight.ConvertFromTo(weightUnit, Unit.Weight);
        ApproachClimbSpeedFlag = approachClimbSpeedFlag;
        // When no increment is given, the null-conditional leaves the property null and skips the
        // conversion. In that case approachClimbSpeedIncrementUnit has no effect.
        ApproachClimbSpeedIncrement = approachClimbSpeedIncrement?.ConvertFromTo(approachClimbSpeedIncrementUnit, Unit.Speed);
        FmcConfiguration = fmcConfiguration;
        FlapCutoutRestorationDoors = flapCutoutRestorationDoors;
    }

    /// <inheritdoc />
    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();

    /// <inheritdoc />
    public string ArrayName => ConstArrayName;

    /// <summary>
    ///     Constant <see cref="ArrayName"/>.
    /// </summary>
    protected internal const string ConstArrayName = "CONF";

    /// <summary>
    ///     1. SLAT/FLAP CHOICE FLAG
    /// </summary>
    [ScapItem(1, Description = "SLAT/FLAP CHOICE FLAG")]
    public SlatFlapChoice SlatFlapChoice { get; protected set; }

    /// <summary>
    ///     3. FLAP POSITION
    /// </summary>
    [ScapItem(3, Description = "FLAP POSITION")]
    public TakeoffFlapPosition? FlapPosition { get; protected set; }

    /// <summary>
    ///     4. AIR CONDITIONING
    /// </summary>
    [ScapItem(4, Description = "AIR CONDITIONING")]
    public AirConditioning3 AirConditioning { get; protected set; }

    /// <summary>
    ///     5. ANTI ICING
    /// </summary>
    [ScapItem(5, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "ANTI ICING")]
    public AntiIcing3 AntiIcing3 { get; protected set; }

    /// <summary>
    ///     5. ANTI ICING
    /// </summary>
    [ScapItem(5, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24), Description = "ANTI ICING")]
    [ScapItem(5, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24A), Description = "ANTI ICING")]
    [ScapItem(5, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26), Description = "ANTI ICING")]
    public AntiIcing4 AntiIcing4 { get; protected set; }

    /// <summary>
    ///     6. GROUND SPOILERS
    /// </summary>
    [ScapItemGetter(6, Description = "GROUND SPOILERS")]
    public GroundSpoilers GroundSpoilers => GroundSpoilers.Armed;

    /// <summary>
    ///     7. ANTI SKID
    /// </summary>
    [ScapItem(7, Description = "ANTI SKID")]
    public AntiSkid AntiSkid { get; protected set; }

    /// <summary>
    ///     8. THRUST REVERSE
    /// </summary>
    [ScapItem(8, Description = "THRUST REVERSE")]
    public ThrustReverseCredit ThrustReverseCredit { get; protected set; }

    /// <summary>
    ///     9. LANDING GEAR POSITION AFTER FIRST SEGMENT
    /// </summary>
    [ScapItem(9, Description = "LANDING GEAR POSITION AFTER FIRST SEGMENT")]
    public LandingGearPositionAfterFirstSegment LandingGearPositionAfterFirstSegment { get; protected set; }

    /// <summary>
    ///     APU
    /// </summary>
    [ScapItemGetter(11, Description = "APU")]
    public Apu Apu => Apu.AvailableAndOff;

    /// <summary>
    ///     12. POWER MANAGEMENT SYSTEM
    /// </summary>
    [ScapItem(12, Description = "POWER MANAGEMENT SYSTEM")]
    public PowerManagementSystem PowerManagementSystem { get; protected set; }

    /// <summary>
    ///     TIRE PROFILE
    /// </summary>
    [ScapItemGetter(15, Description = "TIRE PROFILE")]
    public TireProfile TireProfile => TireProfile.Standard;

    /// <summary>
    ///     16. TIRE SPEED
    /// </summary>
    [ScapItem(16, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "TIRE SPEED")]
    public TireSpeed TireSpeed { get; protected set; }

    /// <summary>
    ///     16. TIRE SPEED
    /// </summary>
    [ScapItemGetter(16, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24), Description = "TIRE SPEED")]
    [ScapItemGetter(16, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_700W_Cfm56_7B24A), Description = "TIRE SPEED")]
    [ScapItemGetter(16, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_800W_Cfm56_7B26), Description = "TIRE SPEED")]
    public TireSpeed TireSpeed1 => TireSpeed.Speed225;

    /// <summary>
    ///     20. BRAKES CONFIGURATION
    /// </summary>
    [ScapItemGetter(20, Description = "BRAKES CONFIGURATION")]
    public BrakesConfiguration BrakesConfiguration => BrakesConfiguration.AutobrakeUp;

    /// <summary>
    ///     ONE ENGINE OUT FERRY FLIGHT
    /// </summary>
    [ScapItemGetter(24, Description = "ONE ENGINE OUT FERRY FLIGHT")]
    public OneEngineOutFerryFlight OneEngineOutFerryFlight => OneEngineOutFerryFlight.ScapNotCorrected;

    /// <summary>
    ///     SPARE ENGINE CARRIAGE
    /// </summary>
    [ScapItemGetter(25, Description = "SPARE ENGINE CARRIAGE")]
    public SpareEngineCarriage SpareEngineCarriage => SpareEngineCarriage.NotOnBoard;

    /// <summary>
    ///     28. MINIMUM FLAP POSITION
    /// </summary>
    [ScapItem(28, Description = "MINIMUM FLAP POSITION")]
    public TakeoffFlapPosition MinFlapPosition { get; protected set; }

    /// <summary>
    ///     29. MAXIMUM FLAP POSITION
    /// </summary>
    [ScapItem(29, Description = "MAXIMUM FLAP POSITION")]
    public TakeoffFlapPosition MaxFlapPosition { get; protected set; }

    /// <summary>
    ///     36. APPROACH FLAP POSITION
    /// </summary>
    [ScapItem(36, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "APPROACH FLAP POSITION")]
    public ApproachClimbFlapPosition ApproachFlapPosition { get; protected set; }

    /// <summary>
    ///     37. APPROACH AIR CONDITIONING
    /// </summary>
    [ScapItem(37, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "APPROACH AIR CONDITIONING")]
    public AirConditioning2 ApproachAirConditioning { get; protected set; }

    /// <summary>
    ///     38. APPROACH ANTI-ICING
    /// </summary>
    [ScapItem(38, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "APPROACH ANTI-ICING")]
    public AntiIcing3 ApproachAntiIcing { get; protected set; }

    /// <summary>
    ///     INFLIGHT ICING
    /// </summary>
    [ScapItemGetter(43, Description = "INFLIGHT ICING")]
    public InflightIcing InflightIcing => InflightIcing.NoInflightIcingCapfiltration;

    /// <summary>
    ///     53. TAILSKID CONFIGURATION
    /// </summary>
    [ScapItem(53, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "TAILSKID CONFIGURATION")]
    public TailskidConfiguration TailskidConfiguration { get; protected set; }
    
    /// <summary>
    ///     58. LANDING FLAP POSITION
    /// </summary>
    [ScapItem(58, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "LANDING FLAP POSITION")]
    public LandingFlapPosition4 LandingFlapPosition { get; protected set; }

    /// <summary>
    ///     60. ZERO FUEL WEIGHT
    /// </summary>
    [ScapItem(60, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "ZERO FUEL WEIGHT")]
    public double ZeroFuelWeight { get; protected set; }

    /// <summary>
    ///     With <see cref="ZeroFuelWeight"/> .
    /// </summary>
    public ScapToAircraftConfiguration WithZeroFuelWeight(double zeroFuelWeight, WeightUnit unit = WeightUnit.Kilograms)
    {
        // This uses the same conversion as the constructor, into the unit captured at
        // construction. The Kilograms default matches callers that hold a kilogram value, such as
        // ScapToManager passing ZeroFuelWeightInKilograms.
        ZeroFuelWeight = zeroFuelWeight.ConvertFromTo(unit, Unit.Weight);
        // The same instance is returned for chaining rather than a copy, so every holder of this
        // reference sees the new weight.
        return this;
    }

    /// <summary>
    ///     61. APPROACH CLIMB SPEED FLAG
    /// </summary>
    [ScapItem(61, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "APPROACH CLIMB SPEED FLAG")]
    public ApproachClimbSpeedFlag2 ApproachClimbSpeedFlag { get; protected set; }

    /// <summary>
    ///     62. APPROACH CLIMB SPEED INCREMENT
    /// </summary>
    [ScapItem(62, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "APPROACH CLIMB SPEED INCREMENT")]
    public double? ApproachClimbSpeedIncrement { get; protected set; }

    /// <summary>
    ///     68. FMC CONFIGURATION
    /// </summary>
    [ScapItem(68, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "FLIGHT MANAGEMENT COMPUTER(FMC) CONFIGURATION")]
    public FlightManagementComputerConfiguration FmcConfiguration { get; protected set; }

    /// <summary>
    ///     69. FLAP CUTOUT RESTORATION DOORS
    /// </summary>
    [ScapItem(69, typeof(ScapVersionConsts), nameof(ScapVersionConsts.B737_8_Leap_1B28), Description = "FLAP CUTOUT RESTORATION DOORS")]
    public FlapCutoutRestorationDoors FlapCutoutRestorationDoors { get; protected set; }
}

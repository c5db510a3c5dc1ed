/*
 * Describes the landing aircraft configuration that goes out as the CONFL array. Each public
 * property is paired with an item number and a description through a ScapItem or ScapItemGetter
 * attribute. Settable properties use ScapItem and are filled by the full constructor. Get-only
 * properties return a fixed value and use ScapItemGetter. Items 5, 11 and 20 each sit on two
 * properties whose attributes name different entries of ScapVersionConsts, so every listed version
 * has its own property for that item number.
 */
using System.Collections.Generic;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Dividable;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapBoeing.Version;

namespace IxbeRio.ScapBoeing.Scap.Landing;

/// <summary>
/// Implements the enum-option, item-collection and array-name interfaces. The enum-option interface
/// adds no member in this class.
/// </summary>
public class ScapLdgAircraftConfiguration : IHasTryAvailableOptionsEnumDividable, IHasScapItems, IHasArrayName
{
    /// <summary>
    /// The value is kept as a protected internal const so derived types and the assembly can reuse
    /// the name. ArrayName simply returns it.
    /// </summary>
    protected internal const string ConstArrayName = "CONFL";
    public string ArrayName => ConstArrayName;
    /// <summary>
    /// The list starts empty, and nothing in this class adds to it.
    /// </summary>
    public ICollection<ScapItem> ScapItems { get; } = new List<ScapItem>();
    [ScapItemGetter(
        1,
        Description = "SLAT/FLAP CHOICE"
    )]
    public SlatFlapChoice SlatFlapChoice => SlatFlapChoice.Default;
    /// <summary>
    /// Items are numbered by the first attribute argument and are not contiguous: 2, 4, 13 and
    /// others never appear in this class.
    /// </summary>
    [ScapItem(
        3,
        Description = "APPROACH CLIMB FLAP POSITION"
    )]
    public ApproachClimbFlapPosition ApproachClimbFlapPosition { get; protected set; }
    /// <summary>
    /// Item 5 here is tied only to B737_700W_Cfm56_7B24A. The other three versions get item 5 from
    /// LandingFlapPosition4 below.
    /// </summary>
    [ScapItem(5,
        typeof(ScapVersionConsts), "B737_700W_Cfm56_7B24A",
        Description = "LANDING FLAP POSITION"
    )]
    public LandingFlapPosition3 LandingFlapPosition3 { get; protected set; }
    /// <summary>
    /// Three stacked attributes give the same item number to three versions. Each one needs its own
    /// attribute.
    /// </summary>
    [ScapItem(5,
        typeof(ScapVersionConsts), "B737_8_Leap_1B28",
        Description = "LANDING FLAP POSITION"
    )]
    [ScapItem(5,
        typeof(ScapVersionConsts), "B737_700W_Cfm56_7B24",
        Description = "LANDING FLAP POSITION"
    )]
    [ScapItem(5,
        typeof(ScapVersionConsts), "B737_800W_Cfm56_7B26",
        Description = "LANDING FLAP POSITION"
    )]
    public LandingFlapPosition4 LandingFlapPosition4 { get; protected set; }
    [ScapItem(
        6,
        Description = "AIR CONDITIONING"
    )]
    public AirConditioning2 AirConditioning { get; protected set; }
    [ScapItem(
        7,
        Description = "ANTI-ICING"
    )]
    public AntiIcing3 AntiIcing { get; protected set; }
    [ScapItem(
        8,
        Description = "GROUND SPOILERS"
    )]
    public GroundSpoilers GroundSpoilers { get; protected set; }
    [ScapItem(
        9,
        Description = "ANTI SKID"
    )]
    public AntiSkid AntiSkid { get; protected set; }
    [ScapItem(
        10,
        Description = "THRUST REVERSE CREDIT"
    )]
    public ThrustReverseCredit ThrustReverseCredit { get; protected set; }
    /// <summary>
    /// Only B737_8_Leap_1B28 takes item 11 from this settable value. The constructor still stores
    /// an argument here for any version.
    /// </summary>
    [ScapItem(11,
        typeof(ScapVersionConsts), "B737_8_Leap_1B28",
        Description = "REVERSE THRUST LEVEL SELECTION"
    )]
    public ReverseThrustLevelSelection ReverseThrustLevelSelection { get; protected set; }
    /// <summary>
    /// For the three CFM56 versions, item 11 always reads MaxReverse, whatever was passed to the
    /// constructor.
    /// </summary>
    [ScapItemGetter(11,
        typeof(ScapVersionConsts), "B737_700W_Cfm56_7B24",
        Description = "REVERSE THRUST LEVEL SELECTION"
    )]
    [ScapItemGetter(11,
        typeof(ScapVersionConsts), "B737_700W_Cfm56_7B24A",
        Description = "REVERSE THRUST LEVEL SELECTION"
    )]
    [ScapItemGetter(11,
        typeof(ScapVersionConsts), "B737_800W_Cfm56_7B26",
        Description = "REVERSE THRUST LEVEL SELECTION"
    )]
    public ReverseThrustLevelSelection ReverseThrustLevelSelection1 => ReverseThrustLevelSelection.MaxReverse;
    [ScapItem(
        12,
        Description = "LANDING GEAR POSITION FOR APPROACH, LANDING, AND GO-AROUND"
    )]
    public LandingGearPositionForApproachLandingAndGoAround LandingGearPositionForApproachLandingAndGoAround { get; protected set; }
    [ScapItemGetter(
        14,
        Description = "APU"
    )]
    public Apu Apu => Apu.On;
    [ScapItem(15,
        Description = "POWER MANAGEMENT SYSTEM"
    )]
    public PowerManagementSystem PowerManagementSystem { get; protected set; }
    [ScapItem(
        16,
        Description = "AUTO BRAKES CHOICE"
    )]
    public AutoBrakesChoice AutoBrakesChoice { get; protected set; }
    /// <summary>
    /// Nullable. The full constructor leaves it null unless a setting is passed.
    /// </summary>
    [ScapItem(17,
        Description = "AUTO BRAKES SETTING"
    )]
    public AutoBrakesSetting? AutoBrakesSetting { get; protected set; }
    [ScapItem(
       20,
       typeof(ScapVersionConsts), "B737_8_Leap_1B28",
       Description = "TIRE SPEED"
   )]
    public TireSpeed TireSpeed { get; protected set; }
    /// <summary>
    /// For the CFM56 versions, the tire speed is fixed at Mph225. The settable TireSpeed above is
    /// tied only to B737_8_Leap_1B28.
    /// </summary>
    [ScapItemGetter(
        20,
        typeof(ScapVersionConsts), "B737_700W_Cfm56_7B24",
        Description = "TIRE SPEED"
    )]
    [ScapItemGetter(
        20,
        typeof(ScapVersionConsts), "B737_700W_Cfm56_7B24A",
        Description = "TIRE SPEED"
    )]
    [ScapItemGetter(
        20,
        typeof(ScapVersionConsts), "B737_800W_Cfm56_7B26",
        Description = "TIRE SPEED"
    )]
    public TireSpeed TireSpeed1 => TireSpeed.Mph225;
    [ScapItemGetter(
        24,
        Description = "BRAKES CONFIGURATION"
    )]
    public BrakesConfiguration BrakesConfiguration => BrakesConfiguration.Dual;
    [ScapItemGetter(
        27,
        Description = "ONE ENGINE OUT FERRY FLIGHT"
    )]
    public OneEngineOutFerryFlight OneEngineOutFerryFlight => OneEngineOutFerryFlight.NotOption;
    [ScapItemGetter(
        28,
        Description = "SPARE ENGINE CARRIAGE"
    )]
    public SpareEngineCarriage SpareEngineCarriage => SpareEngineCarriage.NotOption;
    [ScapItem(
        30,
        Description = "LANDING CATEGORY CHOICE"
    )]
    public LandingCategoryChoice LandingCategoryChoice { get; protected set; }
    [ScapItem(
        34,
        Description = "RESIDUAL ICE ACCRETION"
    )]
    public ResidualIceAccretion ResidualIceAccretion { get; protected set; }
    /// <summary>
    /// A plain double rather than an enum. It is 1.0 through the full constructor's default, but
    /// 0.0 after the parameterless constructor.
    /// </summary>
    [ScapItem(
        39,
        Description = "AUTOLAND CONTAMINATED DISTANCE FACTOR"
    )]
    public double AutoLandContaminatedDistanceFactor { get; protected set; }
    [ScapItem(48,
        typeof(ScapVersionConsts), "B737_8_Leap_1B28",
        Description = "TAILSKID CONFIGURATION"
    )]
    public TailskidConfiguration TailskidConfiguration { get; protected set; }
    /// <summary>
    /// No attribute here names B737_700W_Cfm56_7B24A, so that version has no item 51 in this class.
    /// </summary>
    [ScapItem(51,
        typeof(ScapVersionConsts), "B737_8_Leap_1B28",
        Description = "ANTI SKID CONTROL BOX"
    )]
    [ScapItem(
        51,
        typeof(ScapVersionConsts), "B737_700W_Cfm56_7B24",
        Description = "ANTI SKID CONTROL BOX"
    )]
    [ScapItem(
        51,
        typeof(ScapVersionConsts), "B737_800W_Cfm56_7B26",
        Description = "ANTI SKID CONTROL BOX"
    )]
    public AntiSkidControlBox AntiSkidControlBox { get; protected set; }
    [ScapItem(60,
        typeof(ScapVersionConsts), "B737_8_Leap_1B28",
        Description = "FLAP CUTOUT RESTORATION DOORS"
    )]
    public FlapCutoutRestorationDoors FlapCutoutRestorationDoors { get; protected set; }
    /// <summary>
    /// Every parameter is optional, so a caller sets only what differs from these defaults. The
    /// version-specific properties are assigned as well, even when the attributes do not name the
    /// version in use.
    /// </summary>
    public ScapLdgAircraftConfiguration(
        ApproachClimbFlapPosition approachClimbFlapPosition = ApproachClimbFlapPosition.Flap15,
        LandingFlapPosition3 landingFlapPosition3 = LandingFlapPosition3.Flap30,
        LandingFlapPosition4 landingFlapPosition4 = LandingFlapPosition4.Flap30,
        AirConditioning2 airConditioning = AirConditioning2.Off,
        AntiIcing3 antiIcing = AntiIcing3.Off,
        GroundSpoilers groundSpoilers = GroundSpoilers.Armed,
        AntiSkid antiSkid = AntiSkid.ON,
        ThrustReverseCredit thrustReverseCredit = ThrustReverseCredit.FullThrustReversers,
        ReverseThrustLevelSelection reverseThrustLevelSelection = ReverseThrustLevelSelection.MaxReverse,
        LandingGearPositionForApproachLandingAndGoAround landingGearPositionForApproachLandingAndGoAround = LandingGearPositionForApproachLandingAndGoAround.Down,
        PowerManagementSystem powerManagementSystem = PowerManagementSystem.OFF,
        AutoBrakesChoice autoBrakesChoice = AutoBrakesChoice.Disarmed,
        AutoBrakesSetting? autoBrakesSetting = default,
        TireSpeed tireSpeed = TireSpeed.Mph225,
        LandingCategoryChoice landingCategoryChoice = LandingCategoryChoice.ManualChoice,
        ResidualIceAccretion residualIceAccretion = ResidualIceAccretion.NoResidualIce,
        double autoLandContaminatedDistanceFactor = 1.0,
        TailskidConfiguration tailskidConfiguration = TailskidConfiguration.NoInstalled,
        AntiSkidControlBox antiSkidControlBox = AntiSkidControlBox.GreaterThanOrEqualTo5_0ms2,
        FlapCutoutRestorationDoors flapCutoutRestorationDoors = FlapCutoutRestorationDoors.NoDelay
        )
    {
        ApproachClimbFlapPosition = approachClimbFlapPosition;
        LandingFlapPosition3 = landingFlapPosition3;
        LandingFlapPosition4 = landingFlapPosition4;
        AirConditioning = airConditioning;
        AntiIcing = antiIcing;
        GroundSpoilers = groundSpoilers;
        AntiSkid = antiSkid;
        ThrustReverseCredit = thrustReverseCredit;
        ReverseThrustLevelSelection = reverseThrustLevelSelection;
        LandingGearPositionForApproachLandingAndGoAround = landingGearPositionForApproachLandingAndGoAround;
        PowerManagementSystem = powerManagementSystem;
        AutoBrakesChoice = autoBrakesChoice;
        // With no argument this stays null, because default for a nullable enum is null.
        AutoBrakesSetting = autoBrakesSetting;
        TireSpeed = tireSpeed;
        LandingCategoryChoice = landingCategoryChoice;
        ResidualIceAccretion = residualIceAccretion;
        AutoLandContaminatedDistanceFactor = autoLandContaminatedDistanceFactor;
        TailskidConfiguration = tailskidConfiguration;
        AntiSkidControlBox = antiSkidControlBox;
        FlapCutoutRestorationDoors = flapCutoutRestorationDoors;
    }
    /// <summary>
    /// A call with no arguments binds to this overload, not to the all-optional one. Properties
    /// then keep their type defaults, for example enum value 0 and
    /// AutoLandContaminatedDistanceFactor 0.0 instead of 1.0.
    /// </summary>
    public ScapLdgAircraftConfiguration()
    {
    }
}

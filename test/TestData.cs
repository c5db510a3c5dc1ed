/*
 * Builds sample CONF, POPT, CONFL and POPTL records for one aircraft and engine type. Its
 * extension methods replay a built record's fields into its manager's CreateAsync or UpdateAsync.
 * Tests build a record with one chosen value and then create it through the manager, so the stored
 * record matches the sample apart from that value. Create passes AcType and EngineType from the
 * record. Update takes an id instead and leaves the type pair out, so it can change every setting
 * but not which type the record belongs to.
 */
using System;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Landing;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Takeoff;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// Valid CONF, POPT, CONFL and POPTL records (the values of the sample seeders), one setting of each
/// given by the test, and the manager calls that create or update a record with those values.
/// </summary>
internal static class TestData
{
    /// <summary>
    /// A type pair with a SCAP version (B737_700W_Cfm56_7B24).
    /// </summary>
    public const AcType Ac = AcType.EFW;

    /// <summary>
    /// Every builder pairs this engine with Ac, so the records made here are found by manager
    /// lookups that pass TestData.Ac and TestData.Engine.
    /// </summary>
    public const EngineType Engine = EngineType.SoftenedCfm56_7;

    /// <summary>
    /// The new Guid only identifies the built object. CreateFromAsync does not pass it on, so the
    /// stored record's id comes from the manager.
    /// </summary>
    public static Conf NewConf(AirConditioning3 airConditioning = AirConditioning3.EitherStateOn)
        => new(Guid.NewGuid(), Ac, Engine, SlatFlapChoice.Choice1, airConditioning, AntiSkid.On, ThrustReverseCredit.Credit,
            LandingGearPositionAfterFirstSegment.Up, PowerManagementSystem.Normal, TakeoffFlapPosition.PositionNo1,
            TakeoffFlapPosition.PositionNo25, antiIcing4: AntiIcing4.OffWingHeating);

    /// <summary>
    /// Copies each field of the given record in the order CreateAsync takes them, with AntiIcing4
    /// passed by name; the record's own Id is not used.
    /// </summary>
    public static Task<Conf> CreateFromAsync(this IConfManager manager, Conf c)
        => manager.CreateAsync(c.AcType, c.EngineType, c.SlatFlapChoice, c.AirConditioning, c.AntiSkid, c.ThrustReverseCredit,
            c.LandingGearPositionAfterFirstSegment, c.PowerManagementSystem, c.MinFlapPosition, c.MaxFlapPosition,
            antiIcing4: c.AntiIcing4);

    /// <summary>
    /// Applies the same fields as CreateFromAsync, minus AcType and EngineType, to the record with
    /// the given id.
    /// </summary>
    public static Task<Conf> UpdateFromAsync(this IConfManager manager, Guid id, Conf c)
        => manager.UpdateAsync(id, c.SlatFlapChoice, c.AirConditioning, c.AntiSkid, c.ThrustReverseCredit,
            c.LandingGearPositionAfterFirstSegment, c.PowerManagementSystem, c.MinFlapPosition, c.MaxFlapPosition,
            antiIcing4: c.AntiIcing4);

    /// <summary>
    /// The default allowance of 3 is the value the takeoff test expects when no override is in
    /// force.
    /// </summary>
    public static Popt NewPopt(double alignmentAllowanceForToraTodaInMeters = 3)
        => new(Guid.NewGuid(), Ac, Engine, V1VrRangeChoice.V1VrRange2, V1VrChoice.Vrm, ImprovedClimbChoice.Dig6, 0,
            TakeoffFlightPath.Js1_Normal, alignmentAllowanceForToraTodaInMeters, 0, FixedGrossLevelOffHeightFlag.dg3_5,
            SelectedMaxComputationalWeightFlag.Off, TakeoffThrustTimeLimit.Max, ImprovedClimbRangeChoice.H0945,
            OutputDistanceAdjustmentFlag.ASDA, LowestLimitOrFixedGrossLevelOffHeightType.H35,
            DividedClimbRunwayLimitedWeightFlag.Off, AccountForContaminantDragDuringRtoOperation.Account,
            useMfrRecommendedAlignmentDistancesFlag: UseMfrRecommendedAlignmentDistancesFlag.BeforeRoto_SimilarToMfrEnd);

    /// <summary>
    /// Passes the value of every POPT setting, including ImprovedClimbValue and the ASDA allowance
    /// that NewPopt fixes at 0.
    /// </summary>
    public static Task<Popt> CreateFromAsync(this IPoptManager manager, Popt p)
        => manager.CreateAsync(p.AcType, p.EngineType, p.V1VrRangeChoice, p.V1VrChoice, p.ImprovedClimbChoice,
            p.ImprovedClimbValue, p.TakeoffFlightPath, p.AlignmentAllowanceForToraTodaInMeters,
            p.AlignmentAllowanceForAsdaInMeters, p.FixedGrossLevelOffHeightFlag, p.SelectedMaxComputationalWeightFlag,
            p.TakeoffThrustTimeLimit, p.ImprovedClimbRangeChoice, p.OutputDistanceAdjustmentFlag,
            p.LowestLimitOrFixedGrossLevelOffHeightType, p.DividedClimbRunwayLimitedWeightFlag,
            p.AccountForContaminantDragDuringRtoOperation,
            useMfrRecommendedAlignmentDistancesFlag: p.UseMfrRecommendedAlignmentDistancesFlag);

    /// <summary>
    /// Works like CreateFromAsync for POPT but is keyed by id, so the type pair stays as stored.
    /// </summary>
    public static Task<Popt> UpdateFromAsync(this IPoptManager manager, Guid id, Popt p)
        => manager.UpdateAsync(id, p.V1VrRangeChoice, p.V1VrChoice, p.ImprovedClimbChoice,
            p.ImprovedClimbValue, p.TakeoffFlightPath, p.AlignmentAllowanceForToraTodaInMeters,
            p.AlignmentAllowanceForAsdaInMeters, p.FixedGrossLevelOffHeightFlag, p.SelectedMaxComputationalWeightFlag,
            p.TakeoffThrustTimeLimit, p.ImprovedClimbRangeChoice, p.OutputDistanceAdjustmentFlag,
            p.LowestLimitOrFixedGrossLevelOffHeightType, p.DividedClimbRunwayLimitedWeightFlag,
            p.AccountForContaminantDragDuringRtoOperation,
            useMfrRecommendedAlignmentDistancesFlag: p.UseMfrRecommendedAlignmentDistancesFlag);

    /// <summary>
    /// The factor defaults to 1, the value the landing test expects when the CONFL override does
    /// not apply; that test still seeds 1 explicitly.
    /// </summary>
    public static Confl NewConfl(double autoLandContaminatedDistanceFactor = 1)
        => new(Guid.NewGuid(), Ac, Engine, ApproachClimbFlapPosition.PositionNo15, AirConditioning2.EitherStateOn,
            AntiIcing3.BothEngineAntiIcingOffWingHeatingForAllFlight, GroundSpoilers.Auto, AntiSkid.On,
            ThrustReverseCredit.Credit, LandingGearPositionForApproachLandingAndGoAround.Down, PowerManagementSystem.Normal,
            AutoBrakesChoice.Manual, LandingCategoryChoice.Nominal, ResidualIceAccretion.Negligible,
            autoLandContaminatedDistanceFactor, LandingFlapPosition3.PositionNo30, LandingFlapPosition4.PositionNo30,
            ReverseThrustLevelSelection.MaximumRTO);

    /// <summary>
    /// Copies the CONFL fields positionally after the type pair, from ApproachClimbFlapPosition
    /// through ReverseThrustLevelSelection.
    /// </summary>
    public static Task<Confl> CreateFromAsync(this IConflManager manager, Confl c)
        => manager.CreateAsync(c.AcType, c.EngineType, c.ApproachClimbFlapPosition, c.AirConditioning, c.AntiIcing,
            c.GroundSpoilers, c.AntiSkid, c.ThrustReverseCredit, c.LandingGearPositionForApproachLandingAndGoAround,
            c.PowerManagementSystem, c.AutoBrakesChoice, c.LandingCategoryChoice, c.ResidualIceAccretion,
            c.AutoLandContaminatedDistanceFactor, c.LandingFlapPosition3, c.LandingFlapPosition4, c.ReverseThrustLevelSelection);

    /// <summary>
    /// Applies the same field order as CreateFromAsync for CONFL, without the type pair, to the
    /// record with the given id.
    /// </summary>
    public static Task<Confl> UpdateFromAsync(this IConflManager manager, Guid id, Confl c)
        => manager.UpdateAsync(id, c.ApproachClimbFlapPosition, c.AirConditioning, c.AntiIcing,
            c.GroundSpoilers, c.AntiSkid, c.ThrustReverseCredit, c.LandingGearPositionForApproachLandingAndGoAround,
            c.PowerManagementSystem, c.AutoBrakesChoice, c.LandingCategoryChoice, c.ResidualIceAccretion,
            c.AutoLandContaminatedDistanceFactor, c.LandingFlapPosition3, c.LandingFlapPosition4, c.ReverseThrustLevelSelection);

    /// <summary>
    /// The centre of gravity is nullable and left null by default. The landing tests seed 20 so
    /// that an override of 25, or an explicit 22, can be told apart from it.
    /// </summary>
    public static Poptl NewPoptl(double? airplaneCenterOfGravity = null)
        => new(Guid.NewGuid(), Ac, Engine, SelectedMaxComputationalWeightFlag.Off, ForwardCenterOfGravityPositionLimitFlag2.Off,
            ThresholdSpeedFlag.Off, ApproachClimbGrossGradientFlag.Off, LandingClimbGrossGradientFlag.Off,
            LandingClimbSpeedFlag.Off, approachClimbSpeedFlagOfOpts013: ApproachClimbSpeedFlagOfOpts013.OneEngineInoperative,
            airplaneCenterOfGravity: airplaneCenterOfGravity,
            landingDistanceCalculationMode: LandingDistanceCalculationMode.LandingCalculation,
            brakeTemperatureIndicationPriorToLanding: 0);

    /// <summary>
    /// The later settings go by name, so the copy does not depend on their position among
    /// CreateAsync's parameters.
    /// </summary>
    public static Task<Poptl> CreateFromAsync(this IPoptlManager manager, Poptl p)
        => manager.CreateAsync(p.AcType, p.EngineType, p.SelectedMaxComputationalWeightFlag,
            p.ForwardCenterOfGravityPositionLimitFlag, p.ThresholdSpeedFlag, p.ApproachClimbGrossGradientFlag,
            p.LandingClimbGrossGradientFlag, p.LandingClimbSpeedFlag,
            approachClimbSpeedFlagOfOpts013: p.ApproachClimbSpeedFlagOfOpts013,
            airplaneCenterOfGravity: p.AirplaneCenterOfGravity,
            landingDistanceCalculationMode: p.LandingDistanceCalculationMode,
            brakeTemperatureIndicationPriorToLanding: p.BrakeTemperatureIndicationPriorToLanding);

    /// <summary>
    /// Applies the same settings as CreateFromAsync for POPTL, without the type pair, to the record
    /// with the given id.
    /// </summary>
    public static Task<Poptl> UpdateFromAsync(this IPoptlManager manager, Guid id, Poptl p)
        => manager.UpdateAsync(id, p.SelectedMaxComputationalWeightFlag,
            p.ForwardCenterOfGravityPositionLimitFlag, p.ThresholdSpeedFlag, p.ApproachClimbGrossGradientFlag,
            p.LandingClimbGrossGradientFlag, p.LandingClimbSpeedFlag,
            approachClimbSpeedFlagOfOpts013: p.ApproachClimbSpeedFlagOfOpts013,
            airplaneCenterOfGravity: p.AirplaneCenterOfGravity,
            landingDistanceCalculationMode: p.LandingDistanceCalculationMode,
            brakeTemperatureIndicationPriorToLanding: p.BrakeTemperatureIndicationPriorToLanding);
}

using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Landing;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Takeoff;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// What a SCAP calculation needs, made through the managers as a host would: the program record
/// with the stand-in behind a launcher script, an aircraft database with its files, and CONF, POPT,
/// CONFL and POPTL of a versioned type pair.
/// </summary>
public abstract class ScapTestHost : ScapBoeingTestBase
{
    protected const AcType TestAcType = AcType.EFR;

    protected const EngineType TestEngineType = EngineType.EnhancedCfm56_7;

    private Guid? _aircraftDatabaseId;

    /// <summary>
    /// Creates the records of <see cref="TestAcType"/> / <see cref="TestEngineType"/> (option and
    /// configuration values as the seeders give them).
    /// </summary>
    protected async Task SetUpCalculationAsync()
    {
        var executables = Get<IScapExecutableManager>();
        var program = await executables.CreateAsync(true, "STAS 1.0", "STAS.sh", "LAND 1.0", "LAND.sh", null).ConfigureAwait(false);
        var launcher = Encoding.UTF8.GetBytes(
            $"#!/bin/sh\nexec dotnet \"{Path.Combine(AppContext.BaseDirectory, "BoeingScap.dll")}\" \"$@\"\n");
        await executables.SaveBlobAsync(program.Id, "STAS.sh", launcher).ConfigureAwait(false);
        await executables.SaveBlobAsync(program.Id, "LAND.sh", launcher).ConfigureAwait(false);

        var databases = Get<IAircraftDatabaseManager>();
        var files = new[] { "B38M.LST", "B38M2.LST", "B38M.AER", "B38M2.AER", "B38M.PRP", "B38M2.PRP", "B38M.TB1", "B38M2.TB1" };
        var database = await databases.CreateAsync(TestAcType, TestEngineType, true, default(BrakesType),
            default(CertificationBasis), "R01", files[0], files[1], files[2], files[3], files[4], files[5], files[6], files[7],
            null, null).ConfigureAwait(false);
        _aircraftDatabaseId = database.Id;
        foreach (var file in files)
        {
            await databases.SaveBlobAsync(database.Id, file, Encoding.ASCII.GetBytes(file)).ConfigureAwait(false);
        }

        await Get<IConfManager>().CreateAsync(TestAcType, TestEngineType, SlatFlapChoice.Choice1,
            AirConditioning3.EitherStateOn, AntiSkid.On, ThrustReverseCredit.Credit, LandingGearPositionAfterFirstSegment.Up,
            PowerManagementSystem.Normal, TakeoffFlapPosition.PositionNo1, TakeoffFlapPosition.PositionNo25, null,
            AntiIcing3.BothEngineAntiIcingOffWingHeatingForAllFlight, null, TireSpeed.Mph225,
            ApproachClimbFlapPosition.PositionNo15, AirConditioning2.EitherStateOn,
            AntiIcing3.BothEngineAntiIcingOffWingHeatingForAllFlight, TailskidConfiguration.Standard,
            LandingFlapPosition4.PositionNo30, 66000, ApproachClimbSpeedFlag2.Off, null,
            FlightManagementComputerConfiguration.Standard, FlapCutoutRestorationDoors.NotInstalled).ConfigureAwait(false);
        await Get<IPoptManager>().CreateAsync(TestAcType, TestEngineType, V1VrRangeChoice.V1VrRange2, V1VrChoice.Vrm,
            ImprovedClimbChoice.Dig6, 0, TakeoffFlightPath.Js1_Normal, 0, 0, FixedGrossLevelOffHeightFlag.dg3_5,
            SelectedMaxComputationalWeightFlag.Off, TakeoffThrustTimeLimit.Max, ImprovedClimbRangeChoice.H0945,
            OutputDistanceAdjustmentFlag.ASDA, LowestLimitOrFixedGrossLevelOffHeightType.H35,
            DividedClimbRunwayLimitedWeightFlag.Off, AccountForContaminantDragDuringRtoOperation.Account,
            lowestLimitGrossLevelOffHeightInFeet: 400, deratedTakeoffThrustLevelOfB28: 0,
            forwardCenterOfGravityPositionLimitFlag4: ForwardCenterOfGravityPositionLimitFlag4.Off,
            dryCheckDeactivation: DryCheckDeactivation.Off,
            useMfrRecommendedAlignmentDistancesFlag: UseMfrRecommendedAlignmentDistancesFlag.BeforeRoto_SimilarToMfrEnd,
            assumedTemperatureMaxThrustPowerReduction: AssumedTemperatureMaxThrustPowerReduction.Max1_38_25_BelowThermal,
            maxUsableAssumedTemperatureCalculation: MaxUsableAssumedTemperatureCalculation.Max1_19_30mIAS).ConfigureAwait(false);

        await Get<IConflManager>().CreateAsync(TestAcType, TestEngineType, ApproachClimbFlapPosition.PositionNo15,
            AirConditioning2.EitherStateOn, AntiIcing3.BothEngineAntiIcingOffWingHeatingForAllFlight, GroundSpoilers.Auto,
            AntiSkid.On, ThrustReverseCredit.Credit, LandingGearPositionForApproachLandingAndGoAround.Down,
            PowerManagementSystem.Normal, AutoBrakesChoice.Manual, LandingCategoryChoice.Nominal,
            ResidualIceAccretion.Negligible, 1, LandingFlapPosition3.PositionNo30, LandingFlapPosition4.PositionNo30,
            ReverseThrustLevelSelection.MaximumRTO).ConfigureAwait(false);
        await Get<IPoptlManager>().CreateAsync(TestAcType, TestEngineType, SelectedMaxComputationalWeightFlag.Off,
            ForwardCenterOfGravityPositionLimitFlag2.Off, ThresholdSpeedFlag.Off, ApproachClimbGrossGradientFlag.Off,
            LandingClimbGrossGradientFlag.Off, LandingClimbSpeedFlag.Off,
            approachClimbSpeedFlagOfOpts034: ApproachClimbSpeedFlagOfOpts034.VApp1_s1_38,
            approachClimbSpeedFlagOfOpts013: ApproachClimbSpeedFlagOfOpts013.OneEngineInoperative,
            landingDistanceCalculationMode: LandingDistanceCalculationMode.LandingCalculation,
            brakeTemperatureIndicationPriorToLanding: 0).ConfigureAwait(false);
    }

    public override async Task DisposeAsync()
    {
        await base.DisposeAsync().ConfigureAwait(false);
        if (_aircraftDatabaseId == null)
        {
            return;
        }

        // The local copies and the working folder of the database (CommonApplicationData/BOEING).
        var local = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BOEING",
            "host", _aircraftDatabaseId.Value.ToString("N"));
        if (Directory.Exists(local))
        {
            Directory.Delete(local, true);
        }
    }
}

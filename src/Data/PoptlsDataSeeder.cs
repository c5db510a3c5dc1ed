/*
 * Seeds the Poptl table with four preset rows, one per aircraft and engine pairing, under the
 * tenant named by the seed context. SeedAsync switches the ambient tenant, checks whether the
 * repository already holds any row, and inserts nothing if it does. Otherwise it inserts the four
 * rows in a fixed order and saves each one as it goes. The rows are identical apart from AcType
 * and EngineType, and the same four pairings appear in the same order in the Popt seeder.
 */
using System;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Landing;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Guids;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapBoeing.Data;

/// <summary>
/// Has no seeding interface of its own; it is resolved as a transient service and acts when a
/// caller, such as the contributor that injects it, awaits SeedAsync.
/// </summary>
internal class PoptlsDataSeeder : ITransientDependency
{
    /// <summary>
    /// Serves both the emptiness check and the four inserts, all of which run inside the tenant
    /// scope opened in SeedAsync.
    /// </summary>
    private readonly IPoptlRepository _poptlRepository;
    /// <summary>
    /// Used only to switch the ambient tenant for the length of one SeedAsync call.
    /// </summary>
    private readonly ICurrentTenant _currentTenant;
    /// <summary>
    /// Supplies a fresh Id for every inserted row, so Ids differ between runs and between tenants.
    /// </summary>
    private readonly IGuidGenerator _guidGenerator;

    public PoptlsDataSeeder(
        IPoptlRepository poptlRepository,
        ICurrentTenant currentTenant,
        IGuidGenerator guidGenerator)
    {
        _poptlRepository = poptlRepository;
        _currentTenant = currentTenant;
        _guidGenerator = guidGenerator;
    }

    /// <summary>
    /// Finishes having inserted either nothing or all four rows, unless an insert throws partway
    /// through.
    /// </summary>
    public virtual async Task SeedAsync(DataSeedContext context)
    {
        // A null context or a null TenantId selects the host side. Disposing the scope at the end
        // of the block restores the tenant that was current before, even when an insert throws.
        using (_currentTenant.Change(context?.TenantId))
        {
            // The guard is all-or-nothing: one existing row, whether seeded or entered by hand,
            // skips all four inserts. A run that stopped after saving some rows is therefore never
            // completed by a later run.
            if (await _poptlRepository.AnyAsync())
            {
                return;
            }

            // Arguments are positional and must follow the Poptl constructor order; the
            // uncommented nulls fill parameters that carry no label here. This first row pairs
            // TwoDreamliner with B789_GEnx_1B70_Derate1, and autoSave: true commits it before the
            // next insert starts.
            await _poptlRepository.InsertAsync(
                new Poptl(
                    _guidGenerator.Create(),
                    // AcType: TwoDreamliner
                    AcType.TwoDreamliner,
                    // EngineType: B789_GEnx_1B70_Derate1
                    EngineType.B789_GEnx_1B70_Derate1,
                    // SelectedMaxComputationalWeightFlag: Off
                    SelectedMaxComputationalWeightFlag.Off,
                    // ForwardCenterOfGravityPositionLimitFlag2: Off
                    ForwardCenterOfGravityPositionLimitFlag2.Off,
                    // ThresholdSpeedFlag: Off
                    ThresholdSpeedFlag.Off,
                    // ApproachClimbGrossGradientFlag: Off
                    ApproachClimbGrossGradientFlag.Off,
                    // LandingClimbGrossGradientFlag: Off
                    LandingClimbGrossGradientFlag.Off,
                    // LandingClimbSpeedFlag: Off
                    LandingClimbSpeedFlag.Off,
                    null,
                    null,
                    null,
                    // ApproachClimbSpeedFlagOfOpts034: VApp1,s1_38
                    ApproachClimbSpeedFlagOfOpts034.VApp1_s1_38,
                    // ApproachClimbSpeedFlagOfOpts013: OneEngineInoperative
                    ApproachClimbSpeedFlagOfOpts013.OneEngineInoperative,
                    null,
                    null,
                    null,
                    null,
                    // LandingDistanceCalculationMode: LandingCalculation
                    LandingDistanceCalculationMode.LandingCalculation,
                    // BrakeTemperatureIndicationPriorToLanding: 0
                    0
                ), autoSave: true);

            // Only AcType and EngineType differ from the first row; every other argument, down to
            // the trailing 0, is the same.
            await _poptlRepository.InsertAsync(
                new Poptl(
                    _guidGenerator.Create(),
                    // AcType: B787_8
                    AcType.B787_8,
                    // EngineType: B780_TRENTBEK180_PW4090_Derate1_customer
                    EngineType.B780_TRENTBEK180_PW4090_Derate1_customer,
                    // SelectedMaxComputationalWeightFlag: Off
                    SelectedMaxComputationalWeightFlag.Off,
                    // ForwardCenterOfGravityPositionLimitFlag2: Off
                    ForwardCenterOfGravityPositionLimitFlag2.Off,
                    // ThresholdSpeedFlag: Off
                    ThresholdSpeedFlag.Off,
                    // ApproachClimbGrossGradientFlag: Off
                    ApproachClimbGrossGradientFlag.Off,
                    // LandingClimbGrossGradientFlag: Off
                    LandingClimbGrossGradientFlag.Off,
                    // LandingClimbSpeedFlag: Off
                    LandingClimbSpeedFlag.Off,
                    null,
                    null,
                    null,
                    // ApproachClimbSpeedFlagOfOpts034: VApp1,s1_38
                    ApproachClimbSpeedFlagOfOpts034.VApp1_s1_38,
                    // ApproachClimbSpeedFlagOfOpts013: OneEngineInoperative
                    ApproachClimbSpeedFlagOfOpts013.OneEngineInoperative,
                    null,
                    null,
                    null,
                    null,
                    // LandingDistanceCalculationMode: LandingCalculation
                    LandingDistanceCalculationMode.LandingCalculation,
                    // BrakeTemperatureIndicationPriorToLanding: 0
                    0
                ), autoSave: true);

            // Shares AcType B787_8 with the row above and differs from it only in the Derate2
            // engine, so the two B787_8 rows are told apart by EngineType alone.
            await _poptlRepository.InsertAsync(
                new Poptl(
                    _guidGenerator.Create(),
                    // AcType: B787_8
                    AcType.B787_8,
                    // EngineType: B780_TRENTBEK180_PW4090_Derate2_customer
                    EngineType.B780_TRENTBEK180_PW4090_Derate2_customer,
                    // SelectedMaxComputationalWeightFlag: Off
                    SelectedMaxComputationalWeightFlag.Off,
                    // ForwardCenterOfGravityPositionLimitFlag2: Off
                    ForwardCenterOfGravityPositionLimitFlag2.Off,
                    // ThresholdSpeedFlag: Off
                    ThresholdSpeedFlag.Off,
                    // ApproachClimbGrossGradientFlag: Off
                    ApproachClimbGrossGradientFlag.Off,
                    // LandingClimbGrossGradientFlag: Off
                    LandingClimbGrossGradientFlag.Off,
                    // LandingClimbSpeedFlag: Off
                    LandingClimbSpeedFlag.Off,
                    null,
                    null,
                    null,
                    // ApproachClimbSpeedFlagOfOpts034: VApp1,s1_38
                    ApproachClimbSpeedFlagOfOpts034.VApp1_s1_38,
                    // ApproachClimbSpeedFlagOfOpts013: OneEngineInoperative
                    ApproachClimbSpeedFlagOfOpts013.OneEngineInoperative,
                    null,
                    null,
                    null,
                    null,
                    // LandingDistanceCalculationMode: LandingCalculation
                    LandingDistanceCalculationMode.LandingCalculation,
                    // BrakeTemperatureIndicationPriorToLanding: 0
                    0
                ), autoSave: true);

            // Last of the four inserts. If it fails, the three earlier rows are already saved, and
            // the AnyAsync guard keeps later runs from adding this one.
            await _poptlRepository.InsertAsync(
                new Poptl(
                    _guidGenerator.Create(),
                    // AcType: B787_9
                    AcType.B787_9,
                    // EngineType: B781_19_GEnx_1B_62_websiteName
                    EngineType.B781_19_GEnx_1B_62_websiteName,
                    // SelectedMaxComputationalWeightFlag: Off
                    SelectedMaxComputationalWeightFlag.Off,
                    // ForwardCenterOfGravityPositionLimitFlag2: Off
                    ForwardCenterOfGravityPositionLimitFlag2.Off,
                    // ThresholdSpeedFlag: Off
                    ThresholdSpeedFlag.Off,
                    // ApproachClimbGrossGradientFlag: Off
                    ApproachClimbGrossGradientFlag.Off,
                    // LandingClimbGrossGradientFlag: Off
                    LandingClimbGrossGradientFlag.Off,
                    // LandingClimbSpeedFlag: Off
                    LandingClimbSpeedFlag.Off,
                    null,
                    null,
                    null,
                    // ApproachClimbSpeedFlagOfOpts034: VApp1,s1_38
                    ApproachClimbSpeedFlagOfOpts034.VApp1_s1_38,
                    // ApproachClimbSpeedFlagOfOpts013: OneEngineInoperative
                    ApproachClimbSpeedFlagOfOpts013.OneEngineInoperative,
                    null,
                    null,
                    null,
                    null,
                    // LandingDistanceCalculationMode: LandingCalculation
                    LandingDistanceCalculationMode.LandingCalculation,
                    // BrakeTemperatureIndicationPriorToLanding: 0
                    0
                ), autoSave: true);
        }
    }
}

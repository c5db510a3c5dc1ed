/*
 * Seeds the Popt table with four preset rows, scoped to the tenant named by the seed context. The
 * rows use the same aircraft and engine pairings, in the same order, as the Poptl seeder.
 * SeedAsync switches the ambient tenant and returns at once if the repository already holds any
 * row; otherwise it inserts the rows one by one with autoSave. The rows share every enum and
 * numeric setting, including a 400 ft lowest gross level-off height. They differ only in AcType,
 * in EngineType, and in which derated-thrust slot, if any, is set to Suppressed.
 */
using System;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Takeoff;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Guids;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapBoeing.Data;

/// <summary>
/// Resolved as a transient service with no seeding interface of its own, so it acts only when a
/// caller such as the contributor awaits SeedAsync.
/// </summary>
internal class PoptsDataSeeder : ITransientDependency
{
    /// <summary>
    /// Used for the emptiness check and for the four inserts, all inside the tenant scope opened in
    /// SeedAsync.
    /// </summary>
    private readonly IPoptRepository _poptRepository;
    /// <summary>
    /// Held only to open the tenant scope in SeedAsync.
    /// </summary>
    private readonly ICurrentTenant _currentTenant;
    /// <summary>
    /// Gives every inserted row a fresh Id, so Ids differ between runs and between tenants.
    /// </summary>
    private readonly IGuidGenerator _guidGenerator;

    /// <summary>
    /// Only stores the three injected references, so the seeder keeps no other state between
    /// SeedAsync calls.
    /// </summary>
    public PoptsDataSeeder(
        IPoptRepository poptRepository,
        ICurrentTenant currentTenant,
        IGuidGenerator guidGenerator)
    {
        _poptRepository = poptRepository;
        _currentTenant = currentTenant;
        _guidGenerator = guidGenerator;
    }

    /// <summary>
    /// Leaves the table unchanged when it already has rows; otherwise, if no insert throws, it ends
    /// with exactly four new rows. The outcome depends only on whether the table is empty, not on
    /// which rows it holds. Running it twice on an empty table adds four rows the first time and
    /// none the second.
    /// </summary>
    public virtual async Task SeedAsync(DataSeedContext context)
    {
        // A null context, or a context whose TenantId is null, selects the host side. The using
        // block undoes the switch on exit, including when an insert throws, so callers see their
        // own tenant again afterward.
        using (_currentTenant.Change(context?.TenantId))
        {
            // Any single row, however it got there, stops all seeding. Rows are saved one at a
            // time, so a run that failed after two inserts leaves two rows, and every later run
            // returns here without adding the other two.
            if (await _poptRepository.AnyAsync())
            {
                // Leaving from inside the using block still disposes the tenant scope.
                return;
            }

            // The arguments are positional and must match the Popt constructor order. The bare 0
            // after the fourth null following LowestLimitGrossLevelOffHeightInFeet is
            // DeratedTakeoffThrustLevelOfB28, and it keeps the same position in all four rows.
            // This row leaves both derated-thrust slots null.
            // Each insert is saved at once, so a failure here leaves earlier rows in place.
            await _poptRepository.InsertAsync(
                new Popt(
                    _guidGenerator.Create(),
                    // AcType: TwoDreamliner
                    AcType.TwoDreamliner,
                    // EngineType: B789_GEnx_1B70_Derate1
                    EngineType.B789_GEnx_1B70_Derate1,
                    // V1VrRangeChoice: V1VrRange2
                    V1VrRangeChoice.V1VrRange2,
                    // V1VrChoice: Vrm
                    V1VrChoice.Vrm,
                    // ImprovedClimbChoice: Dig6
                    ImprovedClimbChoice.Dig6,
                    // ImprovedClimbValue: 0
                    0,
                    // TakeoffFlightPath: Js1_Normal
                    TakeoffFlightPath.Js1_Normal,
                    // AlignmentAllowanceForToraTodaInMeters: 0
                    0,
                    // AlignmentAllowanceForAsdaInMeters: 0
                    0,
                    // FixedGrossLevelOffHeightFlag: dg3_5
                    FixedGrossLevelOffHeightFlag.dg3_5,
                    // SelectedMaxComputationalWeightFlag: Off
                    SelectedMaxComputationalWeightFlag.Off,
                    // TakeoffThrustTimeLimit: Max
                    TakeoffThrustTimeLimit.Max,
                    // ImprovedClimbRangeChoice: H0945
                    ImprovedClimbRangeChoice.H0945,
                    // OutputDistanceAdjustmentFlag: ASDA
                    OutputDistanceAdjustmentFlag.ASDA,
                    // LowestLimitOrFixedGrossLevelOffHeightType: H35
                    LowestLimitOrFixedGrossLevelOffHeightType.H35,
                    // DividedClimbRunwayLimitedWeightFlag: Off
                    DividedClimbRunwayLimitedWeightFlag.Off,
                    // AccountForContaminantDragDuringRtoOperation: Account
                    AccountForContaminantDragDuringRtoOperation.Account,
                    null,
                    null,
                    null,
                    // LowestLimitGrossLevelOffHeightInFeet: 400
                    400,
                    null,
                    null,
                    null,
                    null,
                    0,
                    null,
                    null,
                    // ForwardCenterOfGravityPositionLimitFlag4: Off
                    ForwardCenterOfGravityPositionLimitFlag4.Off,
                    null,
                    null,
                    // DryCheckDeactivation: Off
                    DryCheckDeactivation.Off,
                    // UseMfrRecommendedAlignmentDistancesFlag: BeforeRoto_SimilarToMfrEnd
                    UseMfrRecommendedAlignmentDistancesFlag.BeforeRoto_SimilarToMfrEnd,
                    // AssumedTemperatureMaxThrustPowerReduction: Max1_38_25_BelowThermal
                    AssumedTemperatureMaxThrustPowerReduction.Max1_38_25_BelowThermal,
                    // MaxUsableAssumedTemperatureCalculation: Max1_19_30mIAS
                    MaxUsableAssumedTemperatureCalculation.Max1_19_30mIAS
                ), autoSave: true);

            // This row differs from the first in AcType and EngineType, and in setting
            // DeratedTakeoffThrustLevelOfB24 to Suppressed in the second slot after
            // LowestLimitGrossLevelOffHeightInFeet.
            await _poptRepository.InsertAsync(
                new Popt(
                    _guidGenerator.Create(),
                    // AcType: B787_8
                    AcType.B787_8,
                    // EngineType: B780_TRENTBEK180_PW4090_Derate1_customer
                    EngineType.B780_TRENTBEK180_PW4090_Derate1_customer,
                    // V1VrRangeChoice: V1VrRange2
                    V1VrRangeChoice.V1VrRange2,
                    // V1VrChoice: Vrm
                    V1VrChoice.Vrm,
                    // ImprovedClimbChoice: Dig6
                    ImprovedClimbChoice.Dig6,
                    // ImprovedClimbValue: 0
                    0,
                    // TakeoffFlightPath: Js1_Normal
                    TakeoffFlightPath.Js1_Normal,
                    // AlignmentAllowanceForToraTodaInMeters: 0
                    0,
                    // AlignmentAllowanceForAsdaInMeters: 0
                    0,
                    // FixedGrossLevelOffHeightFlag: dg3_5
                    FixedGrossLevelOffHeightFlag.dg3_5,
                    // SelectedMaxComputationalWeightFlag: Off
                    SelectedMaxComputationalWeightFlag.Off,
                    // TakeoffThrustTimeLimit: Max
                    TakeoffThrustTimeLimit.Max,
                    // ImprovedClimbRangeChoice: H0945
                    ImprovedClimbRangeChoice.H0945,
                    // OutputDistanceAdjustmentFlag: ASDA
                    OutputDistanceAdjustmentFlag.ASDA,
                    // LowestLimitOrFixedGrossLevelOffHeightType: H35
                    LowestLimitOrFixedGrossLevelOffHeightType.H35,
                    // DividedClimbRunwayLimitedWeightFlag: Off
                    DividedClimbRunwayLimitedWeightFlag.Off,
                    // AccountForContaminantDragDuringRtoOperation: Account
                    AccountForContaminantDragDuringRtoOperation.Account,
                    null,
                    null,
                    null,
                    // LowestLimitGrossLevelOffHeightInFeet: 400
                    400,
                    null,
                    // DeratedTakeoffThrustLevelOfB24: Suppressed
                    DeratedTakeoffThrustLevelOfB24.Suppressed,
                    null,
                    null,
                    0,
                    null,
                    null,
                    // ForwardCenterOfGravityPositionLimitFlag4: Off
                    ForwardCenterOfGravityPositionLimitFlag4.Off,
                    null,
                    null,
                    // DryCheckDeactivation: Off
                    DryCheckDeactivation.Off,
                    // UseMfrRecommendedAlignmentDistancesFlag: BeforeRoto_SimilarToMfrEnd
                    UseMfrRecommendedAlignmentDistancesFlag.BeforeRoto_SimilarToMfrEnd,
                    // AssumedTemperatureMaxThrustPowerReduction: Max1_38_25_BelowThermal
                    AssumedTemperatureMaxThrustPowerReduction.Max1_38_25_BelowThermal,
                    // MaxUsableAssumedTemperatureCalculation: Max1_19_30mIAS
                    MaxUsableAssumedTemperatureCalculation.Max1_19_30mIAS
                ), autoSave: true);

            // Third row: it keeps AcType B787_8 from the second row but uses the Derate2 customer
            // engine. The Suppressed value moves from the DeratedTakeoffThrustLevelOfB24 slot to
            // the DeratedTakeoffThrustLevelOfB24A slot, which is the third slot after
            // LowestLimitGrossLevelOffHeightInFeet. The second slot is left null, and the bare 0
            // still follows one null later.
            await _poptRepository.InsertAsync(
                new Popt(
                    _guidGenerator.Create(),
                    // AcType: B787_8
                    AcType.B787_8,
                    // EngineType: B780_TRENTBEK180_PW4090_Derate2_customer
                    EngineType.B780_TRENTBEK180_PW4090_Derate2_customer,
                    // V1VrRangeChoice: V1VrRange2
                    V1VrRangeChoice.V1VrRange2,
                    // V1VrChoice: Vrm
                    V1VrChoice.Vrm,
                    // ImprovedClimbChoice: Dig6
                    ImprovedClimbChoice.Dig6,
                    // ImprovedClimbValue: 0
                    0,
                    // TakeoffFlightPath: Js1_Normal
                    TakeoffFlightPath.Js1_Normal,
                    // AlignmentAllowanceForToraTodaInMeters: 0
                    0,
                    // AlignmentAllowanceForAsdaInMeters: 0
                    0,
                    // FixedGrossLevelOffHeightFlag: dg3_5
                    FixedGrossLevelOffHeightFlag.dg3_5,
                    // SelectedMaxComputationalWeightFlag: Off
                    SelectedMaxComputationalWeightFlag.Off,
                    // TakeoffThrustTimeLimit: Max
                    TakeoffThrustTimeLimit.Max,
                    // ImprovedClimbRangeChoice: H0945
                    ImprovedClimbRangeChoice.H0945,
                    // OutputDistanceAdjustmentFlag: ASDA
                    OutputDistanceAdjustmentFlag.ASDA,
                    // LowestLimitOrFixedGrossLevelOffHeightType: H35
                    LowestLimitOrFixedGrossLevelOffHeightType.H35,
                    // DividedClimbRunwayLimitedWeightFlag: Off
                    DividedClimbRunwayLimitedWeightFlag.Off,
                    // AccountForContaminantDragDuringRtoOperation: Account
                    AccountForContaminantDragDuringRtoOperation.Account,
                    null,
                    null,
                    null,
                    // LowestLimitGrossLevelOffHeightInFeet: 400
                    400,
                    null,
                    null,
                    // DeratedTakeoffThrustLevelOfB24A: Suppressed
                    DeratedTakeoffThrustLevelOfB24A.Suppressed,
                    null,
                    0,
                    null,
                    null,
                    // ForwardCenterOfGravityPositionLimitFlag4: Off
                    ForwardCenterOfGravityPositionLimitFlag4.Off,
                    null,
                    null,
                    // DryCheckDeactivation: Off
                    DryCheckDeactivation.Off,
                    // UseMfrRecommendedAlignmentDistancesFlag: BeforeRoto_SimilarToMfrEnd
                    UseMfrRecommendedAlignmentDistancesFlag.BeforeRoto_SimilarToMfrEnd,
                    // AssumedTemperatureMaxThrustPowerReduction: Max1_38_25_BelowThermal
                    AssumedTemperatureMaxThrustPowerReduction.Max1_38_25_BelowThermal,
                    // MaxUsableAssumedTemperatureCalculation: Max1_19_30mIAS
                    MaxUsableAssumedTemperatureCalculation.Max1_19_30mIAS
                ), autoSave: true);

            // Fourth row: it repeats the third row's settings, the Suppressed B24A slot included,
            // but for AcType B787_9 with the B781_19_GEnx_1B_62_websiteName engine. If this insert
            // fails, the first three rows stay saved and the emptiness guard blocks any later
            // retry.
            await _poptRepository.InsertAsync(
                new Popt(
                    _guidGenerator.Create(),
                    // AcType: B787_9
                    AcType.B787_9,
                    // EngineType: B781_19_GEnx_1B_62_websiteName
                    EngineType.B781_19_GEnx_1B_62_websiteName,
                    // V1VrRangeChoice: V1VrRange2
                    V1VrRangeChoice.V1VrRange2,
                    // V1VrChoice: Vrm
                    V1VrChoice.Vrm,
                    // ImprovedClimbChoice: Dig6
                    ImprovedClimbChoice.Dig6,
                    // ImprovedClimbValue: 0
                    0,
                    // TakeoffFlightPath: Js1_Normal
                    TakeoffFlightPath.Js1_Normal,
                    // AlignmentAllowanceForToraTodaInMeters: 0
                    0,
                    // AlignmentAllowanceForAsdaInMeters: 0
                    0,
                    // FixedGrossLevelOffHeightFlag: dg3_5
                    FixedGrossLevelOffHeightFlag.dg3_5,
                    // SelectedMaxComputationalWeightFlag: Off
                    SelectedMaxComputationalWeightFlag.Off,
                    // TakeoffThrustTimeLimit: Max
                    TakeoffThrustTimeLimit.Max,
                    // ImprovedClimbRangeChoice: H0945
                    ImprovedClimbRangeChoice.H0945,
                    // OutputDistanceAdjustmentFlag: ASDA
                    OutputDistanceAdjustmentFlag.ASDA,
                    // LowestLimitOrFixedGrossLevelOffHeightType: H35
                    LowestLimitOrFixedGrossLevelOffHeightType.H35,
                    // DividedClimbRunwayLimitedWeightFlag: Off
                    DividedClimbRunwayLimitedWeightFlag.Off,
                    // AccountForContaminantDragDuringRtoOperation: Account
                    AccountForContaminantDragDuringRtoOperation.Account,
                    null,
                    null,
                    null,
                    // LowestLimitGrossLevelOffHeightInFeet: 400
                    400,
                    null,
                    null,
                    // DeratedTakeoffThrustLevelOfB24A: Suppressed
                    DeratedTakeoffThrustLevelOfB24A.Suppressed,
                    null,
                    0,
                    null,
                    null,
                    // ForwardCenterOfGravityPositionLimitFlag4: Off
                    ForwardCenterOfGravityPositionLimitFlag4.Off,
                    null,
                    null,
                    // DryCheckDeactivation: Off
                    DryCheckDeactivation.Off,
                    // UseMfrRecommendedAlignmentDistancesFlag: BeforeRoto_SimilarToMfrEnd
                    UseMfrRecommendedAlignmentDistancesFlag.BeforeRoto_SimilarToMfrEnd,
                    // AssumedTemperatureMaxThrustPowerReduction: Max1_38_25_BelowThermal
                    AssumedTemperatureMaxThrustPowerReduction.Max1_38_25_BelowThermal,
                    // MaxUsableAssumedTemperatureCalculation: Max1_19_30mIAS
                    MaxUsableAssumedTemperatureCalculation.Max1_19_30mIAS
                ), autoSave: true);
        }
    }
}

/*
 * Seeds the Confl repository with four preset records for one tenant, but only when that tenant
 * has no Confl rows yet. SeedAsync switches the ambient tenant to the one named in the context and
 * checks for any existing row. If none is found, it inserts each record with a freshly generated
 * id and asks for an immediate save. All four records share every setting except aircraft type and
 * engine type, so those two values are what tell them apart. The class is registered as transient
 * through ITransientDependency.
 */
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Landing;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Guids;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapBoeing.Data;

internal class ConflsDataSeeder : ITransientDependency
{
    private readonly IConflRepository _conflRepository;
    private readonly ICurrentTenant _currentTenant;
    /// <summary>
    /// Produces each new Confl id through the framework's configured Guid generator.
    /// </summary>
    private readonly IGuidGenerator _guidGenerator;

    public ConflsDataSeeder(
        IConflRepository conflRepository,
        ICurrentTenant currentTenant,
        IGuidGenerator guidGenerator)
    {
        _conflRepository = conflRepository;
        _currentTenant = currentTenant;
        _guidGenerator = guidGenerator;
    }

    /// <summary>
    /// A null context is accepted: the null-conditional yields a null tenant id, which targets the
    /// host side. The method returns without writing as soon as any row is visible.
    /// </summary>
    public virtual async Task SeedAsync(DataSeedContext context)
    {
        // Change returns a disposable scope, so leaving the using block restores whichever tenant
        // was current before, even when an insert throws.
        using (_currentTenant.Change(context?.TenantId))
        {
            // The check runs inside the tenant scope, so it counts rows as seen under that tenant.
            // A single existing row of any kind skips all four inserts, so a partly seeded set is
            // never topped up.
            if (await _conflRepository.AnyAsync())
            {
                return;
            }

            // The trailing true is autoSave, which asks the repository to save each entity right
            // away instead of waiting for the unit of work to complete.
            await _conflRepository.InsertAsync(
                new Confl(
                    _guidGenerator.Create(), AcType.EFR, EngineType.EnhancedCfm56_7, 
                    ApproachClimbFlapPosition.PositionNo15, AirConditioning2.EitherStateOn, AntiIcing3.BothEngineAntiIcingOffWingHeatingForAllFlight, GroundSpoilers.Auto, 
                    AntiSkid.On, ThrustReverseCredit.Credit, LandingGearPositionForApproachLandingAndGoAround.Down, 
                    PowerManagementSystem.Normal, AutoBrakesChoice.Manual, LandingCategoryChoice.Nominal,
                    ResidualIceAccretion.Negligible, 1, LandingFlapPosition3.PositionNo30, LandingFlapPosition4.PositionNo30,
                    ReverseThrustLevelSelection.MaximumRTO), true);
            // Same settings as the first record; only the pair differs, here EFW with
            // SoftenedCfm56_7.
            await _conflRepository.InsertAsync(
                new Confl(
                    _guidGenerator.Create(), AcType.EFW, EngineType.SoftenedCfm56_7,
                    ApproachClimbFlapPosition.PositionNo15, AirConditioning2.EitherStateOn, AntiIcing3.BothEngineAntiIcingOffWingHeatingForAllFlight, GroundSpoilers.Auto,
                    AntiSkid.On, ThrustReverseCredit.Credit, LandingGearPositionForApproachLandingAndGoAround.Down,
                    PowerManagementSystem.Normal, AutoBrakesChoice.Manual, LandingCategoryChoice.Nominal,
                    ResidualIceAccretion.Negligible, 1, LandingFlapPosition3.PositionNo30, LandingFlapPosition4.PositionNo30,
                    ReverseThrustLevelSelection.MaximumRTO), true);
            // A second EFW record, paired with Cfm56_5, so AcType alone does not identify a seeded
            // row.
            await _conflRepository.InsertAsync(
                new Confl(
                    _guidGenerator.Create(), AcType.EFW, EngineType.Cfm56_5,
                    ApproachClimbFlapPosition.PositionNo15, AirConditioning2.EitherStateOn, AntiIcing3.BothEngineAntiIcingOffWingHeatingForAllFlight, GroundSpoilers.Auto,
                    AntiSkid.On, ThrustReverseCredit.Credit, LandingGearPositionForApproachLandingAndGoAround.Down,
                    PowerManagementSystem.Normal, AutoBrakesChoice.Manual, LandingCategoryChoice.Nominal,
                    ResidualIceAccretion.Negligible, 1, LandingFlapPosition3.PositionNo30, LandingFlapPosition4.PositionNo30,
                    ReverseThrustLevelSelection.MaximumRTO), true);
            // Last preset: BDF with Cfm56_7, again with the shared settings.
            await _conflRepository.InsertAsync(
                new Confl(
                    _guidGenerator.Create(), AcType.BDF, EngineType.Cfm56_7,
                    ApproachClimbFlapPosition.PositionNo15, AirConditioning2.EitherStateOn, AntiIcing3.BothEngineAntiIcingOffWingHeatingForAllFlight, GroundSpoilers.Auto,
                    AntiSkid.On, ThrustReverseCredit.Credit, LandingGearPositionForApproachLandingAndGoAround.Down,
                    PowerManagementSystem.Normal, AutoBrakesChoice.Manual, LandingCategoryChoice.Nominal,
                    ResidualIceAccretion.Negligible, 1, LandingFlapPosition3.PositionNo30, LandingFlapPosition4.PositionNo30,
                    ReverseThrustLevelSelection.MaximumRTO), true);
        }
    }
}

/*
 * Seeds the Conf repository with four preset records for one tenant when that tenant has none yet.
 * It follows the same steps as the Confl seeder: switch tenant from the context, return on any
 * existing row, then insert with generated ids and immediate save. The first record supplies
 * twenty-five constructor arguments covering takeoff, approach-climb and landing settings. The
 * other three pass fourteen arguments, ending with an AntiIcing4 value.
 */
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Takeoff;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Guids;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapBoeing.Data;

internal class ConfsDataSeeder : ITransientDependency
{
    private readonly IConfRepository _confRepository;
    private readonly ICurrentTenant _currentTenant;
    private readonly IGuidGenerator _guidGenerator;

    public ConfsDataSeeder(
        IConfRepository confRepository,
        ICurrentTenant currentTenant,
        IGuidGenerator guidGenerator)
    {
        _confRepository = confRepository;
        _currentTenant = currentTenant;
        _guidGenerator = guidGenerator;
    }

    /// <summary>
    /// Runs the whole seed under the context's tenant, or the host when the context or its TenantId
    /// is null.
    /// </summary>
    public virtual async Task SeedAsync(DataSeedContext context)
    {
        // Disposing the scope puts back the previous tenant once seeding ends or fails.
        using (_currentTenant.Change(context?.TenantId))
        {
            // Any visible row skips all four inserts, so repeated calls for the same tenant add
            // nothing.
            if (await _confRepository.AnyAsync())
            {
                return;
            }

            // The only full record: its thirteenth argument is an AntiIcing3 value with null in
            // the fourteenth, and it goes on to tire speed, tailskid, a numeric 66000 and the FMC
            // and flap-door settings.
            await _confRepository.InsertAsync(
                new Conf(
                    _guidGenerator.Create(), AcType.EFR, EngineType.EnhancedCfm56_7, 
                    SlatFlapChoice.Choice1, AirConditioning3.EitherStateOn, AntiSkid.On, 
                    ThrustReverseCredit.Credit, LandingGearPositionAfterFirstSegment.Up, PowerManagementSystem.Normal, 
                    TakeoffFlapPosition.PositionNo1, TakeoffFlapPosition.PositionNo25, null, 
                    AntiIcing3.BothEngineAntiIcingOffWingHeatingForAllFlight, null, TireSpeed.Mph225,
                    ApproachClimbFlapPosition.PositionNo15, AirConditioning2.EitherStateOn, AntiIcing3.BothEngineAntiIcingOffWingHeatingForAllFlight,
                    TailskidConfiguration.Standard, LandingFlapPosition4.PositionNo30, 66000, ApproachClimbSpeedFlag2.Off, null,
                    FlightManagementComputerConfiguration.Standard, FlapCutoutRestorationDoors.NotInstalled), true);
            // Here the thirteenth argument is null and the fourteenth is
            // AntiIcing4.OffWingHeating, the reverse of the first record's anti-icing pair.
            await _confRepository.InsertAsync(
                new Conf(
                    _guidGenerator.Create(), AcType.EFW, EngineType.SoftenedCfm56_7,
                    SlatFlapChoice.Choice1, AirConditioning3.EitherStateOn, AntiSkid.On,
                    ThrustReverseCredit.Credit, LandingGearPositionAfterFirstSegment.Up, PowerManagementSystem.Normal,
                    TakeoffFlapPosition.PositionNo1, TakeoffFlapPosition.PositionNo25, null,
                    null, AntiIcing4.OffWingHeating), true);
            // Matches the previous record except for the engine, Cfm56_5 instead of
            // SoftenedCfm56_7, under the same EFW type.
            await _confRepository.InsertAsync(
                new Conf(
                    _guidGenerator.Create(), AcType.EFW, EngineType.Cfm56_5,
                    SlatFlapChoice.Choice1, AirConditioning3.EitherStateOn, AntiSkid.On,
                    ThrustReverseCredit.Credit, LandingGearPositionAfterFirstSegment.Up, PowerManagementSystem.Normal,
                    TakeoffFlapPosition.PositionNo1, TakeoffFlapPosition.PositionNo25, null,
                    null, AntiIcing4.OffWingHeating), true);
            // BDF with Cfm56_7 uses the same short argument list as the two EFW records.
            await _confRepository.InsertAsync(
                new Conf(
                    _guidGenerator.Create(), AcType.BDF, EngineType.Cfm56_7,
                    SlatFlapChoice.Choice1, AirConditioning3.EitherStateOn, AntiSkid.On,
                    ThrustReverseCredit.Credit, LandingGearPositionAfterFirstSegment.Up, PowerManagementSystem.Normal,
                    TakeoffFlapPosition.PositionNo1, TakeoffFlapPosition.PositionNo25, null,
                    null, AntiIcing4.OffWingHeating), true);
        }
    }
}

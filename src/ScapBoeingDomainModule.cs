/*
 * Declares the module's dependencies and registers AutoMapper mapping and object comparison for
 * this assembly.
 */
using Microsoft.Extensions.DependencyInjection;
using IxbeRio.AirportManagement;
using IxbeRio.DataSeederPro;
using IxbeRio.EntitySnapshot;
using IxbeRio.ObjectsComparer;
using IxbeRio.ScapCommon;
using Volo.Abp.AutoMapper;
using Volo.Abp.Caching;
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// ABP initializes every listed module before this one, so their services are available in
/// ConfigureServices.
/// </summary>
[DependsOn(
    typeof(AbpDddDomainModule),
    typeof(AbpAutoMapperModule),
    typeof(AbpCachingModule),
    typeof(ScapCommonDomainModule),
    typeof(ObjectsComparerModule),
    typeof(DataSeederProAbstractionModule),
    typeof(EntitySnapshotModule),
    typeof(AirportManagementDomainSharedModule),
    typeof(ScapBoeingDomainSharedModule)
)]
public class ScapBoeingDomainModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAutoMapperObjectMapper<ScapBoeingDomainModule>();
        // AddMaps picks up this assembly's AutoMapper profiles; validate: false skips
        // configuration validation, so profiles with unmapped members still load.
        Configure<AbpAutoMapperOptions>(options => { options.AddMaps<ScapBoeingDomainModule>(validate: false); });
        context.Services.AddObjectsComparer<ScapBoeingDomainModule>();
    }
}

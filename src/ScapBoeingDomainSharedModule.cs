using IxbeRio.ScapBoeing.Localization;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.VirtualFileSystem;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// Shared part of the module: the embedded files of this assembly and the
/// <see cref="ScapBoeingResource"/> texts.
/// </summary>
[DependsOn(typeof(AbpLocalizationModule))]
public class ScapBoeingDomainSharedModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            options.FileSets.AddEmbedded<ScapBoeingDomainSharedModule>();
        });

        Configure<AbpLocalizationOptions>(options =>
        {
            options.Resources
                .Add<ScapBoeingResource>("en")
                .AddVirtualJson("/Localization/ScapBoeing");
        });
    }
}

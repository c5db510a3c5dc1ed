// Replaces the module classes of the ABP packages that the registry does not serve (Volo.Abp.Ddd.Domain,
// .Caching, .AutoMapper, .Localization, ...): each depends on one stand-in module that registers
// every service of this project.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Localization;
using Volo.Abp.AutoMapper;
using Volo.Abp.BlobStoring;
using Volo.Abp.Caching;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Modularity;
using Volo.Abp.Settings;

namespace Volo.Abp
{
    /// <summary>
    /// Registers the open generic services (repositories, caches, blob containers, localizers),
    /// the in-memory distributed cache and the default object mapper. Once every module has
    /// configured its services, it collects the registered data seed contributors and setting
    /// definition providers, and makes the container set LazyServiceProvider on the services that
    /// have one (DomainService and others): ABP does both through Autofac.
    /// </summary>
    internal class AbpStandInModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            var services = context.Services;
            services.AddDistributedMemoryCache();
            services.TryAddTransient(typeof(IRepository<,>), typeof(InMemoryRepository<,>));
            services.TryAddSingleton(typeof(IDistributedCache<>), typeof(DistributedCache<>));
            services.TryAddSingleton(typeof(IDistributedCache<,>), typeof(DistributedCache<,>));
            services.TryAddTransient(typeof(IBlobContainer<>), typeof(BlobContainer<>));
            services.TryAddTransient(typeof(IStringLocalizer<>), typeof(StringLocalizer<>));
            services.AddAutoMapperObjectMapper();
        }

        public override void PostConfigureServices(ServiceConfigurationContext context)
        {
            var services = context.Services;
            var implementationTypes = services.Where(x => !x.IsKeyedService && x.ImplementationType != null)
                .Select(x => x.ImplementationType).Distinct().ToList();
            Configure<AbpDataSeedOptions>(options => options.Contributors.AddIfNotContains(
                implementationTypes.Where(typeof(IDataSeedContributor).IsAssignableFrom)));
            Configure<AbpSettingOptions>(options => options.DefinitionProviders.AddIfNotContains(
                implementationTypes.Where(typeof(ISettingDefinitionProvider).IsAssignableFrom)));

            for (var i = 0; i < services.Count; i++)
            {
                var descriptor = services[i];
                if (descriptor.IsKeyedService || descriptor.ImplementationType is not { IsGenericTypeDefinition: false } type)
                    continue;

                var property = type.GetProperty("LazyServiceProvider", BindingFlags.Public | BindingFlags.Instance);
                if (property?.PropertyType != typeof(IAbpLazyServiceProvider) || property.SetMethod is not { IsPublic: true })
                    continue;

                services[i] = ServiceDescriptor.Describe(descriptor.ServiceType, provider =>
                {
                    var instance = ActivatorUtilities.CreateInstance(provider, type);
                    property.SetValue(instance, provider.GetRequiredService<IAbpLazyServiceProvider>());
                    return instance;
                }, descriptor.Lifetime);
            }
        }
    }
}

namespace Volo.Abp.Domain
{
    [DependsOn(typeof(AbpStandInModule))]
    public class AbpDddDomainModule : AbpModule
    {
    }
}

namespace Volo.Abp.Caching
{
    [DependsOn(typeof(AbpStandInModule))]
    public class AbpCachingModule : AbpModule
    {
    }
}

namespace Volo.Abp.AutoMapper
{
    [DependsOn(typeof(AbpStandInModule))]
    public class AbpAutoMapperModule : AbpModule
    {
    }
}

namespace Volo.Abp.Localization
{
    [DependsOn(typeof(AbpStandInModule))]
    public class AbpLocalizationModule : AbpModule
    {
    }
}

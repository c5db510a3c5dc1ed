// Replaces the maker's ScapCommon module (not in this repository): its ABP module, which registers
// the SCAP case parsers of the application's modules.
using System;
using System.Linq;
using IxbeRio.ScapCommon.Scap.Parser;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace IxbeRio.ScapCommon;

[DependsOn(typeof(AbpDddDomainModule))]
public class ScapCommonDomainModule : AbpModule
{
    /// <summary>
    /// Registers every concrete <see cref="IScapCasesParser{TModule}"/> of the loaded module
    /// assemblies as transient, under that interface and under <see cref="IScapCasesParser"/>.
    /// </summary>
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var assemblies = context.Services.GetSingletonInstance<IModuleContainer>().Modules.Select(x => x.Assembly).Distinct();
        foreach (var type in assemblies.SelectMany(x => x.GetTypes()).Where(x => x.IsClass && !x.IsAbstract && !x.IsGenericTypeDefinition))
        {
            var interfaces = type.GetInterfaces()
                .Where(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IScapCasesParser<>)).ToList();
            if (interfaces.Count == 0) continue;
            foreach (var parserInterface in interfaces)
            {
                context.Services.TryAddTransient(parserInterface, type);
            }

            context.Services.TryAddEnumerable(ServiceDescriptor.Transient(typeof(IScapCasesParser), type));
        }
    }
}

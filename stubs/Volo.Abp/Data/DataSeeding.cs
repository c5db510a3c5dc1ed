// Replaces Volo.Abp.Data and the data part of Volo.Abp.ObjectExtending (ABP packages not served by
// the registry): extra properties of aggregate roots, and data seeding that runs every
// IDataSeedContributor the application registered.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Collections;
using Volo.Abp.DependencyInjection;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.Data;

[Serializable]
public class ExtraPropertyDictionary : Dictionary<string, object>
{
    public ExtraPropertyDictionary()
    {
    }

    public ExtraPropertyDictionary(IDictionary<string, object> dictionary) : base(dictionary)
    {
    }
}

public interface IHasExtraProperties
{
    ExtraPropertyDictionary ExtraProperties { get; }
}

public class DataSeedContext
{
    public Guid? TenantId { get; set; }

    public Dictionary<string, object> Properties { get; } = new();

    public object this[string name]
    {
        get => Properties.GetOrDefault(name);
        set => Properties[name] = value;
    }

    public DataSeedContext(Guid? tenantId = null)
    {
        TenantId = tenantId;
    }

    public virtual DataSeedContext WithProperty(string key, object value)
    {
        Properties[key] = value;
        return this;
    }
}

public interface IDataSeedContributor
{
    Task SeedAsync(DataSeedContext context);
}

public interface IDataSeeder
{
    Task SeedAsync(DataSeedContext context);
}

public static class DataSeederExtensions
{
    public static Task SeedAsync(this IDataSeeder seeder, Guid? tenantId = null)
        => seeder.SeedAsync(new DataSeedContext(tenantId));
}

/// <summary>
/// The contributor types found while the modules registered their services.
/// </summary>
public class AbpDataSeedOptions
{
    public ITypeList<IDataSeedContributor> Contributors { get; } = new TypeList<IDataSeedContributor>();
}

/// <summary>
/// Runs every contributor, in registration order, in one scope and under the context's tenant.
/// </summary>
public class DataSeeder : IDataSeeder, ITransientDependency
{
    private readonly AbpDataSeedOptions _options;
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly ICurrentTenant _currentTenant;

    public DataSeeder(IOptions<AbpDataSeedOptions> options, IServiceScopeFactory serviceScopeFactory,
        ICurrentTenant currentTenant)
    {
        _options = options.Value;
        _serviceScopeFactory = serviceScopeFactory;
        _currentTenant = currentTenant;
    }

    public virtual async Task SeedAsync(DataSeedContext context)
    {
        using (_currentTenant.Change(context.TenantId))
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            foreach (var contributorType in _options.Contributors)
            {
                var contributor = (IDataSeedContributor)scope.ServiceProvider.GetRequiredService(contributorType);
                await contributor.SeedAsync(context).ConfigureAwait(false);
            }
        }
    }
}

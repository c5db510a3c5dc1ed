// Replaces the maker's DataSeederPro module (not in this repository): answers ISampleSeeding from
// the application's configuration.
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Volo.Abp.DependencyInjection;

namespace IxbeRio.DataSeederPro.Sample;

/// <summary>
/// Reads <c>DataSeederPro:SeedSampleData</c> (true/false, default false), the same for the host and
/// every tenant.
/// </summary>
public class ConfigurationSampleSeeding : ISampleSeeding, ITransientDependency
{
    public const string SeedSampleDataKey = "DataSeederPro:SeedSampleData";

    private readonly IConfiguration _configuration;

    public ConfigurationSampleSeeding(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    public virtual Task<bool> ShouldSeedSampleDataAsync(Guid? tenantId)
    {
        return Task.FromResult(bool.TryParse(_configuration[SeedSampleDataKey], out var seed) && seed);
    }
}

// Replaces the maker's DataSeederPro module (not in this repository): whether sample data is seeded.
using System;
using System.Threading.Tasks;

namespace IxbeRio.DataSeederPro.Sample;

public interface ISampleSeeding
{
    /// <summary>
    /// True when sample data should be seeded for the tenant (null: the host).
    /// </summary>
    Task<bool> ShouldSeedSampleDataAsync(Guid? tenantId);
}

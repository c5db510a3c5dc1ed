/*
 * Joins the framework's data seeding as a contributor. When the sample-seeding check allows it for
 * the context's tenant, it runs four table seeders one after another in a fixed order.
 */
using System.Threading.Tasks;
using IxbeRio.DataSeederPro.Sample;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;

namespace IxbeRio.ScapBoeing.Data;

internal class ScapDataSeedContributor : IDataSeedContributor, ITransientDependency
{
    private readonly ISampleSeeding _sampleSeeding;
    private readonly PoptsDataSeeder _poptsDataSeeder;
    private readonly ConfsDataSeeder _confsDataSeeder;
    private readonly PoptlsDataSeeder _poptlsDataSeeder;
    private readonly ConflsDataSeeder _conflsDataSeeder;

    public ScapDataSeedContributor(ISampleSeeding sampleSeeding, PoptsDataSeeder poptsDataSeeder, ConfsDataSeeder confsDataSeeder, PoptlsDataSeeder poptlsDataSeeder, ConflsDataSeeder conflsDataSeeder)
    {
        _sampleSeeding = sampleSeeding;
        _poptsDataSeeder = poptsDataSeeder;
        _confsDataSeeder = confsDataSeeder;
        _poptlsDataSeeder = poptlsDataSeeder;
        _conflsDataSeeder = conflsDataSeeder;
    }
    public async virtual Task SeedAsync(DataSeedContext context)
    {
        // A false answer skips all four seeders; a null context passes a null tenant Id to the
        // check.
        if (!await _sampleSeeding.ShouldSeedSampleDataAsync(context?.TenantId))
        {
            return;
        }
        
        // Each seeder is awaited before the next one starts, so an exception in one stops every
        // seeder after it; each keeps its own emptiness guard.
        await _poptsDataSeeder.SeedAsync(context);
        await _confsDataSeeder.SeedAsync(context);
        await _poptlsDataSeeder.SeedAsync(context);
        await _conflsDataSeeder.SeedAsync(context);
    }
}

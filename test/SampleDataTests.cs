using System;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Landing;
using IxbeRio.ScapBoeing.Takeoff;
using Volo.Abp.Data;
using Volo.Abp.MultiTenancy;
using Xunit;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// Job 13: sample data, with sample seeding on (here) and off (<see cref="SampleDataOffTests"/>).
/// </summary>
public class SampleDataTests : ScapBoeingTestBase
{
    protected virtual bool SeedSampleData => true;

    public override Task InitializeAsync()
    {
        Configuration["DataSeederPro:SeedSampleData"] = SeedSampleData ? "true" : "false";
        return base.InitializeAsync();
    }

    [Fact]
    public async Task Seeding_fills_the_empty_stores_of_the_tenant_once()
    {
        var tenantId = Guid.NewGuid();
        using (Get<ICurrentTenant>().Change(tenantId))
        {
            await Get<IConfManager>().CreateFromAsync(TestData.NewConf());
        }

        await Get<IDataSeeder>().SeedAsync(new DataSeedContext(tenantId));
        await Get<IDataSeeder>().SeedAsync(new DataSeedContext(tenantId));

        var seeded = SeedSampleData ? 4 : 0;
        Assert.Equal(new long[] { 1, seeded, seeded, seeded }, await CountAsync(tenantId));
        Assert.Equal(new long[] { 0, 0, 0, 0 }, await CountAsync(null));
    }

    /// <summary>
    /// The CONF, POPT, CONFL and POPTL rows of a tenant.
    /// </summary>
    private async Task<long[]> CountAsync(Guid? tenantId)
    {
        using (Get<ICurrentTenant>().Change(tenantId))
        {
            return
            [
                await Get<IConfRepository>().GetCountAsync(), await Get<IPoptRepository>().GetCountAsync(),
                await Get<IConflRepository>().GetCountAsync(), await Get<IPoptlRepository>().GetCountAsync()
            ];
        }
    }
}

/// <summary>
/// Job 13 with sample seeding off: nothing is added.
/// </summary>
public class SampleDataOffTests : SampleDataTests
{
    protected override bool SeedSampleData => false;
}

/*
 * Checks that the repositories' list and count queries apply text, flag, range and date filters,
 * sorting and paging together, and leave out deleted rows. Each test gets a fresh application with
 * sample seeding switched on. It creates its records through the domain managers, then reads them
 * back through the custom repository interfaces and compares remarks, ids, indexes or counts.
 * Local helper functions fill the query arguments a test does not vary, so each assertion changes
 * only the filters it is about.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Takeoff;
using IxbeRio.ScapBoeing.Version;
using Volo.Abp.Data;
using Volo.Abp.Domain.Repositories;
using Xunit;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// Job 14: the repositories' filtered, sorted and paged queries.
/// </summary>
public class RepositoryTests : ScapBoeingTestBase
{
    /// <summary>
    /// The setting must be written before base.InitializeAsync, because the base copies
    /// Configuration into the host configuration only when the application starts.
    /// </summary>
    public override Task InitializeAsync()
    {
        Configuration["DataSeederPro:SeedSampleData"] = "true";
        return base.InitializeAsync();
    }

    [Fact]
    public async Task Filters_Sorts_And_Pages_Program_Records()
    {
        // All four records are created enabled. Creating an enabled record turns the others off,
        // so only the last one, "EFR fleet", stays enabled.
        var manager = Get<IScapExecutableManager>();
        foreach (var (version, remark) in new[]
                 {
                     (ScapVersionConsts.B737_700W_Cfm56_7B24, "EFW fleet"),
                     (ScapVersionConsts.B737_700W_Cfm56_7B24A, "EFW fleet, retired"),
                     (ScapVersionConsts.B737_800W_Cfm56_7B26, "BDF fleet"),
                     (ScapVersionConsts.B737_8_Leap_1B28, "EFR fleet")
                 })
        {
            await manager.CreateAsync(true, version, "STAS.EXE", version, "LAND.EXE", remark);
        }

        var repository = Get<IScapExecutableRepository>();
        // Passes null for the second and fifth positional filters, which this test never uses, and
        // projects each row to its Remark so that order can be compared. The int.MaxValue default
        // means no paging.
        async Task<string[]> RemarksAsync(string filterText = null, bool? isEnabled = null, string stasVersion = null,
            string remark = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0) =>
            (await repository.GetListAsync(filterText, null, isEnabled, stasVersion, null, remark, sorting,
                maxResultCount, skipCount)).Select(x => x.Remark).ToArray();

        // With no sorting, the expected order is the reverse of creation order.
        Assert.Equal(new[] { "EFR fleet", "BDF fleet", "EFW fleet, retired", "EFW fleet" }, await RemarksAsync());
        // The text filter is expected to match only the two 7B24 records, and descending
        // StasVersion puts the retired one first.
        Assert.Equal(new[] { "EFW fleet, retired", "EFW fleet" }, await RemarksAsync("7B24", sorting: "StasVersion desc"));
        // Three records are disabled. In ascending StasVersion order, skipping one and taking one
        // leaves the retired record.
        Assert.Equal(new[] { "EFW fleet, retired" },
            await RemarksAsync("fleet", isEnabled: false, sorting: "StasVersion", maxResultCount: 1, skipCount: 1));
        // stasVersion works as a part match ("Leap"), and it combines with the flag to give the
        // one enabled record.
        Assert.Equal(new[] { "EFR fleet" }, await RemarksAsync(stasVersion: "Leap", isEnabled: true));
        Assert.Equal(new[] { "BDF fleet" }, await RemarksAsync(remark: "BDF"));
        // A filter that matches nothing gives an empty array, not null.
        Assert.Empty(await RemarksAsync("A320"));
    }

    /// <summary>
    /// For each filter set, the list length and the count must both equal the expected number of
    /// sample CONF rows.
    /// </summary>
    [Theory]
    [InlineData(null, null, null, 4)]
    [InlineData("EFW", null, null, 2)]
    [InlineData("Cfm56", null, null, 4)]
    [InlineData("Cfm56", AcType.EFW, null, 2)]
    [InlineData(null, AcType.EFW, EngineType.Cfm56_5, 1)]
    [InlineData("BD", null, EngineType.Cfm56_7, 1)]
    [InlineData(null, AcType.B777F, null, 0)]
    public async Task Count_Agrees_With_The_List(string? filterText, AcType? acType, EngineType? engineType, int expected)
    {
        // Seeds explicitly with a host context (no tenant), so the sample rows exist before the
        // queries.
        await Get<IDataSeeder>().SeedAsync(new DataSeedContext());
        var repository = Get<IConfRepository>();

        var list = await repository.GetListAsync(filterText, acType, engineType);
        Assert.Equal(expected, list.Count);
        Assert.Equal(expected, await repository.GetCountAsync(filterText, acType, engineType));
        // With maxResultCount 1, the page holds one row when any match and none otherwise;
        // Math.Min(4, 1) = 1 and Math.Min(0, 1) = 0.
        Assert.Equal(Math.Min(expected, 1), (await repository.GetListAsync(filterText, acType, engineType, "AcType", 1)).Count);
    }

    /// <summary>
    /// Index 1..4 has values 0.5, 1.0, 1.5, 2.0 and effective dates Jan 1, Mar 1, Jun 1, Sep 1.
    /// Only items 1 and 3 have due dates (Jun 30, Dec 31).
    /// </summary>
    [Fact]
    public async Task Min_And_Max_Are_Inclusive_And_Either_May_Be_Open()
    {
        var manager = Get<IAdvancedAircraftScapItemManager>();
        await manager.CreateAsync("B-1527", AdvancedScapArrayName.Popt, 1, 0.5, "alignment", new DateTime(2024, 1, 1), new DateTime(2024, 6, 30));
        await manager.CreateAsync("B-1527", AdvancedScapArrayName.Popt, 2, 1.0, "alignment", new DateTime(2024, 3, 1));
        await manager.CreateAsync("B-1527", AdvancedScapArrayName.Popt, 3, 1.5, "alignment", new DateTime(2024, 6, 1), new DateTime(2024, 12, 31));
        await manager.CreateAsync("B-1527", AdvancedScapArrayName.Popt, 4, 2.0, "alignment", new DateTime(2024, 9, 1));
        var repository = Get<IAdvancedAircraftScapItemRepository>();

        async Task AssertIndexesAsync(int[] expected, int? indexMin = null, int? indexMax = null, double? valueMin = null,
            double? valueMax = null, DateTime? effectiveTimeMin = null, DateTime? effectiveTimeMax = null,
            DateTime? dueTimeMax = null)
        {
            // Sorting by "Index" makes the row order fixed, so the sequence comparison does not
            // depend on storage order.
            var list = await repository.GetListAsync(null, "B-1527", AdvancedScapArrayName.Popt, indexMin, indexMax,
                valueMin, valueMax, null, effectiveTimeMin, effectiveTimeMax, null, dueTimeMax, "Index");
            Assert.Equal(expected, list.Select(x => x.Index));
            // The count must agree with the list for the same filters.
            Assert.Equal(expected.Length, await repository.GetCountAsync(null, "B-1527", AdvancedScapArrayName.Popt,
                indexMin, indexMax, valueMin, valueMax, null, effectiveTimeMin, effectiveTimeMax, null, dueTimeMax));
        }

        // Both bounds are inclusive, so 2 and 3 are kept.
        await AssertIndexesAsync(new[] { 2, 3 }, indexMin: 2, indexMax: 3);
        await AssertIndexesAsync(new[] { 3, 4 }, indexMin: 3);
        // The value 1.0 equals the bound and is kept.
        await AssertIndexesAsync(new[] { 1, 2 }, valueMax: 1.0);
        await AssertIndexesAsync(new[] { 2, 3 }, valueMin: 1.0, valueMax: 1.5);
        await AssertIndexesAsync(new[] { 2, 3 }, effectiveTimeMin: new DateTime(2024, 3, 1), effectiveTimeMax: new DateTime(2024, 6, 1));
        // Only item 1 qualifies. Items 2 and 4 have no due date and are not matched, and item 3 is
        // due after the bound.
        await AssertIndexesAsync(new[] { 1 }, dueTimeMax: new DateTime(2024, 6, 30));
        // Filters combine with AND. Items with index 3 or more have values 1.5 and 2.0, both above
        // 1.0, so nothing is left.
        await AssertIndexesAsync(Array.Empty<int>(), indexMin: 3, valueMax: 1.0);
    }

    [Fact]
    public async Task Soft_Deleted_Rows_Are_Hidden()
    {
        var version = ScapVersionConsts.B737_800W_Cfm56_7B26;
        var manager = Get<IScapExecutableManager>();
        // Both records are created disabled, so the enable rule cannot affect them.
        var kept = await manager.CreateAsync(false, version, "STAS.EXE", version, "LAND.EXE", "BDF fleet");
        var deleted = await manager.CreateAsync(false, version, "STAS.EXE", version, "LAND.EXE", "BDF fleet, old");
        var repository = Get<IScapExecutableRepository>();

        await repository.DeleteAsync(deleted.Id);

        // "BDF" matches both remarks, but only the kept record comes back.
        Assert.Equal(new[] { kept.Id }, (await repository.GetListAsync("BDF")).Select(x => x.Id));
        Assert.Equal(1, await repository.GetCountAsync("BDF"));
        // The generic repository counts one row too, so the deleted row is hidden there as well.
        Assert.Equal(1, await Get<IRepository<ScapExecutable, Guid>>().GetCountAsync());
        // FindAsync gives null for the deleted id instead of the row.
        Assert.Null(await repository.FindAsync(deleted.Id));
    }
}

/*
 * Checks the equality that the comparer factory gives for SCAP records and for the takeoff and
 * landing inputs built from them. For records only the settings count: id, tenant, audit and
 * deletion fields and extra properties are ignored, while one changed setting makes two records
 * unequal. For inputs, an extra SCAP item on one side is ignored, but a changed array item is not.
 */
using System;
using System.Threading.Tasks;
using IxbeRio.ObjectsComparer;
using IxbeRio.ScapBoeing.Landing;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Takeoff;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.MultiTenancy;
using Xunit;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// Job 16: the content comparers of src/ObjectsComparers, through the comparer factory.
/// </summary>
public class ObjectsComparerTests : ScapBoeingTestBase
{
    /// <summary>
    /// Each record kind gets its own factory and a change to one setting, and all kinds go through
    /// the same check.
    /// </summary>
    [Theory]
    [InlineData(nameof(Conf))]
    [InlineData(nameof(Popt))]
    [InlineData(nameof(Confl))]
    [InlineData(nameof(Poptl))]
    public Task Records_compare_by_their_settings_only(string kind) => kind switch
    {
        nameof(Conf) => CheckRecordAsync(() => TestData.NewConf(), x => x.AntiIcing3 = AntiIcing3.BothEngineAntiIcingOffWingHeatingForAllFlight),
        nameof(Popt) => CheckRecordAsync(() => TestData.NewPopt(), x => x.ImprovedClimbValue = 2),
        nameof(Confl) => CheckRecordAsync(() => TestData.NewConfl(), x => x.TireSpeed = TireSpeed.Mph225),
        _ => CheckRecordAsync(() => TestData.NewPoptl(), x => x.AirplaneCenterOfGravity = 20),
    };

    [Fact]
    public async Task Scap_inputs_compare_without_their_extra_items()
    {
        // Stores the four records of the test pair, so the managers below have records to build
        // the inputs from.
        await Get<IPoptManager>().CreateFromAsync(TestData.NewPopt());
        await Get<IConfManager>().CreateFromAsync(TestData.NewConf());
        await Get<IPoptlManager>().CreateFromAsync(TestData.NewPoptl());
        await Get<IConflManager>().CreateFromAsync(TestData.NewConfl());
        var takeoff = Get<ITakeoffManager>();
        var landing = Get<ILandingManager>();

        await CheckInputAsync(() => takeoff.GetProgramOptionsAsync(TestData.Ac, TestData.Engine, null, null, null), "POPT", 12);
        await CheckInputAsync(() => takeoff.GetAircraftConfigurationAsync(TestData.Ac, TestData.Engine, null, null, null), "CONF", 4);
        await CheckInputAsync(() => landing.GetProgramOptionsAsync(TestData.Ac, TestData.Engine, null, null, null), "POPTL", 31);
        await CheckInputAsync(() => landing.GetAircraftConfigurationAsync(TestData.Ac, TestData.Engine, null, null, null), "CONFL", 39);
    }

    /// <summary>
    /// A stored record (id, tenant, audit fields and extra properties set) against a new one with
    /// the same settings, then with <paramref name="change"/> applied to the new one.
    /// </summary>
    private async Task CheckRecordAsync<T>(Func<T> create, Action<T> change) where T : FullAuditedAggregateRoot<Guid>, IMultiTenant
    {
        // The stored record comes from the same factory as the fresh one, so any difference can
        // only come from the repository steps.
        var stored = create();
        var repository = Get<IRepository<T, Guid>>();
        // Inserting, updating and deleting under a new tenant fill the tenant id and the audit
        // fields and mark the record deleted, as the next assertion confirms. The deleted object
        // is still used in the comparison.
        using (Get<ICurrentTenant>().Change(Guid.NewGuid()))
        {
            await repository.InsertAsync(stored);
            await repository.UpdateAsync(stored);
            await repository.DeleteAsync(stored);
        }

        stored.ExtraProperties["Note"] = "stored";
        Assert.True(stored.TenantId != null && stored.LastModificationTime != null && stored.IsDeleted);

        var comparer = Get<IObjectsComparerFactory>();
        var record = create();
        // The records are equal despite all those fields, so the comparer looks past them.
        Assert.True(comparer.IsEqual(record, stored));
        change(record);
        Assert.False(comparer.IsEqual(record, stored));
    }

    /// <summary>
    /// Two reads of the same input: equal with an extra item on one, unequal once its item
    /// <paramref name="index"/> is set to 0.
    /// </summary>
    private async Task CheckInputAsync<T>(Func<Task<T>> read, string arrayName, int index) where T : class, IHasScapItems
    {
        var comparer = Get<IObjectsComparerFactory>();
        var first = await read();
        var second = await read();
        // An extra ScapItem on the second read alone still leaves the two inputs equal.
        second.ScapItems.Add(new ScapItem(99, 1));
        Assert.True(comparer.IsEqual(first, second));

        // Setting the given index of the named array to 0 changes a compared value, so the inputs
        // then differ.
        second.WithArrayItem(arrayName, index, 0);
        Assert.False(comparer.IsEqual(first, second));
    }
}

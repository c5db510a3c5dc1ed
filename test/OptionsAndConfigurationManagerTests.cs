/*
 * Checks the managers of the CONF, POPT, CONFL and POPTL records of the test pair through one
 * shared sequence. A record can be created only once, and an update that changes nothing leaves it
 * untouched. A changed update or a delete keeps the earlier values in snapshots, so a read at a
 * past time returns the record as it stood then. NowBetweenTicksAsync supplies those past times.
 */
using System;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Landing;
using IxbeRio.ScapBoeing.Landing.Caching;
using IxbeRio.ScapBoeing.Scap;
using IxbeRio.ScapBoeing.Takeoff;
using IxbeRio.ScapBoeing.Takeoff.Caching;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Timing;
using Xunit;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// Jobs 3-6: the CONF, POPT, CONFL and POPTL records of a type pair and their history.
/// </summary>
public class OptionsAndConfigurationManagerTests : ScapBoeingTestBase
{
    [Fact]
    public async Task Conf_is_created_once_and_keeps_its_history()
    {
        var manager = Get<IConfManager>();
        // The bool picks the settings: false repeats the values of the create, and true gives the
        // changed ones.
        await CheckAsync<Conf, ConfSnapshot, ConfCacheItem>("Takeoff aircraft configuration",
            () => manager.CreateFromAsync(TestData.NewConf()),
            (id, changed) => manager.UpdateFromAsync(id, TestData.NewConf(changed ? AirConditioning3.Off : AirConditioning3.EitherStateOn)),
            manager.DeleteAsync,
            time => manager.GetConfAsync(TestData.Ac, TestData.Engine, time), x => x.AirConditioning,
            AirConditioning3.EitherStateOn, AirConditioning3.Off);
    }

    [Fact]
    public async Task Popt_is_created_once_and_keeps_its_history()
    {
        var manager = Get<IPoptManager>();
        await CheckAsync<Popt, PoptSnapshot, PoptCacheItem>("Takeoff program options",
            () => manager.CreateFromAsync(TestData.NewPopt()),
            (id, changed) => manager.UpdateFromAsync(id, TestData.NewPopt(changed ? 7 : 3)),
            manager.DeleteAsync,
            time => manager.GetPoptAsync(TestData.Ac, TestData.Engine, time), x => x.AlignmentAllowanceForToraTodaInMeters,
            3.0, 7.0);

        // The shared check has deleted its record by now, so a new create is allowed.
        var popt = await manager.CreateFromAsync(TestData.NewPopt());
        var withoutAlignmentFlag = TestData.NewPopt(7);
        withoutAlignmentFlag.UseMfrRecommendedAlignmentDistancesFlag = null;
        // A null alignment flag is stored as null, not replaced with another value.
        Assert.Null((await manager.UpdateFromAsync(popt.Id, withoutAlignmentFlag)).UseMfrRecommendedAlignmentDistancesFlag);
    }

    [Fact]
    public async Task Confl_is_created_once_and_keeps_its_history()
    {
        var manager = Get<IConflManager>();
        await CheckAsync<Confl, ConflSnapshot, ConflCacheItem>("Landing aircraft configuration",
            () => manager.CreateFromAsync(TestData.NewConfl()),
            (id, changed) => manager.UpdateFromAsync(id, TestData.NewConfl(changed ? 1.5 : 1)),
            manager.DeleteAsync,
            time => manager.GetConflAsync(TestData.Ac, TestData.Engine, time), x => x.AutoLandContaminatedDistanceFactor,
            1.0, 1.5);
    }

    [Fact]
    public async Task Poptl_is_created_once_and_keeps_its_history()
    {
        var manager = Get<IPoptlManager>();
        await CheckAsync<Poptl, PoptlSnapshot, PoptlCacheItem>("Landing program options",
            () => manager.CreateFromAsync(TestData.NewPoptl(20)),
            (id, changed) => manager.UpdateFromAsync(id, TestData.NewPoptl(changed ? 25 : 20)),
            manager.DeleteAsync,
            time => manager.GetPoptlAsync(TestData.Ac, TestData.Engine, time), x => x.AirplaneCenterOfGravity,
            20.0, 25.0);
    }

    /// <summary>
    /// Create, refused second create, unchanged update, changed update and delete, reading the
    /// record (null when none answers) now and at times between them: the values of a time come
    /// back whole, whether from the record or from its history.
    /// </summary>
    private async Task CheckAsync<TEntity, TSnapshot, TItem>(string entityText, Func<Task<TEntity>> create,
        Func<Guid, bool, Task<TEntity>> update, Func<Guid, Task> delete, Func<DateTime?, Task<TItem>> read,
        Func<TItem, object> setting, object oldValue, object newValue)
        where TEntity : FullAuditedAggregateRoot<Guid>
        where TSnapshot : class, IEntity<Guid>
    {
        var snapshots = Get<IRepository<TSnapshot, Guid>>();
        var entity = await create();

        // A second create for the same pair throws, and the entity text appears in its message.
        var error = await Assert.ThrowsAsync<UserFriendlyException>(create);
        Assert.Equal($"{entityText} already exists.", error.Message);

        // An update with the same values sets no modification time and still leaves a single
        // snapshot.
        Assert.Null((await update(entity.Id, false)).LastModificationTime);
        Assert.Equal(1, await snapshots.GetCountAsync());
        var created = await read(null);
        Assert.Equal(oldValue, setting(created));

        var beforeUpdate = await NowBetweenTicksAsync();
        Assert.NotNull((await update(entity.Id, true)).LastModificationTime);
        var updated = await read(null);
        Assert.Equal(newValue, setting(updated));
        // A read at a time before the update must return the created values whole, taken from
        // history.
        Assert.Equivalent(created, await read(beforeUpdate), strict: true);

        var beforeDelete = await NowBetweenTicksAsync();
        await delete(entity.Id);
        // After the delete nothing answers a current read, but both earlier times still return
        // their values, and a time after the delete gives null.
        Assert.Null(await read(null));
        Assert.Equivalent(updated, await read(beforeDelete), strict: true);
        Assert.Equivalent(created, await read(beforeUpdate), strict: true);
        Assert.Null(await read(Get<IClock>().Now));
    }

    /// <summary>
    /// The clock's time, with a few milliseconds before and after it so no write shares it.
    /// </summary>
    private async Task<DateTime> NowBetweenTicksAsync()
    {
        // The waits keep the returned time apart from the writes before and after it, so a read at
        // that time falls clearly between them.
        await Task.Delay(10);
        var now = Get<IClock>().Now;
        await Task.Delay(10);
        return now;
    }
}

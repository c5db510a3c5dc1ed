/*
 * Checks the manager of advanced aircraft SCAP items. Each item is kept per registration, array
 * name and index, and has a value and a window that runs from an effective time to an optional due
 * time. A create or update is refused with ScapBoeing:010003 when its window overlaps another item
 * with the same registration, array and index. The list the manager returns for each registration
 * and array is cached, and it is reloaded after the manager writes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Xunit;

namespace IxbeRio.ScapBoeing;

/// <summary>
/// Job 7: registration overrides and their windows.
/// </summary>
public class AdvancedAircraftScapItemManagerTests : ScapBoeingTestBase
{
    private const string Reg = "B-1234";

    /// <summary>
    /// Counts days from 1 January 2024, so Day(10) is 11 January. Null stays null and is passed as
    /// a due time with no end.
    /// </summary>
    private static DateTime? Day(int? day) => day == null ? null : new DateTime(2024, 1, 1).AddDays(day.Value);

    /// <summary>
    /// The existing item runs from day 10 to existingDue, and the rows show that both bounds count.
    /// A new window of 20–25 against 10–20 overlaps on the one shared day, and so does 1–10.
    /// Windows of 21–open and 1–9 do not overlap. An open existing item also collides with 30–31.
    /// </summary>
    [Theory]
    [InlineData(20, 20, 25, true)]
    [InlineData(20, 1, 10, true)]
    [InlineData(20, 12, 15, true)]
    [InlineData(20, 1, null, true)]
    [InlineData(20, 21, null, false)]
    [InlineData(20, 1, 9, false)]
    [InlineData(null, 30, 31, true)]
    [InlineData(null, 1, 9, false)]
    public async Task Create_refuses_an_overlapping_window(int? existingDue, int start, int? due, bool overlaps)
    {
        var manager = Get<IAdvancedAircraftScapItemManager>();
        await manager.CreateAsync(Reg, AdvancedScapArrayName.Popt, 12, 1, "existing", Day(10)!.Value, Day(existingDue));

        var create = () => manager.CreateAsync(Reg, AdvancedScapArrayName.Popt, 12, 2, "new", Day(start)!.Value, Day(due));

        if (overlaps)
        {
            Assert.Equal("ScapBoeing:010003", (await Assert.ThrowsAsync<BusinessException>(create)).Code);
        }
        else
        {
            await create();
        }
    }

    [Fact]
    public async Task Update_refuses_an_overlapping_window_but_not_its_own()
    {
        var manager = Get<IAdvancedAircraftScapItemManager>();
        await manager.CreateAsync(Reg, AdvancedScapArrayName.Popt, 12, 1, "a", Day(1)!.Value, Day(10));
        // Item b starts on day 20 with no due time, which is after a's window of days 1–10.
        var item = await manager.CreateAsync(Reg, AdvancedScapArrayName.Popt, 12, 2, "b", Day(20)!.Value);
        // Another registration, array or index is never in the way.
        await manager.CreateAsync("B-5678", AdvancedScapArrayName.Popt, 12, 3, "c", Day(1)!.Value, Day(10));
        await manager.CreateAsync(Reg, AdvancedScapArrayName.Conf, 12, 3, "d", Day(1)!.Value, Day(10));
        await manager.CreateAsync(Reg, AdvancedScapArrayName.Popt, 13, 3, "e", Day(1)!.Value, Day(10));

        // Moving b's start to day 10 touches the last day of a, so the update is refused.
        var error = await Assert.ThrowsAsync<BusinessException>(() => manager.UpdateAsync(item.Id, 2, "b", Day(10)!.Value));
        Assert.Equal("ScapBoeing:010003", error.Code);

        // Day 11 clears a's window. The check does not count b against its own stored row, so the
        // new value and a due time of day 30 are saved.
        var updated = await manager.UpdateAsync(item.Id, 5, "b", Day(11)!.Value, Day(30));
        Assert.Equal((5d, Day(11), Day(30)), (updated.Value, (DateTime?)updated.EffectiveTime, updated.DueTime));
    }

    [Fact]
    public async Task Cached_list_per_registration_and_array_is_refreshed_after_a_create()
    {
        var manager = Get<IAdvancedAircraftScapItemManager>();
        Assert.Empty(await manager.GetAdvancedAircraftScapItems(Reg, AdvancedScapArrayName.Popt));

        var created = await manager.CreateAsync(Reg, AdvancedScapArrayName.Popt, 12, 5, "r", Day(1)!.Value, Day(2));
        var item = Assert.Single(await manager.GetAdvancedAircraftScapItems(Reg, AdvancedScapArrayName.Popt));
        Assert.Equal((12, 5d, Day(1), Day(2)), (item.Index, item.Value, (DateTime?)item.EffectiveTime, item.DueTime));
        // Lists are kept apart per registration and per array, so the Popt item of B-1234 shows in
        // neither of these.
        Assert.Empty(await manager.GetAdvancedAircraftScapItems(Reg, AdvancedScapArrayName.Conf));
        Assert.Empty(await manager.GetAdvancedAircraftScapItems("B-5678", AdvancedScapArrayName.Popt));

        // A row written behind the manager's back stays unseen until the next create clears the list.
        await Get<IAdvancedAircraftScapItemRepository>().InsertAsync(
            new AdvancedAircraftScapItem(Guid.NewGuid(), Reg, AdvancedScapArrayName.Popt, 13, 6, null, Day(1)!.Value));
        Assert.Single(await manager.GetAdvancedAircraftScapItems(Reg, AdvancedScapArrayName.Popt));
        await manager.CreateAsync(Reg, AdvancedScapArrayName.Popt, 14, 7, "r", Day(1)!.Value);
        // The create reloads the list, so the row inserted directly (index 13) now appears beside
        // 12 and 14. Order keeps the check independent of stored order.
        Assert.Equal(new[] { 12, 13, 14 }, (await manager.GetAdvancedAircraftScapItems(Reg, AdvancedScapArrayName.Popt)).Select(x => x.Index).Order());

        // An update is also seen by the next read, here as value 8 on item 12.
        await manager.UpdateAsync(created.Id, 8, "r", Day(1)!.Value, Day(2));
        Assert.Contains(await manager.GetAdvancedAircraftScapItems(Reg, AdvancedScapArrayName.Popt), x => x.Index == 12 && x.Value == 8);
    }
}

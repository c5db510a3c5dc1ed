/*
 * Lists and counts registration override items held in memory. GetListAsync and GetCountAsync pass
 * the same arguments through ApplyFilter, so a count matches the full list that the same filters
 * give. The list is then sorted by a Dynamic LINQ order string and paged. A filter argument left
 * null or blank is skipped, so calling either method with no arguments covers every item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Scap;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapBoeing.Repositories;

/// <summary>
/// In-memory repository of <see cref="AdvancedAircraftScapItem"/>.
/// </summary>
public class AdvancedAircraftScapItemRepository : InMemoryRepository<AdvancedAircraftScapItem, Guid>,
    IAdvancedAircraftScapItemRepository
{
    public AdvancedAircraftScapItemRepository(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    public virtual async Task<List<AdvancedAircraftScapItem>> GetListAsync(string filterText = null,
        string acReg = null, AdvancedScapArrayName? arrayName = null, int? indexMin = null, int? indexMax = null,
        double? valueMin = null, double? valueMax = null, string remark = null, DateTime? effectiveTimeMin = null,
        DateTime? effectiveTimeMax = null, DateTime? dueTimeMin = null, DateTime? dueTimeMax = null,
        string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var query = ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), filterText, acReg, arrayName,
            indexMin, indexMax, valueMin, valueMax, remark, effectiveTimeMin, effectiveTimeMax, dueTimeMin,
            dueTimeMax);
        // With no sorting given, the newest items come first and Id orders items with equal
        // CreationTime, which keeps pages from overlapping. PageBy skips and then takes: skipCount
        // 20 with maxResultCount 10 returns items 21 to 30, and the defaults return all of them.
        return query.OrderBy(sorting.IsNullOrWhiteSpace() ? "CreationTime desc, Id" : sorting)
            .PageBy(skipCount, maxResultCount).ToList();
    }

    public virtual async Task<long> GetCountAsync(string filterText = null, string acReg = null,
        AdvancedScapArrayName? arrayName = null, int? indexMin = null, int? indexMax = null, double? valueMin = null,
        double? valueMax = null, string remark = null, DateTime? effectiveTimeMin = null,
        DateTime? effectiveTimeMax = null, DateTime? dueTimeMin = null, DateTime? dueTimeMax = null,
        CancellationToken cancellationToken = default)
    {
        // Counts before any sorting or paging, so it gives the total across all pages.
        return ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), filterText, acReg, arrayName, indexMin,
            indexMax, valueMin, valueMax, remark, effectiveTimeMin, effectiveTimeMax, dueTimeMin,
            dueTimeMax).LongCount();
    }

    protected virtual IQueryable<AdvancedAircraftScapItem> ApplyFilter(IQueryable<AdvancedAircraftScapItem> query,
        string filterText, string acReg, AdvancedScapArrayName? arrayName, int? indexMin, int? indexMax,
        double? valueMin, double? valueMax, string remark, DateTime? effectiveTimeMin, DateTime? effectiveTimeMax,
        DateTime? dueTimeMin, DateTime? dueTimeMax)
    {
        // The filters combine with AND and the ranges are inclusive, so indexMin 2 and indexMax 5
        // keep Index 2 through 5. The text filter matches a substring of AcReg or Remark, and
        // items with a null Remark never match a remark filter.
        return query
            .WhereIf(!filterText.IsNullOrWhiteSpace(), e =>
                e.AcReg.Contains(filterText) || (e.Remark != null && e.Remark.Contains(filterText)))
            .WhereIf(!acReg.IsNullOrWhiteSpace(), e => e.AcReg.Contains(acReg))
            .WhereIf(arrayName.HasValue, e => e.ArrayName == arrayName)
            .WhereIf(indexMin.HasValue, e => e.Index >= indexMin)
            .WhereIf(indexMax.HasValue, e => e.Index <= indexMax)
            .WhereIf(valueMin.HasValue, e => e.Value >= valueMin)
            .WhereIf(valueMax.HasValue, e => e.Value <= valueMax)
            .WhereIf(!remark.IsNullOrWhiteSpace(), e => e.Remark != null && e.Remark.Contains(remark))
            .WhereIf(effectiveTimeMin.HasValue, e => e.EffectiveTime >= effectiveTimeMin)
            .WhereIf(effectiveTimeMax.HasValue, e => e.EffectiveTime <= effectiveTimeMax)
            .WhereIf(dueTimeMin.HasValue, e => e.DueTime >= dueTimeMin)
            .WhereIf(dueTimeMax.HasValue, e => e.DueTime <= dueTimeMax);
    }
}

/*
 * Extends the generic ABP repository for AdvancedAircraftScapItem with a filtered list query and a
 * count. Index, value and each of the two times are filtered by a min and max pair. Any bound left
 * null is simply not passed, so a caller can give one side of a range only, for example indexMin 3
 * with indexMax null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapBoeing.Scap;

public interface IAdvancedAircraftScapItemRepository : IRepository<AdvancedAircraftScapItem, Guid>
{
    /// <summary>
    /// The list query adds sorting and paging, which default to skipCount 0 and maxResultCount
    /// int.MaxValue.
    /// </summary>
    Task<List<AdvancedAircraftScapItem>> GetListAsync(
        string filterText = null,
        string acReg = null,
        AdvancedScapArrayName? arrayName = null,
        int? indexMin = null,
        int? indexMax = null,
        double? valueMin = null,
        double? valueMax = null,
        string remark = null,
        DateTime? effectiveTimeMin = null,
        DateTime? effectiveTimeMax = null,
        DateTime? dueTimeMin = null,
        DateTime? dueTimeMax = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the same filters and ranges as GetListAsync, without sorting or paging.
    /// </summary>
    Task<long> GetCountAsync(
        string filterText = null,
        string acReg = null,
        AdvancedScapArrayName? arrayName = null,
        int? indexMin = null,
        int? indexMax = null,
        double? valueMin = null,
        double? valueMax = null,
        string remark = null,
        DateTime? effectiveTimeMin = null,
        DateTime? effectiveTimeMax = null,
        DateTime? dueTimeMin = null,
        DateTime? dueTimeMax = null,
        CancellationToken cancellationToken = default);
}

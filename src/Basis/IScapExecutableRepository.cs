/*
 * Extends the generic ABP repository for ScapExecutable with a filtered list query and a matching
 * count. Each filter defaults to null. The list query adds sorting, and its paging defaults to
 * skipCount 0 and maxResultCount int.MaxValue.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapBoeing.Basis;

public interface IScapExecutableRepository : IRepository<ScapExecutable, System.Guid>
{
    Task<List<ScapExecutable>> GetListAsync(
        string filterText = null,
        string identifier = null,
        bool? isEnabled = null,
        string stasVersion = null,
        string landVersion = null,
        string remark = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the same filters as GetListAsync without sorting or paging, so it can give the total
    /// count for a filtered page.
    /// </summary>
    Task<long> GetCountAsync(
        string filterText = null,
        string identifier = null,
        bool? isEnabled = null,
        string stasVersion = null,
        string landVersion = null,
        string remark = null,
        System.Threading.CancellationToken cancellationToken = default);
}

/*
 * Extends the generic ABP repository for Poptl with a list query and a count, both filtered by
 * text, AcType and EngineType. Each filter defaults to null, and the paging defaults are skipCount
 * 0 and maxResultCount int.MaxValue.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapBoeing.Landing;

public interface IPoptlRepository : IRepository<Poptl, System.Guid>
{
    Task<List<Poptl>> GetListAsync(
        string filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        string sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Same filters as GetListAsync, without sorting or paging.
    /// </summary>
    Task<long> GetCountAsync(
        string filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        CancellationToken cancellationToken = default);
}

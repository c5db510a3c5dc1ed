/*
 * Declares queries over Conf entities on top of the generic repository, narrowing by optional
 * filter text, aircraft type and engine type. GetCountAsync takes the same filters without sorting
 * or paging, so callers can pair it with GetListAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapBoeing.Takeoff;

public interface IConfRepository : IRepository<Conf, Guid>
{
    Task<List<Conf>> GetListAsync(
        string? filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default
    );

    Task<long> GetCountAsync(
        string? filterText = null,
        AcType? acType = null,
        EngineType? engineType = null,
        CancellationToken cancellationToken = default
    );
}

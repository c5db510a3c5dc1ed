/*
 * Declares filtered queries over Popt entities, with optional filter text, aircraft type and
 * engine type. GetCountAsync repeats those filters without sorting or paging, so a total can go
 * with a GetListAsync page.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapBoeing.Takeoff;

public interface IPoptRepository : IRepository<Popt, Guid>
{
    Task<List<Popt>> GetListAsync(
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

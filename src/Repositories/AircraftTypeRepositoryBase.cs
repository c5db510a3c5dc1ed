using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using IxbeRio.ScapBoeing.Basis;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace IxbeRio.ScapBoeing.Repositories;

/// <summary>
/// In-memory repository of the records kept per <see cref="AcType"/> and <see cref="EngineType"/> pair.
/// </summary>
public abstract class AircraftTypeRepositoryBase<TEntity> : InMemoryRepository<TEntity, Guid>
    where TEntity : class, IEntity<Guid>
{
    protected AircraftTypeRepositoryBase(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    public virtual async Task<List<TEntity>> GetListAsync(string? filterText = null, AcType? acType = null,
        EngineType? engineType = null, string? sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var query = ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), filterText, acType, engineType);
        return query.OrderBy(sorting.IsNullOrWhiteSpace() ? "CreationTime desc, Id" : sorting)
            .PageBy(skipCount, maxResultCount).ToList();
    }

    public virtual async Task<long> GetCountAsync(string? filterText = null, AcType? acType = null,
        EngineType? engineType = null, CancellationToken cancellationToken = default)
    {
        return ApplyFilter(await GetQueryableAsync().ConfigureAwait(false), filterText, acType, engineType).LongCount();
    }

    /// <summary>
    /// The text filter matches the names of the aircraft and engine types, the records' only texts.
    /// </summary>
    protected virtual IQueryable<TEntity> ApplyFilter(IQueryable<TEntity> query, string? filterText, AcType? acType,
        EngineType? engineType)
    {
        if (!filterText.IsNullOrWhiteSpace())
        {
            // Dynamic LINQ refuses ToString() on an enum member, so match the names here.
            query = query.Where("@0.Contains(AcType) || @1.Contains(EngineType)",
                Enum.GetValues<AcType>().Where(x => x.ToString().Contains(filterText!)).ToList(),
                Enum.GetValues<EngineType>().Where(x => x.ToString().Contains(filterText!)).ToList());
        }

        if (acType.HasValue)
        {
            query = query.Where("AcType == @0", acType.Value);
        }

        return engineType.HasValue ? query.Where("EngineType == @0", engineType.Value) : query;
    }
}

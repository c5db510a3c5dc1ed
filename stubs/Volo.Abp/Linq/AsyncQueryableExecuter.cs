// Replaces the IAsyncQueryableExecuter of Volo.Abp.Ddd.Domain (ABP package not served by the
// registry): runs queries on the in-memory queryables the repositories return.
using System.Threading;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Linq;

public interface IAsyncQueryableExecuter
{
    Task<long> LongCountAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default);

    Task<List<T>> ToListAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default);
}

public class AsyncQueryableExecuter : IAsyncQueryableExecuter, ISingletonDependency
{
    public Task<long> LongCountAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default)
        => Task.FromResult(queryable.LongCount());

    public Task<List<T>> ToListAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default)
        => Task.FromResult(queryable.ToList());
}

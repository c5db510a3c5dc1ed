// Replaces Volo.Abp.Ddd.Domain's repositories (ABP package not served by the registry): the
// repository interface and an in-memory implementation over one store shared by the application.
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Auditing;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Guids;
using Volo.Abp.Linq;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Timing;

namespace Volo.Abp.Domain.Repositories;

public interface IRepository<TEntity, TKey>
    where TEntity : class, IEntity<TKey>
{
    IAsyncQueryableExecuter AsyncExecuter { get; }

    /// <summary>
    /// The visible rows: soft-deleted rows and rows of another tenant are left out.
    /// </summary>
    Task<IQueryable<TEntity>> GetQueryableAsync();

    Task<TEntity> GetAsync(TKey id, bool includeDetails = true, CancellationToken cancellationToken = default);

    Task<TEntity> FindAsync(TKey id, bool includeDetails = true, CancellationToken cancellationToken = default);

    /// <summary>
    /// The single row matching the predicate, or null; more than one match throws.
    /// </summary>
    Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = true,
        CancellationToken cancellationToken = default);

    Task<bool> AnyAsync(CancellationToken cancellationToken = default);

    Task<bool> AnyAsync(Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default);

    Task<List<TEntity>> GetListAsync(bool includeDetails = false, CancellationToken cancellationToken = default);

    Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = false,
        CancellationToken cancellationToken = default);

    Task<long> GetCountAsync(CancellationToken cancellationToken = default);

    Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default);

    Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default);

    Task UpdateManyAsync(IEnumerable<TEntity> entities, bool autoSave = false, CancellationToken cancellationToken = default);

    Task DeleteAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default);

    Task DeleteAsync(TKey id, bool autoSave = false, CancellationToken cancellationToken = default);
}

/// <summary>
/// The rows of every entity type of one application (a singleton), kept by reference.
/// </summary>
public class InMemoryDataStore : ISingletonDependency
{
    private readonly ConcurrentDictionary<Type, List<object>> _tables = new();

    /// <summary>
    /// The rows of an entity type; lock the list while using it.
    /// </summary>
    public List<object> GetTable(Type entityType) => _tables.GetOrAdd(entityType, _ => new List<object>());
}

/// <summary>
/// Repository over <see cref="InMemoryDataStore"/>. Insert sets the Guid id when empty, the current
/// tenant when the row has none, CreationTime and the concurrency stamp; update replaces the stored
/// row with the same id and sets LastModificationTime; delete marks an <see cref="ISoftDelete"/>
/// row deleted (with DeletionTime) and removes any other. autoSave has no meaning here: every
/// change is stored at once.
/// </summary>
public class InMemoryRepository<TEntity, TKey> : IRepository<TEntity, TKey>, ITransientDependency
    where TEntity : class, IEntity<TKey>
{
    private readonly List<object> _rows;

    public InMemoryRepository(IServiceProvider serviceProvider)
    {
        ServiceProvider = serviceProvider;
        _rows = serviceProvider.GetRequiredService<InMemoryDataStore>().GetTable(typeof(TEntity));
    }

    protected IServiceProvider ServiceProvider { get; }

    protected IClock Clock => ServiceProvider.GetRequiredService<IClock>();

    protected ICurrentTenant CurrentTenant => ServiceProvider.GetRequiredService<ICurrentTenant>();

    protected IGuidGenerator GuidGenerator => ServiceProvider.GetService<IGuidGenerator>() ?? SimpleGuidGenerator.Instance;

    public IAsyncQueryableExecuter AsyncExecuter => ServiceProvider.GetRequiredService<IAsyncQueryableExecuter>();

    /// <summary>
    /// This stub always applies the soft-delete and tenant filters and returns a snapshot of the
    /// rows taken at call time, unlike ABP, where IDataFilter can switch these filters off and the
    /// EF Core queryable reads the database only when it is enumerated.
    /// </summary>
    public virtual Task<IQueryable<TEntity>> GetQueryableAsync()
    {
        var tenantId = CurrentTenant.Id;
        TEntity[] rows;
        lock (_rows)
        {
            rows = _rows.Cast<TEntity>().ToArray();
        }

        return Task.FromResult(rows.Where(x => IsVisible(x, tenantId)).AsQueryable());
    }

    public virtual async Task<TEntity> GetAsync(TKey id, bool includeDetails = true, CancellationToken cancellationToken = default)
    {
        return await FindAsync(id, includeDetails, cancellationToken).ConfigureAwait(false)
               ?? throw new EntityNotFoundException(typeof(TEntity), id);
    }

    /// <summary>
    /// Throughout this stub includeDetails and cancellationToken are ignored, whereas ABP's EF Core
    /// repository loads the entity's details for includeDetails and passes the token on to the
    /// query.
    /// </summary>
    public virtual async Task<TEntity> FindAsync(TKey id, bool includeDetails = true, CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync().ConfigureAwait(false)).FirstOrDefault(x => HasId(x, id));
    }

    public virtual async Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = true,
        CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync().ConfigureAwait(false)).Where(predicate).SingleOrDefault();
    }

    public virtual async Task<bool> AnyAsync(CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync().ConfigureAwait(false)).Any();
    }

    public virtual async Task<bool> AnyAsync(Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync().ConfigureAwait(false)).Any(predicate);
    }

    public virtual async Task<List<TEntity>> GetListAsync(bool includeDetails = false, CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync().ConfigureAwait(false)).ToList();
    }

    public virtual async Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate,
        bool includeDetails = false, CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync().ConfigureAwait(false)).Where(predicate).ToList();
    }

    public virtual async Task<long> GetCountAsync(CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync().ConfigureAwait(false)).LongCount();
    }

    /// <summary>
    /// Unlike ABP, this stub never sets CreatorId, LastModifierId or DeleterId: insert, update and
    /// delete here fill in only the times of the auditing interfaces.
    /// </summary>
    public virtual Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
    {
        Check.NotNull(entity, nameof(entity));
        if (entity is IEntity<Guid> { Id: var guid } && guid == Guid.Empty)
        {
            SetProperty(entity, nameof(IEntity<Guid>.Id), GuidGenerator.Create());
        }

        if (entity is IMultiTenant { TenantId: null } && CurrentTenant.Id.HasValue)
        {
            SetProperty(entity, nameof(IMultiTenant.TenantId), CurrentTenant.Id);
        }

        if (entity is IHasCreationTime { CreationTime: var creationTime } && creationTime == default)
        {
            SetProperty(entity, nameof(IHasCreationTime.CreationTime), Clock.Now);
        }

        if (entity is IHasConcurrencyStamp { ConcurrencyStamp: null } stamped)
        {
            stamped.ConcurrencyStamp = Guid.NewGuid().ToString("N");
        }

        lock (_rows)
        {
            if (IndexOf(entity.Id) >= 0)
            {
                throw new AbpException($"An entity of type {typeof(TEntity).FullName} with id {entity.Id} already exists.");
            }

            _rows.Add(entity);
        }

        return Task.FromResult(entity);
    }

    public virtual Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
    {
        Check.NotNull(entity, nameof(entity));
        if (entity is IHasModificationTime)
        {
            SetProperty(entity, nameof(IHasModificationTime.LastModificationTime), (DateTime?)Clock.Now);
        }

        // This stub never compares the incoming concurrency stamp with the stored one, so a stale
        // entity overwrites the row; ABP's EF Core repository throws AbpDbConcurrencyException on
        // a mismatch.
        if (entity is IHasConcurrencyStamp stamped)
        {
            stamped.ConcurrencyStamp = Guid.NewGuid().ToString("N");
        }

        Replace(entity);
        return Task.FromResult(entity);
    }

    public virtual async Task UpdateManyAsync(IEnumerable<TEntity> entities, bool autoSave = false,
        CancellationToken cancellationToken = default)
    {
        foreach (var entity in entities)
        {
            await UpdateAsync(entity, autoSave, cancellationToken).ConfigureAwait(false);
        }
    }

    public virtual Task DeleteAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
    {
        Check.NotNull(entity, nameof(entity));
        if (entity is ISoftDelete)
        {
            SetProperty(entity, nameof(ISoftDelete.IsDeleted), true);
            if (entity is IHasDeletionTime { DeletionTime: null })
            {
                SetProperty(entity, nameof(IHasDeletionTime.DeletionTime), (DateTime?)Clock.Now);
            }

            Replace(entity);
            return Task.CompletedTask;
        }

        lock (_rows)
        {
            var index = IndexOf(entity.Id);
            if (index >= 0) _rows.RemoveAt(index);
        }

        return Task.CompletedTask;
    }

    public virtual async Task DeleteAsync(TKey id, bool autoSave = false, CancellationToken cancellationToken = default)
    {
        var entity = await FindAsync(id, cancellationToken: cancellationToken).ConfigureAwait(false);
        if (entity != null)
        {
            await DeleteAsync(entity, autoSave, cancellationToken).ConfigureAwait(false);
        }
    }

    private static bool IsVisible(TEntity entity, Guid? tenantId)
    {
        return entity is not ISoftDelete { IsDeleted: true } &&
               (entity is not IMultiTenant multiTenant || multiTenant.TenantId == tenantId);
    }

    private static bool HasId(TEntity entity, TKey id) => EqualityComparer<TKey>.Default.Equals(entity.Id, id);

    private int IndexOf(TKey id) => _rows.FindIndex(x => HasId((TEntity)x, id));

    private void Replace(TEntity entity)
    {
        lock (_rows)
        {
            var index = IndexOf(entity.Id);
            if (index < 0) throw new EntityNotFoundException(typeof(TEntity), entity.Id);
            _rows[index] = entity;
        }
    }

    private static void SetProperty(TEntity entity, string name, object value)
    {
        var property = entity.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
        property?.GetSetMethod(true)?.Invoke(entity, new[] { value });
    }
}

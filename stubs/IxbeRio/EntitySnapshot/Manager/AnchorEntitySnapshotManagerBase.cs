// Replaces the maker's EntitySnapshot module (not in this repository): keeps the time-stamped
// history of an entity and answers with the values in force at a time.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using IxbeRio.EntitySnapshot.Anchoring;
using Volo.Abp.Auditing;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.EntitySnapshot.Manager;

/// <summary>
/// History of <typeparamref name="TEntity"/> kept as <typeparamref name="TSnapshot"/> rows. A
/// snapshot holds the entity's values from its AnchorTime until its UnAnchorTime; the open one
/// (UnAnchorTime null) holds the current values. Subclasses supply the mappings.
/// </summary>
public abstract class AnchorEntitySnapshotManagerBase<TEntity, TKey, TSnapshot, TSnapshotKey, TCacheItem> : DomainService
    where TEntity : class, IEntity<TKey>
    where TSnapshot : class, IEntity<TSnapshotKey>, IEntitySnapshot
    where TCacheItem : class
{
    /// <summary>
    /// The snapshot property marked with <see cref="AnchorEntityForeignKeyAttribute"/>.
    /// </summary>
    protected static readonly PropertyInfo AnchorKeyProperty =
        typeof(TSnapshot).GetProperties().FirstOrDefault(p => p.IsDefined(typeof(AnchorEntityForeignKeyAttribute), true))
        ?? throw new InvalidOperationException($"{typeof(TSnapshot).FullName} has no property marked [AnchorEntityForeignKey].");

    protected IRepository<TEntity, TKey> EntityRepository => LazyServiceProvider.LazyGetRequiredService<IRepository<TEntity, TKey>>();

    protected IRepository<TSnapshot, TSnapshotKey> SnapshotRepository => LazyServiceProvider.LazyGetRequiredService<IRepository<TSnapshot, TSnapshotKey>>();

    protected abstract TCacheItem MapToCacheItem(TEntity entity);

    protected abstract TCacheItem MapToCacheItem(TSnapshot snapshot);

    /// <summary>
    /// A new snapshot (fresh id, anchor key set) with the entity's values; the base sets the
    /// times, the modifier and the tenant.
    /// </summary>
    protected abstract TSnapshot MapToSnapshot(TEntity entity);

    /// <summary>
    /// Makes sure the entity has an open snapshot, anchored at its last change (LastModificationTime,
    /// else CreationTime), and returns it.
    /// </summary>
    public virtual async Task<TSnapshot> GetOrAddAsync(TKey id)
    {
        var entity = await EntityRepository.GetAsync(id).ConfigureAwait(false);

        var openSnapshot = await FindOpenSnapshotAsync(id).ConfigureAwait(false);
        if (openSnapshot != null)
        {
            return openSnapshot;
        }

        var snapshot = MapToSnapshot(entity);
        var modificationTime = (entity as IHasModificationTime)?.LastModificationTime;
        snapshot.AnchorTime = modificationTime ?? (entity as IHasCreationTime)?.CreationTime ?? Clock.Now;
        snapshot.UnAnchorTime = null;
        snapshot.ModifierId = modificationTime != null
            ? (entity as IModificationAuditedObject)?.LastModifierId
            : (entity as IMayHaveCreator)?.CreatorId;
        if (entity is IMultiTenant multiTenant)
        {
            var tenantIdProperty = typeof(TSnapshot).GetProperty(nameof(IMultiTenant.TenantId));
            if (tenantIdProperty?.CanWrite == true)
            {
                tenantIdProperty.SetValue(snapshot, multiTenant.TenantId);
            }
        }

        return await SnapshotRepository.InsertAsync(snapshot, autoSave: true).ConfigureAwait(false);
    }

    /// <summary>
    /// Closes the entity's open snapshot at <paramref name="time"/>; nothing happens when none is
    /// open.
    /// </summary>
    public virtual async Task UnAnchorLatestSnapshotAsync(TKey id, DateTime time)
    {
        var openSnapshot = await FindOpenSnapshotAsync(id).ConfigureAwait(false);
        if (openSnapshot == null)
        {
            return;
        }

        openSnapshot.UnAnchorTime = time;
        await SnapshotRepository.UpdateAsync(openSnapshot, autoSave: true).ConfigureAwait(false);
    }

    /// <summary>
    /// The values of the entity matching <paramref name="predicate"/>: the current ones for a null
    /// <paramref name="retrieveTime"/>, else those in force at that time. From the entity's last
    /// change on these are the current values (and an open snapshot is made sure of); before it they
    /// come from the snapshot matched on its own copies of the predicate's properties, so the history
    /// of a deleted entity still answers. Null when nothing matched at that time.
    /// </summary>
    public virtual async Task<TCacheItem> GetOrAddAsync(Expression<Func<TEntity, bool>> predicate, DateTime? retrieveTime)
    {
        var entity = await EntityRepository.FindAsync(predicate).ConfigureAwait(false);
        if (retrieveTime == null)
        {
            return entity == null ? null : MapToCacheItem(entity);
        }

        var time = retrieveTime.Value;
        if (entity != null && time >= GetLastChangeTime(entity))
        {
            await GetOrAddAsync(entity.Id).ConfigureAwait(false);
            return MapToCacheItem(entity);
        }

        var query = (await SnapshotRepository.GetQueryableAsync().ConfigureAwait(false))
            .Where(ToSnapshotPredicate(predicate))
            .Where(s => s.AnchorTime <= time && (s.UnAnchorTime == null || time < s.UnAnchorTime));
        var snapshots = await AsyncExecuter.ToListAsync(query).ConfigureAwait(false);
        var snapshot = snapshots.OrderByDescending(s => s.AnchorTime).FirstOrDefault();

        return snapshot == null ? null : MapToCacheItem(snapshot);
    }

    protected virtual DateTime GetLastChangeTime(TEntity entity)
    {
        return (entity as IHasModificationTime)?.LastModificationTime
               ?? (entity as IHasCreationTime)?.CreationTime
               ?? DateTime.MinValue;
    }

    protected virtual async Task<TSnapshot> FindOpenSnapshotAsync(TKey id)
    {
        var query = (await SnapshotRepository.GetQueryableAsync().ConfigureAwait(false))
            .Where(AnchorKeyEquals(id))
            .Where(s => s.UnAnchorTime == null);
        var snapshots = await AsyncExecuter.ToListAsync(query).ConfigureAwait(false);

        return snapshots.OrderByDescending(s => s.AnchorTime).FirstOrDefault();
    }

    /// <summary>
    /// <c>s =&gt; s.{AnchorKey} == id</c>.
    /// </summary>
    protected static Expression<Func<TSnapshot, bool>> AnchorKeyEquals(TKey id)
    {
        var parameter = Expression.Parameter(typeof(TSnapshot), "s");
        var key = Expression.Property(parameter, AnchorKeyProperty);
        Expression value = Expression.Constant(id, typeof(TKey));
        if (value.Type != key.Type)
        {
            value = Expression.Convert(value, key.Type);
        }

        return Expression.Lambda<Func<TSnapshot, bool>>(Expression.Equal(key, value), parameter);
    }

    /// <summary>
    /// Rewrites an entity predicate onto the snapshot: each entity property becomes the snapshot
    /// property of the same name, and the entity's Id becomes the anchor key.
    /// </summary>
    protected static Expression<Func<TSnapshot, bool>> ToSnapshotPredicate(Expression<Func<TEntity, bool>> predicate)
    {
        var parameter = Expression.Parameter(typeof(TSnapshot), predicate.Parameters[0].Name);
        var body = new SnapshotMemberVisitor(predicate.Parameters[0], parameter).Visit(predicate.Body);

        return Expression.Lambda<Func<TSnapshot, bool>>(body, parameter);
    }

    private sealed class SnapshotMemberVisitor : ExpressionVisitor
    {
        private readonly ParameterExpression _entityParameter;
        private readonly ParameterExpression _snapshotParameter;

        public SnapshotMemberVisitor(ParameterExpression entityParameter, ParameterExpression snapshotParameter)
        {
            _entityParameter = entityParameter;
            _snapshotParameter = snapshotParameter;
        }

        protected override Expression VisitMember(MemberExpression node)
        {
            if (node.Expression != _entityParameter)
            {
                return base.VisitMember(node);
            }

            var property = node.Member.Name == nameof(IEntity<TKey>.Id)
                ? AnchorKeyProperty
                : typeof(TSnapshot).GetProperty(node.Member.Name)
                  ?? throw new InvalidOperationException($"{typeof(TSnapshot).Name} has no copy of {typeof(TEntity).Name}.{node.Member.Name}.");
            Expression access = Expression.Property(_snapshotParameter, property);

            return access.Type == node.Type ? access : Expression.Convert(access, node.Type);
        }

        protected override Expression VisitParameter(ParameterExpression node)
        {
            if (node == _entityParameter)
            {
                throw new NotSupportedException($"Only properties of {typeof(TEntity).Name} can be matched on its snapshots.");
            }

            return base.VisitParameter(node);
        }
    }
}

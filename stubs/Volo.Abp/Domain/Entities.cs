// Replaces Volo.Abp.Ddd.Domain (ABP package not served by the registry): entity and aggregate
// root base classes, with the audit properties the in-memory repository fills.
using Volo.Abp.Auditing;
using Volo.Abp.Data;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.Domain.Entities
{
    public interface IEntity
    {
        object[] GetKeys();
    }

    public interface IEntity<TKey> : IEntity
    {
        TKey Id { get; }
    }

    public interface IAggregateRoot : IEntity
    {
    }

    public interface IAggregateRoot<TKey> : IAggregateRoot, IEntity<TKey>
    {
    }

    public interface IHasConcurrencyStamp
    {
        string ConcurrencyStamp { get; set; }
    }

    /// <summary>
    /// Entity with a key. Like ABP, a new <see cref="IMultiTenant"/> entity takes the current
    /// tenant's id.
    /// </summary>
    [Serializable]
    public abstract class Entity<TKey> : IEntity<TKey>
    {
        public virtual TKey Id { get; protected set; } = default!;

        protected Entity()
        {
            CurrentTenant.TrySetTenantId(this);
        }

        protected Entity(TKey id) : this()
        {
            Id = id;
        }

        public virtual object[] GetKeys() => new object[] { Id };

        public override string ToString() => $"[ENTITY: {GetType().Name}] Id = {Id}";
    }

    /// <summary>
    /// Unlike ABP's aggregate root, this one keeps no list of local or distributed events to
    /// publish when it is saved.
    /// </summary>
    [Serializable]
    public abstract class AggregateRoot<TKey> : Entity<TKey>, IAggregateRoot<TKey>, IHasExtraProperties,
        IHasConcurrencyStamp
    {
        public virtual ExtraPropertyDictionary ExtraProperties { get; protected set; } = new();

        public virtual string ConcurrencyStamp { get; set; } = Guid.NewGuid().ToString("N");

        /// <summary>
        /// ABP's constructor also sets the default values of defined extra properties; this stub
        /// leaves ExtraProperties empty.
        /// </summary>
        protected AggregateRoot()
        {
        }

        protected AggregateRoot(TKey id) : base(id)
        {
        }
    }

    /// <summary>
    /// Thrown when a repository is asked for an entity that it does not hold.
    /// </summary>
    public class EntityNotFoundException : AbpException
    {
        public Type EntityType { get; set; }

        public object Id { get; set; }

        public EntityNotFoundException(Type entityType, object id = null)
            : base(id == null
                ? $"There is no such an entity given id. Entity type: {entityType.FullName}"
                : $"There is no such an entity. Entity type: {entityType.FullName}, id: {id}")
        {
            EntityType = entityType;
            Id = id;
        }
    }
}

namespace Volo.Abp.Domain.Entities.Auditing
{
    [Serializable]
    public abstract class CreationAuditedAggregateRoot<TKey> : AggregateRoot<TKey>, ICreationAuditedObject
    {
        public virtual DateTime CreationTime { get; protected set; }

        public virtual Guid? CreatorId { get; protected set; }

        protected CreationAuditedAggregateRoot()
        {
        }

        protected CreationAuditedAggregateRoot(TKey id) : base(id)
        {
        }
    }

    [Serializable]
    public abstract class AuditedAggregateRoot<TKey> : CreationAuditedAggregateRoot<TKey>, IAuditedObject
    {
        public virtual DateTime? LastModificationTime { get; set; }

        public virtual Guid? LastModifierId { get; set; }

        protected AuditedAggregateRoot()
        {
        }

        protected AuditedAggregateRoot(TKey id) : base(id)
        {
        }
    }

    [Serializable]
    public abstract class FullAuditedAggregateRoot<TKey> : AuditedAggregateRoot<TKey>, IFullAuditedObject
    {
        public virtual bool IsDeleted { get; set; }

        public virtual Guid? DeleterId { get; set; }

        public virtual DateTime? DeletionTime { get; set; }

        protected FullAuditedAggregateRoot()
        {
        }

        protected FullAuditedAggregateRoot(TKey id) : base(id)
        {
        }
    }
}

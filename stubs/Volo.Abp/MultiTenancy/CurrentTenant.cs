// Replaces Volo.Abp.MultiTenancy (ABP package not served by the registry): the ambient current
// tenant, kept in an AsyncLocal, and the multi-tenant entity interface.
using System.Reflection;
using System.Threading;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.MultiTenancy;

public interface IMultiTenant
{
    Guid? TenantId { get; }
}

public interface ICurrentTenant
{
    bool IsAvailable { get; }

    Guid? Id { get; }

    string Name { get; }

    /// <summary>
    /// Makes the given tenant current until the returned object is disposed, which restores the
    /// previous one.
    /// </summary>
    IDisposable Change(Guid? id, string name = null);
}

public class CurrentTenant : ICurrentTenant, ITransientDependency
{
    private sealed record TenantInfo(Guid? Id, string Name);

    private static readonly AsyncLocal<TenantInfo> Current = new();

    public virtual bool IsAvailable => Id.HasValue;

    public virtual Guid? Id => Current.Value?.Id;

    public virtual string Name => Current.Value?.Name;

    public virtual IDisposable Change(Guid? id, string name = null)
    {
        var parent = Current.Value;
        Current.Value = new TenantInfo(id, name);
        return new DisposeAction(() => Current.Value = parent);
    }

    /// <summary>
    /// Gives a new multi-tenant entity the current tenant's id, as ABP's entity constructor does.
    /// </summary>
    internal static void TrySetTenantId(object entity)
    {
        var tenantId = Current.Value?.Id;
        if (entity is not IMultiTenant multiTenant || tenantId == null || multiTenant.TenantId == tenantId) return;

        var property = entity.GetType().GetProperty(nameof(IMultiTenant.TenantId), BindingFlags.Public | BindingFlags.Instance);
        property?.GetSetMethod(true)?.Invoke(entity, new object[] { tenantId });
    }
}

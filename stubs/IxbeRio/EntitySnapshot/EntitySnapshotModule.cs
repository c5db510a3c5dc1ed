// Replaces the maker's EntitySnapshot module (not in this repository): the module class of the
// time-stamped entity history.
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace IxbeRio.EntitySnapshot;

/// <summary>
/// Snapshot managers derive from <see cref="Manager.AnchorEntitySnapshotManagerBase{TEntity,TKey,TSnapshot,TSnapshotKey,TCacheItem}"/>
/// and keep their snapshots through the domain repositories.
/// </summary>
[DependsOn(typeof(AbpDddDomainModule))]
public class EntitySnapshotModule : AbpModule
{
}

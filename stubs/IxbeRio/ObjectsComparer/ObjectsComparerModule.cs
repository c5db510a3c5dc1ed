// Replaces the maker's ObjectsComparer module (not in this repository): the module class; its
// assembly's IObjectsComparerFactory is registered by convention.
using Volo.Abp.Modularity;

namespace IxbeRio.ObjectsComparer;

/// <summary>
/// Provides <see cref="IObjectsComparerFactory"/>; a module adds its comparers with
/// <c>services.AddObjectsComparer&lt;TModule&gt;()</c>.
/// </summary>
public class ObjectsComparerModule : AbpModule
{
}

// Replaces the maker's ObjectsComparer module (not in this repository): registers a module's
// comparers.
using System.Linq;
using IxbeRio.ObjectsComparer;

namespace Microsoft.Extensions.DependencyInjection;

public static class ObjectsComparerServiceCollectionExtensions
{
    /// <summary>
    /// Registers every concrete <see cref="ObjectsComparerBase{T}"/> subclass of
    /// <typeparamref name="TModule"/>'s assembly as the singleton comparer for its T.
    /// </summary>
    public static IServiceCollection AddObjectsComparer<TModule>(this IServiceCollection services)
    {
        var types = typeof(TModule).Assembly.GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition);

        foreach (var type in types)
        {
            for (var baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                if (baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(ObjectsComparerBase<>))
                {
                    services.AddSingleton(baseType, type);
                    break;
                }
            }
        }

        return services;
    }
}

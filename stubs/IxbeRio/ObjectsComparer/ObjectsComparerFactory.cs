// Replaces the maker's ObjectsComparer module (not in this repository): resolves the comparer that
// AddObjectsComparer registered for a type.
using System;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;

namespace IxbeRio.ObjectsComparer;

public class ObjectsComparerFactory : IObjectsComparerFactory, ITransientDependency
{
    private readonly IServiceProvider _serviceProvider;

    public ObjectsComparerFactory(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public virtual bool IsEqual<T>(T a, T b)
    {
        var comparer = _serviceProvider.GetService<ObjectsComparerBase<T>>();
        return comparer?.IsEqual(a, b) ?? new global::ObjectsComparer.Comparer<T>().Compare(a, b);
    }
}

// Replaces the maker's ObjectsComparer module (not in this repository): the base of a content
// comparer for one type, built on the served ObjectsComparer package.
using System;

namespace IxbeRio.ObjectsComparer;

/// <summary>
/// Content comparer for <typeparamref name="T"/>. A subclass configures the package's comparer
/// once (ignored members and so on) in <see cref="InitializeComparer"/>.
/// </summary>
public abstract class ObjectsComparerBase<T>
{
    private readonly Lazy<global::ObjectsComparer.Comparer<T>> _comparer;

    protected ObjectsComparerBase()
    {
        _comparer = new Lazy<global::ObjectsComparer.Comparer<T>>(InitializeComparer);
    }

    /// <summary>
    /// The configured comparer, built on first use.
    /// </summary>
    public global::ObjectsComparer.Comparer<T> Comparer => _comparer.Value;

    /// <summary>
    /// Builds and configures the comparer used by <see cref="IsEqual"/>.
    /// </summary>
    protected abstract global::ObjectsComparer.Comparer<T> InitializeComparer();

    /// <summary>
    /// True when no compared member differs.
    /// </summary>
    public virtual bool IsEqual(T a, T b)
    {
        return Comparer.Compare(a, b);
    }
}

// Replaces the maker's ObjectsComparer module (not in this repository): compares two objects with
// the comparer registered for their type.
namespace IxbeRio.ObjectsComparer;

public interface IObjectsComparerFactory
{
    /// <summary>
    /// Compares <paramref name="a"/> and <paramref name="b"/> with the
    /// <see cref="ObjectsComparerBase{T}"/> registered for <typeparamref name="T"/>, or with a
    /// default comparer of all public members when none is registered.
    /// </summary>
    bool IsEqual<T>(T a, T b);
}

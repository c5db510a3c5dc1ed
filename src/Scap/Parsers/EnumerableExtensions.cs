/*
 * Adds a lazy TakeWhile variant that also yields the first element failing the predicate, then
 * stops.
 */
using System.Diagnostics.CodeAnalysis;
using Volo.Abp;

namespace IxbeRio.ScapBoeing.Scap.Parsers;

internal static class EnumerableExtensions
{
    public static IEnumerable<TSource> TakeWhileIncludingLast<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
    {
        // Because this is an iterator, these null checks run only when enumeration starts, not at
        // the call.
        Check.NotNull(source, nameof(source));
        Check.NotNull(predicate, nameof(predicate));
        foreach (var item in source)
        {
            yield return item;
            if (!predicate(item))
            {
                break;
            }
        }
    }
}

using System;
using System.Linq.Expressions;
using IxbeRio.ScapBoeing.Landing.Caching;

namespace IxbeRio.ScapBoeing.Landing.Managers;

/// <summary>
/// Time-stamped history of the <see cref="Poptl"/> records, implemented by
/// <see cref="PoptlSnapshotManager"/>.
/// </summary>
public interface IPoptlSnapshotManager
{
    /// <summary>
    /// Makes sure the record has an open snapshot, anchored at its last change, and returns it.
    /// </summary>
    Task<PoptlSnapshot> GetOrAddAsync(Guid id);

    /// <summary>
    /// The values of the record matching <paramref name="predicate"/>: the current ones for a null
    /// <paramref name="retrieveTime"/>, else those in force at that time; null when none matched.
    /// </summary>
    Task<PoptlCacheItem> GetOrAddAsync(Expression<Func<Poptl, bool>> predicate, DateTime? retrieveTime);

    /// <summary>
    /// Closes the record's open snapshot at <paramref name="time"/>.
    /// </summary>
    Task UnAnchorLatestSnapshotAsync(Guid id, DateTime time);
}

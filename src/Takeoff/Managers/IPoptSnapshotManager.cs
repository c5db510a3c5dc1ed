using System;
using System.Linq.Expressions;
using IxbeRio.ScapBoeing.Takeoff.Caching;

namespace IxbeRio.ScapBoeing.Takeoff.Managers;

/// <summary>
/// Time-stamped history of the <see cref="Popt"/> records, implemented by
/// <see cref="PoptSnapshotManager"/>.
/// </summary>
public interface IPoptSnapshotManager
{
    /// <summary>
    /// Makes sure the record has an open snapshot, anchored at its last change, and returns it.
    /// </summary>
    Task<PoptSnapshot> GetOrAddAsync(Guid id);

    /// <summary>
    /// The values of the record matching <paramref name="predicate"/>: the current ones for a null
    /// <paramref name="retrieveTime"/>, else those in force at that time; null when none matched.
    /// </summary>
    Task<PoptCacheItem> GetOrAddAsync(Expression<Func<Popt, bool>> predicate, DateTime? retrieveTime);

    /// <summary>
    /// Closes the record's open snapshot at <paramref name="time"/>.
    /// </summary>
    Task UnAnchorLatestSnapshotAsync(Guid id, DateTime time);
}

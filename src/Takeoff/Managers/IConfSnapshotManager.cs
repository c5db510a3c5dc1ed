using System;
using System.Linq.Expressions;
using IxbeRio.ScapBoeing.Takeoff.Caching;

namespace IxbeRio.ScapBoeing.Takeoff.Managers;

/// <summary>
/// Time-stamped history of the <see cref="Conf"/> records, implemented by
/// <see cref="ConfSnapshotManager"/>.
/// </summary>
public interface IConfSnapshotManager
{
    /// <summary>
    /// Makes sure the record has an open snapshot, anchored at its last change, and returns it.
    /// </summary>
    Task<ConfSnapshot> GetOrAddAsync(Guid id);

    /// <summary>
    /// The values of the record matching <paramref name="predicate"/>: the current ones for a null
    /// <paramref name="retrieveTime"/>, else those in force at that time; null when none matched.
    /// </summary>
    Task<ConfCacheItem> GetOrAddAsync(Expression<Func<Conf, bool>> predicate, DateTime? retrieveTime);

    /// <summary>
    /// Closes the record's open snapshot at <paramref name="time"/>.
    /// </summary>
    Task UnAnchorLatestSnapshotAsync(Guid id, DateTime time);
}

/*
 * Supplies ObjectsComparerBase with a comparer for takeoff Conf records that skips full-audit
 * properties, extra properties, Id, ConcurrencyStamp and TenantId, so records match on their
 * remaining values.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapBoeing.Takeoff;

namespace IxbeRio.ScapBoeing.ObjectsComparers;

public class ConfObjectsComparer : ObjectsComparerBase<Conf>
{
    protected override global::ObjectsComparer.Comparer<Conf> InitializeComparer()
    {
        return new global::ObjectsComparer.Comparer<Conf>()
            .IgnoreFullAuditedObjectProperties()
            .IgnoreExtraProperties()
            .Ignore(x => x.Id)
            .Ignore(x => x.ConcurrencyStamp)
            .Ignore(x => x.TenantId);
    }
}

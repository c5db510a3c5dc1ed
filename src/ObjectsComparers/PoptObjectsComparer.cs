/*
 * Supplies ObjectsComparerBase with a comparer for takeoff Popt records that skips full-audit
 * properties, extra properties, Id, ConcurrencyStamp and TenantId, so records match on their
 * remaining values.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapBoeing.Takeoff;

namespace IxbeRio.ScapBoeing.ObjectsComparers;

public class PoptObjectsComparer : ObjectsComparerBase<Popt>
{
    protected override global::ObjectsComparer.Comparer<Popt> InitializeComparer()
    {
        return new global::ObjectsComparer.Comparer<Popt>()
            .IgnoreFullAuditedObjectProperties()
            .IgnoreExtraProperties()
            .Ignore(x => x.Id)
            .Ignore(x => x.ConcurrencyStamp)
            .Ignore(x => x.TenantId);
    }
}

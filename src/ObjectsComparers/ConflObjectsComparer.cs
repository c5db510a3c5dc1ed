/*
 * Supplies ObjectsComparerBase with a comparer for landing Confl records that skips full-audit
 * properties, extra properties, Id, ConcurrencyStamp and TenantId, so records match on their
 * remaining values.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapBoeing.Landing;

namespace IxbeRio.ScapBoeing.ObjectsComparers;

public class ConflObjectsComparer : ObjectsComparerBase<Confl>
{
    protected override global::ObjectsComparer.Comparer<Confl> InitializeComparer()
    {
        return new global::ObjectsComparer.Comparer<Confl>()
            .IgnoreFullAuditedObjectProperties()
            .IgnoreExtraProperties()
            .Ignore(x => x.Id)
            .Ignore(x => x.ConcurrencyStamp)
            .Ignore(x => x.TenantId);
    }
}

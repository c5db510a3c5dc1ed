/*
 * Supplies ObjectsComparerBase with a comparer for landing Poptl records that skips full-audit
 * properties, extra properties, Id, ConcurrencyStamp and TenantId, so records match on their
 * remaining values.
 */
using IxbeRio.ScapBoeing.Landing;
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;

namespace IxbeRio.ScapBoeing.ObjectsComparers;

public class PoptlObjectsComparer : ObjectsComparerBase<Poptl>
{
    protected override global::ObjectsComparer.Comparer<Poptl> InitializeComparer()
    {
        return new global::ObjectsComparer.Comparer<Poptl>()
            .IgnoreFullAuditedObjectProperties()
            .IgnoreExtraProperties()
            .Ignore(x => x.Id)
            .Ignore(x => x.ConcurrencyStamp)
            .Ignore(x => x.TenantId);
    }
}

/*
 * Builds the comparer for ScapLdgAircraftConfiguration: every member takes part in the comparison
 * except ScapItems, so configurations that differ only in their items count as equal.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapBoeing.Scap.Landing;

namespace IxbeRio.ScapBoeing.ObjectsComparers;

public class ScapLdgAircraftConfigurationObjectsComparer : ObjectsComparerBase<ScapLdgAircraftConfiguration>
{
    protected override global::ObjectsComparer.Comparer<ScapLdgAircraftConfiguration> InitializeComparer()
    {
        return new global::ObjectsComparer.Comparer<ScapLdgAircraftConfiguration>().Ignore(x => x.ScapItems);
    }
}

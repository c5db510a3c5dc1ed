/*
 * Builds the comparer for ScapToAircraftConfiguration and leaves ScapItems out of the comparison,
 * so configurations that differ only in their items count as equal.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapBoeing.Scap.Takeoff;

namespace IxbeRio.ScapBoeing.ObjectsComparers;

public class ScapToAircraftConfigurationObjectsComparer : ObjectsComparerBase<ScapToAircraftConfiguration>
{
    protected override global::ObjectsComparer.Comparer<ScapToAircraftConfiguration> InitializeComparer()
    {
        return new global::ObjectsComparer.Comparer<ScapToAircraftConfiguration>().Ignore(x => x.ScapItems);
    }
}

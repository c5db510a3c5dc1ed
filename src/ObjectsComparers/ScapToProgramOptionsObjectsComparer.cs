/*
 * Builds the comparer for ScapToProgramOptions and leaves ScapItems out of the comparison, so
 * options that differ only in their items count as equal.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapBoeing.Scap.Takeoff;

namespace IxbeRio.ScapBoeing.ObjectsComparers;

public class ScapToProgramOptionsObjectsComparer : ObjectsComparerBase<ScapToProgramOptions>
{
    protected override global::ObjectsComparer.Comparer<ScapToProgramOptions> InitializeComparer()
    {
        return new global::ObjectsComparer.Comparer<ScapToProgramOptions>().Ignore(x => x.ScapItems);
    }
}

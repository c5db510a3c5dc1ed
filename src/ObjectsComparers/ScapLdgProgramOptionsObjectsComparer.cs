/*
 * Builds the comparer for ScapLdgProgramOptions and leaves ScapItems out of the comparison, so
 * options that differ only in their items count as equal.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapBoeing.Scap.Landing;

namespace IxbeRio.ScapBoeing.ObjectsComparers;

public class ScapLdgProgramOptionsObjectsComparer : ObjectsComparerBase<ScapLdgProgramOptions>
{
    protected override global::ObjectsComparer.Comparer<ScapLdgProgramOptions> InitializeComparer()
    {
        return new global::ObjectsComparer.Comparer<ScapLdgProgramOptions>().Ignore(x => x.ScapItems);
    }
}

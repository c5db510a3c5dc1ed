/*
 * Fills gaps in a ScapArray so that every position from 1 up to the highest position in Items has
 * an ItemMap entry.
 */
using System.Linq;
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapBoeing.Scap.Extensions;

internal static class ScapExtensions
{
    public static ScapArray ComplementMissingScapItems(this ScapArray scapArray)
    {
        var max = scapArray.Items.Max(x => x.Position);

        for (var i = 1; i <= max; ++i)
        {
            // For example, entries at positions 1 and 4 gain blank items at 2 and 3. The same
            // array is modified in place and returned.
            if (!scapArray.ItemMap.ContainsKey(i))
            {
                scapArray.ItemMap[i] = new ScapItem(i, null!, null!);
            }
        }

        return scapArray;
    }
}

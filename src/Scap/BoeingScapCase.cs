/*
 * Exposes a Boeing case's option and configuration arrays, POPT, CONF, POPTL and CONFL, by name
 * from the inherited Arrays. Each lookup takes the first match, passes it through
 * ComplementMissingScapItems, and gives null if the array is absent. RemainArrays lists every
 * other array, and all properties are recomputed on each access.
 */
using System.Collections.Generic;
using System.Linq;
using IxbeRio.ScapBoeing.Scap.Extensions;
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapBoeing.Scap
{
    /// <summary>
    /// If an array name repeats, the named property returns the first occurrence, while
    /// RemainArrays excludes every occurrence of those four names.
    /// </summary>
    public class BoeingScapCase : ScapCase
    {
        public BoeingScapCase(int id) : base(id)
        {
        }

        /// <summary>
        /// Take-Off calculation
        /// </summary>
        public ScapArray Popt => Arrays.FirstOrDefault(x => x.Name == "POPT")?.ComplementMissingScapItems();

        /// <summary>
        /// Conf 
        /// </summary>
        public ScapArray Conf => Arrays.FirstOrDefault(x => x.Name == "CONF")?.ComplementMissingScapItems();

        /// <summary>
        /// Landing calculation
        /// </summary>
        public ScapArray Poptl => Arrays.FirstOrDefault(x => x.Name == "POPTL")?.ComplementMissingScapItems();

        /// <summary>
        /// Conf
        /// </summary>
        public ScapArray Confl => Arrays.FirstOrDefault(x => x.Name == "CONFL")?.ComplementMissingScapItems();

        /// <summary>
        /// Remaining arrays except POPT, CONF, POPTL, CONFL
        /// </summary>
        public List<ScapArray> RemainArrays => Arrays.Where(x => x.Name != "POPT" &&
                                                                 x.Name != "CONF" && x.Name != "POPTL" &&
                                                                 x.Name != "CONFL").ToList();
    }
}

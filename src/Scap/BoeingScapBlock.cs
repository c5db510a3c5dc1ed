/*
 * Wraps one Boeing SCAP case in a block and derives the variables for a parametric run from that
 * case. The constructor stores the case both as BoeingCase and as the only entry of the inherited
 * Cases list, so Cases[0] and BoeingCase are the same object. InputVariables reads the XMET and
 * XMETL arrays through Cases[0], while OutputVariables chooses a fixed set of result positions
 * based on whether BoeingCase has a POPT or POPTL array. Both getters build a new list on every
 * access. ScapParametricVariable pairs an array name and item position with an optional list of
 * values.
 */
using System.Collections.Generic;
using System.Linq;
using IxbeRio.ScapCommon.Scap.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapBoeing.Scap
{
    public class BoeingScapBlock : ScapBlock
    {
        public BoeingScapBlock(int id, BoeingScapCase boeingCase) : base(id)
        {
            BoeingCase = boeingCase;
            // Capacity 1, because a block here holds exactly one case.
            Cases = new List<ScapCase>(1)
            {
                boeingCase,
            };
        }

        public BoeingScapCase BoeingCase { get; }

        /// <summary>
        /// Returns at most two variables, XMET then XMETL, both at position 1. Each one's Values
        /// holds the position-1 item value twice; for example, an XMET item 1 of 15 gives [15, 15].
        /// A missing array is skipped, and a missing position-1 item gives [null, null].
        /// </summary>
        public List<ScapParametricVariable> InputVariables
        {
            get
            {
                List<ScapParametricVariable> result = new List<ScapParametricVariable>();

                // not initialized
                if (Cases == null || !Cases.Any()) return result;

                // Names are matched exactly and case-sensitively, and only the first matching
                // array is used.
                var xmet = Cases[0].Arrays.FirstOrDefault(sa => sa.Name == "XMET");
                if (xmet != null)
                {
                    var itemValue = xmet.Items.FirstOrDefault(si => si.Position == 1)?.Value;
                    result.Add(new(xmet.Name, 1)
                    {
                        Values = new()
                        {
                            itemValue,
                            itemValue
                        }
                    });
                }

                var xmetl = Cases[0].Arrays.FirstOrDefault(sa => sa.Name == "XMETL");
                if (xmetl != null)
                {
                    var itemValue = xmetl.Items.FirstOrDefault(si => si.Position == 1)?.Value;
                    result.Add(new(xmetl.Name, 1)
                               {
                                   Values = new()
                                   {
                                       itemValue,
                                       itemValue
                                   }
                               });
                }

                return result;
            }
        }

        /// <summary>
        /// A POPT array takes precedence, giving eight CLIMIT positions in the listed order, which
        /// is not sorted. Only POPTL gives the single CLIMIL position 1, and neither gives an empty
        /// list.
        /// </summary>
        public List<ScapParametricVariable> OutputVariables
        {
            get
            {
                if (BoeingCase.Popt != null)
                {
                    return new()
                    {
                        new("CLIMIT", 1),
                        new("CLIMIT", 7),
                        new("CLIMIT", 13),
                        new("CLIMIT", 19),
                        new("CLIMIT", 6),
                        new("CLIMIT", 5),
                        new("CLIMIT", 27),
                        new("CLIMIT", 28),
                    };
                }

                if (BoeingCase.Poptl != null)
                {
                    return new()
                    {
                        new("CLIMIL", 1)
                    };
                }

                return new();
            }
        }
    }

    public class ScapParametricVariable
    {
        public ScapParametricVariable(string arrayName, int position)
        {
            ArrayName = arrayName;
            Position = position;
        }

        public string ArrayName { get; set; }
        public int Position { get; set; }

        /// <summary>
        /// The constructor leaves Values null; in this code, only InputVariables fills it, through
        /// an initializer.
        /// </summary>
        public List<object> Values { get; set; }
    }
}

/*
 * Splits a list of integers into runs in which each item differs from the previous one by at most
 * 1 either way, keyed by each run's first item: [1,2,3,7,8,10] gives {1:[1,2,3], 7:[7,8],
 * 10:[10]}.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObroVik.AddIns.TransposeByKeyColumns
{
    class Utils
    {
        /// <summary>
        /// An empty list throws at First(), and two runs starting with the same item, as in
        /// [1,5,1], make Add throw.
        /// </summary>
        public static Dictionary<int, List<int>> GroupNear(List<int> items)
        {
            Dictionary<int, List<int>> ret = new Dictionary<int, List<int>>();
            int old = items.First();
            List<int> gr = null;
            foreach (var c in items)
            {
                if (gr != null && Math.Abs(old - c) > 1 && gr.Count > 0)
                {
                    ret.Add(gr.First(), gr);
                    gr = null;
                }
                if (gr == null)
                {
                    gr = new List<int>();
                }
                gr.Add(c);
                old = c;
            }
            if (gr != null && gr.Count > 0)
            {
                ret.Add(gr.First(), gr);
            }

            return ret;
        }


    }
}

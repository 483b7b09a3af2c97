using System;
using System.Linq;

namespace ObroVik.AddIns.xlRandomFill
{
    /// <summary>
    /// Generates combinations from a given string.
    /// </summary>
    /// <remarks>
    /// If the same character appears multiple times, then they also occur multiple times in the output.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Combinations
    {
        /// <summary>
        /// Indices into v for the current combination. Each is below n and the array is strictly
        /// increasing.
        /// </summary>
        readonly int[] counter;
        readonly uint m, n;
        readonly string v;

        /// <summary>
        /// Create a new instance of Combinations
        /// </summary>
        /// <param name="v">string of letters to choose from</param>
        /// <param name="m">number of letters in a combination</param>
        public Combinations(ref string v, uint m, uint n)
        {
            // m above n would need more distinct positions than the string provides.
            if (m > n) { throw new Exception("m cannot be more than n"); }
            this.v = v;
            this.m = m;
            this.n = n;
            counter = new int[m];
            for (int i = 0; i < counter.Length; i++)
            {
                counter[i] = i;
            }
        }

        /// <summary>
        /// Copies the first m characters of v, taken at indices 0..m-1. Returns true only when more
        /// combinations follow, so false when m equals n (one combination) or m is 0.
        /// </summary>
        public bool FirstCombination (out object[] outv)
        {
            outv = new object[m];
            for (uint i = 0; i < m; i++)
            {
                outv[i] = v [counter[i]];
            }
            if (m != n && m != 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Advances counter to the next index set in lexicographic order and returns its
        /// characters. For v "abcd" with m 2, the order is ab, ac, ad, bc, bd, cd.
        /// </summary>
        public bool NextCombination (out object[] outv)
        {
            // attempt to increment the last character
            if (counter[m - 1] < n - 1)
            {
                // The last index may rise up to n - 1, so for n 4 it moves through 1, 2 and 3.
                counter[m - 1]++;
            }
            else
            {
                // start at the back but disregard last character
                for (uint i = m - 2; i >= 0; i--)
                {
                    if (counter[i] < n - m + i)
                    {
                        counter[i]++;
                        // reset every character that followed to last used +1
                        for (uint j = i + 1; j < m; j++)
                            counter[j] = counter[j - 1] + 1;
                        break;
                    }
                }
            }
            outv = new object[m];
            for (uint i = 0; i < m; i++)
            {
                outv [i] = v[counter[i]];
            }

            // The last combination starts at index n - m, as in {2,3} for n 4 and m 2. Once
            // counter[0] reaches it, the output just built is the final one.
            if (counter[0] == n - m)  // 0 is last one possible index
                return false; // we're done
            else
                return true;
        }

    }
}

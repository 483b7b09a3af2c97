using System;

namespace ObroVik.AddIns.xlRandomFill {
    /// <summary>
    /// The MT19937 generator Random Fill draws its values with. Upper bounds are inclusive: the
    /// callers pick list and string indexes with Next(Count - 1).
    /// </summary>
    internal class MersenneTwister {
        private readonly uint[] mt = new uint[624];
        private int mti;

        public MersenneTwister(int seed) {
            mt[0] = (uint)seed;
            for (mti = 1; mti < 624; mti++)
                mt[mti] = 1812433253u * (mt[mti - 1] ^ (mt[mti - 1] >> 30)) + (uint)mti;
        }

        private uint nextUInt() {
            if (mti >= 624) {
                for (int k = 0; k < 624; k++) {
                    uint y = (mt[k] & 0x80000000u) | (mt[(k + 1) % 624] & 0x7fffffffu);
                    mt[k] = mt[(k + 397) % 624] ^ (y >> 1) ^ ((y & 1u) != 0 ? 0x9908b0dfu : 0u);
                }
                mti = 0;
            }
            uint x = mt[mti++];
            x ^= x >> 11;
            x ^= (x << 7) & 0x9d2c5680u;
            x ^= (x << 15) & 0xefc60000u;
            return x ^ (x >> 18);
        }

        /// <summary>A number in [0, 1).</summary>
        public double NextDouble() { return nextUInt() * (1.0 / 4294967296.0); }

        /// <summary>A number in (0, 1).</summary>
        public double NextDoublePositive() { return (nextUInt() + 0.5) * (1.0 / 4294967296.0); }

        /// <summary>An integer in [0, maxValue].</summary>
        public int Next(int maxValue) { return Next(0, maxValue); }

        /// <summary>An integer in [minValue, maxValue].</summary>
        public int Next(int minValue, int maxValue) {
            if (maxValue < minValue) throw new ArgumentOutOfRangeException("maxValue");
            return (int)(minValue + (long)(NextDouble() * ((long)maxValue - minValue + 1)));
        }
    }
}

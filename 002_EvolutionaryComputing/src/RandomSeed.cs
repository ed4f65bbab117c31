using System;

namespace EvolutionaryComputing
{
    /// <summary>
    /// Seeds every generator from one shared source. A Random seeded from the clock repeats the
    /// sequence of any other made in the same tick, which the solvers of parallel benchmark
    /// threads would otherwise share.
    /// </summary>
    internal static class RandomSeed
    {
        private static readonly Random _seeds = new Random();

        public static Random CreateRandom()
        {
            lock (_seeds)
            {
                return new Random(_seeds.Next());
            }
        }
    }
}

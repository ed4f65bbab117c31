using System;

namespace EvolutionaryComputing
{
    public class RandomIntGenerator
    {
        private Random _random { get; set; }

        public RandomIntGenerator()
        {
            _random = RandomSeed.CreateRandom();
        }

        /// <summary>
        /// Both bounds are included, e.g. Generate(0, count - 1) picks any index of a list.
        /// </summary>
        public int Generate(int min, int max)
        {
            return _random.Next(min, max + 1);
        }
    }
}

using EvolutionaryComputing.Data.Data.Populations;
using EvolutionaryComputing.Data.Results.Stats;

namespace EvolutionaryComputing.Data.Utils
{
    public static class PSOUtils
    {
        private const double MaxW = 0.9;
        private const double MinW = 0.4;

        /// <summary>
        /// The result of one run: a copy of the best instance, its value as Min, the best value
        /// after the first evaluation as Max, and the statistics of the population.
        /// </summary>
        public static FunctionSolution CreateSolution(IPSOPopulation population, double startValue, int iteration, int evaluations)
        {
            var bestInstance = new VectorXD(population.BestInstance.Values.Length);
            population.BestInstance.WriteTo(bestInstance);

            return new FunctionSolution
            {
                BestInstance = bestInstance,
                Min = bestInstance.Value,
                Max = startValue,
                Iteration = iteration,
                PopulationStats = PopulationStats.Create(population, iteration)
            };
        }

        /// <summary>
        /// Inertia weight that falls linearly from 0.9 at the start to 0.4 at maxIterations.
        /// </summary>
        public static double GetW(int iteration, int maxIterations)
        {
            return MaxW - (MaxW - MinW) * iteration / maxIterations;
        }

        /// <summary>
        /// Learning probability of a comprehensive learning PSO particle: from 0.05 for the first
        /// particle up to 0.5 for the last, growing exponentially with the index.
        /// </summary>
        public static double GetCLPSOPc(int particleIndex, int populationSize)
        {
            return 0.05 + 0.45 * (Math.Exp(10.0 * particleIndex / (populationSize - 1)) - 1) / (Math.Exp(10) - 1);
        }
    }
}

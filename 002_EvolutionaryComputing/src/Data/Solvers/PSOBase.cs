/*
 * Fixes at construction the values the PSO solvers derive from dimension count, evaluation budget
 * and bounds: swarm size by dimension, iteration limits from the budget, and a velocity limit of a
 * quarter of the search range. Subclasses advance the swarm through SetNextPopulation, which hands
 * their PSOStrategy to the population and returns its evaluation count.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Data.Populations;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Utils;

namespace EvolutionaryComputing.Data.Solvers
{
    /// <summary>
    /// Parameters and state shared by the PSO solvers: coefficients, swarm size, evaluation budget,
    /// velocity limit and the diversity of the swarm.
    /// </summary>
    public class PSOBase
    {
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// C1, C2 and W default to the common constriction-factor values; subclasses may set
        /// others.
        /// </summary>
        protected double C1 { get; set; } = 1.49618;

        protected double C2 { get; set; } = 1.49618;

        protected double W { get; set; } = 0.7298;

        protected double Range;
        protected double VMax;
        protected int Iteration;
        protected int MaxIterations;
        protected double _diagonalSize;
        protected Diversity _diversityDst;

        protected double DiagonalSize => _diagonalSize;

        protected int Dimmensions { get; set; }

        protected int MaxFes { get; set; }

        protected int PopulationSize { get; set; }

        protected int MaxNoUpdates { get; set; }

        protected ICecFunction Function { get; set; }

        protected RandomDoubleGenerator RandomDoubleGenerator { get; set; }

        protected Diversity DiversityDst { get => _diversityDst; set => _diversityDst = value; }

        protected UpdateValueData UpdateValueData { get; set; }

        /// <summary>
        /// PopulationSize is set before MaxIterations and MaxNoUpdates, which divide by it. For 10
        /// dimensions and maxFes 1010: 20 particles, MaxIterations 50, rounded-up iteration count
        /// 51, MaxNoUpdates 51 / 20 = 2.
        /// </summary>
        public PSOBase(int dimmensions, int maxFes, double boundingMin, double boundingMax, PSOFlag psoFlags, string name, ParticlePerformanceMesureType performanceMesureType)
        {
            Id = name;
            Name = name;
            UpdateValueData = new UpdateValueData();
            Dimmensions = dimmensions;
            MaxFes = maxFes;
            PopulationSize = GetPopulationSize(dimmensions);
            // Integer division, as in Init, so subclasses can derive their limits from it.
            MaxIterations = MaxFes / PopulationSize;
            MaxNoUpdates = (CalculateIterationsCount(MaxFes, PopulationSize)/20);
            RandomDoubleGenerator = new RandomDoubleGenerator();
            Range = boundingMax - boundingMin;
            // Bounds -100 and 100 give Range 200 and VMax 50.
            VMax = Range / 4;
            DiversityDst = new Diversity(dimmensions);
            _diagonalSize = Statistics.GetDiagonalSize(boundingMin, boundingMax, dimmensions);
        }

        private int GetPopulationSize(int dimmensions)
        {
            // Up to 2 dimensions give 10 particles, 3 to 10 give 20, more give 50; zero or
            // negative counts fall in the first case.
            if (dimmensions <= 2) return 10;
            else if (dimmensions <= 10) return 20;
            else return 50;
        }

        protected int CalculateIterationsCount(int maxFes, int populationSize)
        {
            return (int)Math.Ceiling((double)maxFes / populationSize);
        }

        /// <returns>Number of evaluations</returns>
        protected int SetNextPopulation(IPSOPopulation population, IPsoSolver solver, bool regenerateNeighbors)
        {
            return population.SetNextPopulation(solver.PSOStrategy, regenerateNeighbors);
        }
    }
}

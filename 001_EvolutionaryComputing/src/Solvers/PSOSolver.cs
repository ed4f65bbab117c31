/*
 * Runs particle swarm optimisation on one function. Solve evaluates a random population and
 * records its best value. It then keeps calling Population.SetNextPopulation with PSOStrategy and
 * adds up the evaluations returned until the count reaches MaxFes. PSOStrategy moves one particle:
 * it updates the velocity toward the particle's own best and Population.PrevBestInstance, reflects
 * the new position into the bounds, evaluates it, and updates the personal and global bests. The
 * population and scratch vector are created in the constructor and reused by every Solve call.
 */
namespace EvolutionaryComputing.Solvers
{
    using EvolutionaryComputing.Data;
    using EvolutionaryComputing.Functions;
    using EvolutionaryComputing.Utils;

    public class PSOSolver : ISolver
    {
        public string Name { get; } = "PSO";
        protected int Dimmensions { get; set; }
        protected int MaxFes { get; set; }
        protected int PopulationSize { get; set; }
        protected IFunction Function { get; set; }
        protected RandomDoubleGenerator RandomDoubleGenerator { get; set; }
        protected RandomIntGenerator RandomIntGenerator { get; set; }
        protected PSOPopulation Population { get; set; }
        /// <summary>
        /// C1 weighs the pull toward the particle's own best, C2 weighs the pull toward
        /// Population.PrevBestInstance, and W keeps a share of the old velocity.
        /// </summary>
        protected double C1 { get; } = 1.49618;
        protected double C2 { get; } = 1.49618;
        protected double W { get; } = 0.7298;

        /// <summary>
        /// Scratch vector of the problem's size, passed to every Function.Evaluate call.
        /// </summary>
        private VectorXD TempVectorForScaling;

        public PSOSolver(int dimmensions, int maxFes, double boundingMin, double boundingMax)
        {
            this.Dimmensions = dimmensions;
            this.TempVectorForScaling = new VectorXD(dimmensions);
            this.MaxFes = maxFes;
            this.PopulationSize = this.GetPopulationSize(dimmensions);
            this.RandomIntGenerator = new RandomIntGenerator();
            this.RandomDoubleGenerator = new RandomDoubleGenerator();

            this.Population = new PSOPopulation(boundingMin, boundingMax, PopulationSize, dimmensions);
        }
        /// <summary>
        /// For example, 2 dimensions give 10 particles, 10 dimensions give 20 and 30 dimensions
        /// give 50.
        /// </summary>
        private int GetPopulationSize(int dimmensions)
        {
            if (dimmensions <= 2)
                return 10;
            if (dimmensions <= 10)
                return 20;
            else
                return 50;
        }
        public FunctionSolution Solve(IFunction function)
        {
            this.Function = function;
            this.Population.Init();

            FunctionSolution functionSolution = new FunctionSolution();

            Population.InitializeRandom();
            var functionEvaluations = Population.EvaluateAndRememberBest(function, this.TempVectorForScaling);
            // Max keeps the best value of the initial random population, before any update.
            functionSolution.Max = Population.BestInstance.Value;
            // The budget is checked only between SetNextPopulation calls, so the returned
            // evaluation count can exceed MaxFes.
            while (functionEvaluations < MaxFes)
            {
                functionEvaluations += this.Population.SetNextPopulation(PSOStrategy, this.C1, this.C2, this.W);
            }

            functionSolution.BestInstance = Population.BestInstance;
            functionSolution.Iteration = functionEvaluations;
            functionSolution.Values = this.Population.Values;
            functionSolution.Min = Population.BestInstance.Value;

            return functionSolution;
        }

        private bool PSOStrategy(VectorXD xi, VectorXD speed, VectorXD pBest, double c1, double c2, double w)
        {
            var speedValues = speed.Values;
            var pBestValues = pBest.Values;
            var prevBestValues = Population.PrevBestInstance.Values;
            var xiValues = xi.Values;
            var minBound = Population.InstanceGenerator.Min;
            var maxBound = Population.InstanceGenerator.Max;
            for (int i = 0, max = xiValues.Length; i < max; i++)
            {
                // Fresh random factors are drawn for every coordinate, so each dimension is pulled
                // by a different amount.
                var randC1 = this.RandomDoubleGenerator.GenerateZeroToOne();
                var randC2 = this.RandomDoubleGenerator.GenerateZeroToOne();

                speedValues[i] = w * speedValues[i] + c1 * randC1 * (pBestValues[i] - xiValues[i]) + c2 * randC2 * (prevBestValues[i] - xiValues[i]);
                xiValues[i] = BoundaryUtils.ReflectIfNecessary(xiValues[i] + speedValues[i], minBound, maxBound);
            }

            xi.Value = Function.Evaluate(xi, this.TempVectorForScaling);

            // Only a strict improvement replaces the personal best, and the global best is
            // compared only in that case. The return value tells the caller whether pBest changed.
            if (xi.Value < pBest.Value)
            {
                xi.WriteTo(pBest);
                if (xi.Value < Population.BestInstance.Value)
                {
                    xi.WriteTo(Population.BestInstance);
                }
                return true;
            }
            else
                return false;
        }
    }
}

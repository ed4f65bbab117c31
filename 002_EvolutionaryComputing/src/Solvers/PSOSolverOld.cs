using System;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Data.Populations;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Solvers
{
    /// <summary>
    /// Global-best PSO variant: every particle is pulled towards its own best and towards the
    /// previous global best of the whole swarm.
    /// </summary>
    public class PSOSolverOld : ISolver
    {
        public string Id { get; set; } = "PSOld";

        public string Name { get; set; } = "PSOld";

        protected double C1 { get; set; } = 1.49618;

        protected double C2 { get; set; } = 1.49618;

        protected double W { get; set; } = 0.7298;

        protected double Range;
        protected double VMax;
        protected int Iteration;
        protected int MaxIterations;
        protected double DiagonalSize;

        protected int Dimmensions { get; set; }

        protected int MaxFes { get; set; }

        protected int PopulationSize { get; set; }

        protected int MaxNoUpdates { get; set; }

        protected ICecFunction Function { get; set; }

        protected RandomDoubleGenerator RandomDoubleGenerator { get; set; }

        protected RandomIntGenerator RandomIntGenerator { get; set; }

        protected PSOPopulationOld Population { get; set; }

        protected Diversity DiversityDst { get; set; }

        protected UpdateValueData UpdateValueData { get; set; }

        public PSOSolverOld(int dimmensions, int maxFes, double boundingMin, double boundingMax)
        {
            UpdateValueData = new UpdateValueData();
            Dimmensions = dimmensions;
            MaxFes = maxFes;            
            PopulationSize = GetPopulationSize(dimmensions);
            // The stagnation limit is one twentieth of the iteration count, e.g. maxFes 10000 with
            // 20 particles gives 500 iterations and a limit of 25.
            MaxNoUpdates = (CalculateIterationsCount(MaxFes, PopulationSize)/20);
            RandomIntGenerator = new RandomIntGenerator();
            RandomDoubleGenerator = new RandomDoubleGenerator();
            Population = new PSOPopulationOld(boundingMin, boundingMax, PopulationSize, dimmensions);
            Range = boundingMax - boundingMin;
            // Each velocity component is clamped to a quarter of the search range, e.g. bounds
            // -100..100 give VMax 50.
            VMax = Range / 4;
            DiversityDst = new Diversity(dimmensions);
            DiagonalSize = Statistics.GetDiagonalSize(boundingMin, boundingMax, dimmensions);
        }

        private int GetPopulationSize(int dimmensions)
        {
            // Swarm size grows with dimension: 10 up to 2D, 20 up to 10D, 50 beyond that.
            if (dimmensions <= 2) return 10;
            else if (dimmensions <= 10) return 20;
            else return 50;
        }

        public virtual void Init(ICecFunction function)
        {
            Iteration = 0;
            // Integer division, so this can be one lower than the ceiling used for MaxNoUpdates
            // when maxFes is not a multiple of the swarm size.
            MaxIterations = MaxFes / PopulationSize;
            Function = function;
            Population.Init(MaxFes, C1, C2, W);
            Population.InitializeRandom();
        }

        public FunctionSolution Solve(ICecFunction function)
        {
            Init(function);

            var numEvals = Population.EvaluateAndRememberBest(function);
            // This is the best value after the initial evaluation only, captured before any
            // iteration runs.
            var fBest = Population.BestInstance.Value;

            double itersCount = CalculateIterationsCount(MaxFes, PopulationSize);
            // The loop ends only once the budget is reached, so the final count can exceed MaxFes
            // by part of an iteration.
            while (numEvals < MaxFes)
            {
                numEvals += Population.SetNextPopulation(PSOStrategy, false);
                Iteration++;
            }

            Population.FinishNoUpdates();

            var solution = PSOUtils.CreateSolution(Population, fBest, Iteration, numEvals);

            return solution;
        }

        private int CalculateIterationsCount(int maxFes, int populationSize)
        {
            return (int)Math.Ceiling((double)maxFes / (double)populationSize);
        }

        /// <summary>
        /// Moves one particle and evaluates it; returns 2 for a new global best, 1 for a new
        /// personal best only, and 0 for no improvement.
        /// </summary>
        public int PSOStrategy(IParticle xi)
        {
            var xBest = xi.PBest;
            var velocity = xi.Speed.Values;
            var xBestVals = xBest.Values;
            // The pull uses the previous global best, not the current one, so improvements made
            // earlier in this iteration do not steer later particles.
            var globalBestVals = Population.PrevBestInstance.Values;
            var xiVals = xi.Values;
            var min = Population.InstanceGenerator.Min;
            var max = Population.InstanceGenerator.Max;
            var dimmensions = xiVals.Length;
            double vNext = 0;
            var randomXi = Population.GetRandomParticle();
            var randomXiVals = randomXi.Values;

            double w = xi.W;
            double c1 = xi.C1;
            double c2 = xi.C2;
            double c3 = xi.C3;
            double vkoef = xi.VKoef;

            bool clamped = false;
            bool reflected;
            for (var d = 0; d < dimmensions; d++)
            {
                var r1 = RandomDoubleGenerator.GenerateZeroToOne();
                var r2 = RandomDoubleGenerator.GenerateZeroToOne();
                var r3 = RandomDoubleGenerator.GenerateZeroToOne();

                vNext = (velocity[d] * w) + (c1 * r1 * (xBestVals[d] - xiVals[d])) + (c2 * r2 * (globalBestVals[d] - xiVals[d]));
                // The random-particle term adds that particle's raw position rather than a
                // difference to xi, so it is not centred on the moving particle.
                vNext += (randomXiVals[d] * c3 * r3);

                if (vNext < -VMax)
                {
                    vNext = -VMax;
                }
                if (vNext > VMax)
                {
                    vNext = VMax;
                }

                velocity[d] = vNext;
                // The clamped velocity is scaled by VKoef before moving; the new position is then
                // reflected back inside [min, max].
                xiVals[d] = Utils.BoundaryUtils.ReflectIfNecessary(xiVals[d] + velocity[d] * vkoef, min, max, out reflected);
                clamped |= reflected;
            }

            // Once any dimension is reflected, VKoef is reset to 1 for later moves.
            if (clamped) xi.VKoef = 1;

            xi.Value = Population.Evaluate(Function, xi);
            // Diversity is recomputed after every single particle evaluation, so its cost grows
            // with swarm size times dimension per move.
            Statistics.GetDiversity(Population.Items, DiversityDst, DiagonalSize);

            if (xi.Value < xBest.Value)
            {
                if (xi.Value < Population.BestInstance.Value)
                {
                    Population.UpdateGBestValue(UpdateValueData, xi, DiversityDst, Iteration);
                    RestoreParticleParams(xi);
                    // The personal best is overwritten only after the update calls, which still
                    // compare against the old personal best.
                    xi.WriteTo(xBest);
                    return 2;
                }
                else
                {
                    xi.UpdatePBestValue(UpdateValueData, Population.BestInstance, DiversityDst, Iteration, MaxIterations);

                    // Particle parameters are adapted only after more than MaxNoUpdates
                    // consecutive iterations without a global improvement.
                    if(UpdateValueData.NoUpdatesCount > MaxNoUpdates)
                    {
                        UpdateParticleParams(xi, DiversityDst);
                    }

                    xi.WriteTo(xBest);
                    return 1;
                }
            }
            else
            {
                xi.IncNoUpdatesCount(UpdateValueData, xi.PBest, Population.BestInstance, DiversityDst, Iteration, MaxIterations);
                if (UpdateValueData.NoUpdatesCount > MaxNoUpdates)
                {
                    UpdateParticleParams(xi, DiversityDst);
                }
                return 0;
            }
        }

        /// <summary>
        /// Hook for subclasses; the base solver keeps particle parameters fixed.
        /// </summary>
        public virtual void UpdateParticleParams(IParticle particle, Diversity diversity)
        {            
        }

        public virtual void RestoreParticleParams(IParticle particle)
        {
        }
    }
}

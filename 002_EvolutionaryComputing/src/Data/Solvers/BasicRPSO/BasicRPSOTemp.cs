/*
 * Runs a particle swarm optimiser on a CEC benchmark function until the evaluation budget is
 * spent, with particles bounced back into the search box when they leave it. Solve calls Init,
 * evaluates the random swarm, and then hands PSOStrategy to Population.SetNextPopulation once per
 * iteration. PSOStrategy moves one particle, evaluates it and updates the global, low-group and
 * personal bests. Particles whose shared no-update count passes MaxNoUpdates are flagged as low
 * and then steer toward the low-group best. Every 200 iterations the low particles are
 * reinitialised.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Data.Populations;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Solvers;
using EvolutionaryComputing.Utils;
using System;

namespace EvolutionaryComputing.Data.Solvers.BasicRPSO
{
    public class BasicRPSOTemp : ISolver
    {
        /// <summary>
        /// Default acceleration weights and inertia; Population.Init copies them into each
        /// particle, and PSOStrategy reads the particle's own copies.
        /// </summary>
        protected double C1 { get; set; } = 1.49618;
        protected double C2 { get; set; } = 1.49618;
        protected double W { get; set; } = 0.7298;
        protected double Range;
        /// <summary>
        /// Velocity limit per dimension, set to 20% of the search range: bounds -100..100 give
        /// Range 200 and VMax 40.
        /// </summary>
        protected double VMax;

        /// <summary>
        /// Counts iterations since the last InitLowParticles call; Init resets it so each run
        /// starts from zero.
        /// </summary>
        private int LowCounter = 0;

        protected int Iteration;
        protected int MaxIterations;

        protected double DiagonalSize;

        protected bool UseDecreasingW = false;

        public string Id { get; set; }
        public string Name { get; set; }

        protected int Dimmensions { get; set; }
        protected int MaxFes { get; set; }
        protected int PopulationSize { get; set; }
        protected int MaxNoUpdates { get; set; }
        protected ICecFunction Function { get; set; }
        protected RandomDoubleGenerator RandomDoubleGenerator { get; set; }
        protected RandomIntGenerator RandomIntGenerator { get; set; }
        protected RPSOPopulation Population { get; set; }

        protected Diversity DiversityDst { get; set; }

        /// <summary>
        /// Set by the PBest flag; when true, a particle that sets a new global best also copies
        /// itself into its personal best directly.
        /// </summary>
        protected bool V2 { get; set; }

        protected UpdateValueData UpdateValueData { get; set; }

        public BasicRPSOTemp(int dimmensions, int maxFes, double boundingMin, double boundingMax, PSOFlag psoFlags)
        {
            V2 = psoFlags.HasFlag(PSOFlag.PBest);
            UseDecreasingW = psoFlags.HasFlag(PSOFlag.DecreasingW);

            this.UpdateValueData = new UpdateValueData();

            var p = false;
            // Id gets a "V" suffix for the PBest flag and a "D" suffix for the DecreasingW flag.
            this.Id = "BasicRPSOTemp" + (p ? "P" : "") + (V2 ? "V" : "") + (UseDecreasingW ? "D" : "");
            this.Name = Id;
            Dimmensions = dimmensions;
            MaxFes = maxFes;
            PopulationSize = PSOUtils.GetPopulationSize(dimmensions);
            MaxNoUpdates = 500;
            RandomIntGenerator = new RandomIntGenerator();
            RandomDoubleGenerator = new RandomDoubleGenerator();
            Population = new RPSOPopulation(boundingMin, boundingMax, PopulationSize, dimmensions);

            Range = boundingMax - boundingMin;
            VMax = Range * 0.2;

            DiversityDst = new Diversity(dimmensions);
            DiagonalSize = Statistics.GetDiagonalSize(boundingMin, boundingMax, dimmensions);
        }

        public virtual void Init(ICecFunction function)
        {
            Iteration = 0;
            LowCounter = 0;
            // Integer division, so 10000 evaluations with 30 particles gives 333; GetW uses this
            // as the length of the schedule.
            MaxIterations = MaxFes / PopulationSize;

            Function = function;
            Population.Init(MaxFes, C1, C2, W);
            Population.InitializeRandom();
        }

        public FunctionSolution Solve(ICecFunction function)
        {
            Init(function);

            int evaluations = Population.EvaluateAndRememberBest(function);
            // The initial swarm's best value is kept so the returned solution can report it
            // alongside the final best.
            var defaultBest = Population.BestInstance.Value;

            this.Iteration = 1;
            while (evaluations < MaxFes)
            {
                // PSOStrategy reads the inertia from each particle rather than the W field, so the
                // new value has to be pushed into every item.
                if (UseDecreasingW)
                {
                    W = PSOUtils.GetW(this.Iteration, this.MaxIterations);
                    for (int i = 0; i < Population.Items.Count; i++)
                    {
                        Population.Items[i].W = W;
                    }
                }
                // The value that SetNextPopulation returns is added to the evaluation count, and
                // the loop stops once that count reaches MaxFes.
                evaluations += Population.SetNextPopulation(this.PSOStrategy, false);
                this.Iteration++;
                LowCounter++;
                if (LowCounter >= 200)
                {
                    LowCounter = 0;
                    Population.InitLowParticles();
                }
            }
            Population.FinishNoUpdates();
            return PSOUtils.CreateSolution(Population, defaultBest, this.Iteration, evaluations);
        }

        /// <summary>
        /// Rounds up: 1000 evaluations with 30 particles gives 34.
        /// </summary>
        private int CalculateIterationsCount(int maxFes, int populationSize)
        {
            //iteration count
            return (int)Math.Ceiling((double)maxFes / populationSize);
        }

        /// <summary>
        /// Returns 2 when the particle sets a new global best, 1 when it improves its personal
        /// best, and 0 otherwise.
        /// </summary>
        private int PSOStrategy(IParticle xi, bool lowPopulation)
        {
            var pbest = xi.PBest;
            var vi = xi.Speed.Values;
            var pbesti = pbest.Values;
            // Low particles are pulled toward the low-group best instead of the swarm's global
            // best.
            var gbest = lowPopulation ? Population.LowBestInstance.Values : Population.BestInstance.Values;
            var xii = xi.Values;

            var low = Population.InstanceGenerator.Min;
            var high = Population.InstanceGenerator.Max;

            var length = xii.Length;

            double vij = 0;
            var w = xi.W;
            var c1 = xi.C1;
            var c2 = xi.C2;
            var c3 = xi.C3;
            var vkoef = xi.VKoef;

            var wasReflection = false;
            bool r = false;
            for (int j = 0; j < length; j++)
            {
                var r1 = RandomDoubleGenerator.GenerateZeroToOne();
                var r2 = RandomDoubleGenerator.GenerateZeroToOne();
                var r3 = RandomDoubleGenerator.GenerateZeroToOne();
                // Uses the standard inertia-weighted velocity update; c3, r3 and the w from the W
                // field are not used in it.
                vij = vi[j] * w + c1 * r1 * (pbesti[j] - xii[j]) + c2 * r2 * (gbest[j] - xii[j]);

                // Each velocity component is clamped to the range [-VMax, VMax].
                if (vij < -VMax)
                {
                    vij = -VMax;
                }
                if (vij > VMax)
                {
                    vij = VMax;
                }

                vi[j] = vij;
                // VKoef scales the step, and a position that falls outside [low, high] is
                // reflected back inside the bounds.
                xii[j] = BoundaryUtils.ReflectIfNecessary(xii[j] + vi[j] * vkoef, low, high, out r);
                wasReflection |= r;
            }
            // If any dimension was reflected, VKoef is reset to 1.
            if (wasReflection)
            {
                xi.VKoef = 1;
            }

            xi.Value = Population.Evaluate(Function, xi);

            // Swarm diversity is recomputed after every single particle evaluation, so later
            // bookkeeping calls see the current spread.
            Statistics.GetDiversity(this.Population.Items, DiversityDst, DiagonalSize);

            if (xi.Value < pbest.Value)
            {
                // The low-group best is updated before the global best, so both already hold this
                // particle when it is a new global best.
                if (xi.Value < Population.BestInstance.Value)
                {
                    Population.UpdateLowGBestValue(xi, DiversityDst, Iteration);
                    Population.UpdateGBestValue(UpdateValueData, xi, DiversityDst, Iteration);

                    if (V2)
                    {
                        xi.WriteTo(pbest);
                    }

                    // A particle that produces a new global best loses its low status.
                    RestoreParticleParams(xi);

                    return 2;
                }
                else if (lowPopulation && xi.Value < Population.LowBestInstance.Value)
                {
                    Population.UpdateLowGBestValue(xi, DiversityDst, Iteration);
                    xi.UpdatePBestValue(UpdateValueData, Population.BestInstance, DiversityDst, Iteration, MaxIterations);
                    // IsOneOfBest is always false, so a particle is flagged as low only because
                    // UpdateValueData.NoUpdatesCount exceeds MaxNoUpdates.
                    if (UpdateValueData.NoUpdatesCount > MaxNoUpdates && !IsOneOfBest(xi.PBest.Value))
                    {
                        UpdateParticleParams(xi, this.DiversityDst);
                    }
                    return 1;
                }
                else
                {
                    xi.UpdatePBestValue(UpdateValueData, Population.BestInstance, DiversityDst, Iteration, MaxIterations);
                    if (UpdateValueData.NoUpdatesCount > MaxNoUpdates && !IsOneOfBest(xi.PBest.Value))
                    {
                        UpdateParticleParams(xi, this.DiversityDst);
                    }
                    return 1;
                }
            }
            else
            {
                // The no-update count is advanced when the particle fails to beat its personal
                // best.
                xi.IncNoUpdatesCount(UpdateValueData, xi.PBest, Population.BestInstance, DiversityDst, Iteration, MaxIterations);
                if (UpdateValueData.NoUpdatesCount > MaxNoUpdates && !IsOneOfBest(xi.PBest.Value))
                {
                    UpdateParticleParams(xi, this.DiversityDst);
                }
                return 0;
            }
        }

        protected bool IsOneOfBest(double particleValue)
        {
            return false;
        }

        /// <summary>
        /// Marks the particle as low with type Low1; the diversity argument is not read.
        /// </summary>
        protected void UpdateParticleParams(IParticle particle, Diversity diversity)
        {
            particle.Low = true;
            particle.LowType = LowType.Low1;
        }

        protected void RestoreParticleParams(IParticle particle)
        {
            particle.Low = false;
        }
    }
}

/*
 * Runs a particle swarm minimisation of a CEC benchmark function. Solve resets state through Init,
 * evaluates the random starting swarm, then calls SetNextPopulation repeatedly with PSOStrategy as
 * the per-particle move until the evaluation budget MaxFes is used up. PSOStrategy pulls each
 * particle towards its own best, the population's previous best and a random swarm member, then
 * reports how much it improved. The two empty virtual methods let subclasses adapt particle
 * parameters during the run.
 */
using System;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Data.Populations;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Solvers;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Solvers
{
    public class PSOSolver : PSOBase, ISolver, IPsoSolver
    {
        protected RandomIntGenerator RandomIntGenerator { get; set; }

        protected PSOPopulation Population { get; set; }

        public PSOSolver(int dimmensions, int maxFes, double boundingMin, double boundingMax, PSOFlag psoFlags, string name = "PSO", ParticlePerformanceMesureType performanceMesureType = ParticlePerformanceMesureType.BelowAvaragePbestValueUpdate)
            : base(dimmensions, maxFes, boundingMin, boundingMax, psoFlags, name, performanceMesureType)
        {
            RandomIntGenerator = new RandomIntGenerator();
            Population = new PSOPopulation(boundingMin, boundingMax, PopulationSize, dimmensions);
        }

        public virtual void Init(ICecFunction function)
        {
            Iteration = 0;
            // Integer division, so 10000 evaluations over a swarm of 30 gives 333 iterations; any
            // remainder is dropped.
            MaxIterations = MaxFes / PopulationSize;
            Function = function;
            Population.Init(MaxFes, C1, C2, W);
            Population.InitializeRandom();
        }

        public FunctionSolution Solve(ICecFunction function)
        {
            Init(function);

            // Diversity is filled before the first evaluation because EvaluateAndRememberBest
            // takes it as input.
            Statistics.GetDiversity(Population.Items, DiversityDst, DiagonalSize);
            var numEvals = Population.EvaluateAndRememberBest(function, DiversityDst);
            // Captured once after the initial evaluation and passed to CreateSolution as the
            // starting best value, not the final one.
            var fBest = Population.BestInstance.Value;

            while (numEvals < MaxFes)
            {
                // The returned number of evaluations is added to the budget count, so the loop
                // stops at the first check where MaxFes has been reached or passed.
                numEvals += Population.SetNextPopulation(PSOStrategy, false);
                Iteration++;
            }

            Population.FinishNoUpdates();

            return PSOUtils.CreateSolution(Population, fBest, Iteration, numEvals);
        }

        public int PSOStrategy(IParticle xi)
        {
            var xBest = xi.PBest;
            var velocity = xi.Speed.Values;
            var xBestVals = xBest.Values;
            // The social term uses PrevBestInstance rather than BestInstance.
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
                // The random-particle term is a difference to xi, so it attracts the particle
                // towards a randomly chosen swarm member.
                vNext += (c3 * r3 * (randomXiVals[d] - xiVals[d]));

                // Each velocity component is clamped to [-VMax, VMax]; with VMax 4, a value of 6.5
                // becomes 4 and -9 becomes -4.
                if (vNext < -VMax)
                {
                    vNext = -VMax;
                }
                if (vNext > VMax)
                {
                    vNext = VMax;
                }

                velocity[d] = vNext;
                // The step is scaled by VKoef, and the new coordinate is reflected back if it
                // falls outside [min, max].
                xiVals[d] = Utils.BoundaryUtils.ReflectIfNecessary(xiVals[d] + velocity[d] * vkoef, min, max, out reflected);
                clamped |= reflected;
            }

            // If any dimension had to be reflected, the particle's step scale is reset to 1 for
            // its later moves.
            if (clamped) xi.VKoef = 1;

            xi.Value = Population.Evaluate(Function, xi);
            // Diversity is recomputed after every single particle move, so the bookkeeping calls
            // below see the swarm with xi already moved.
            Statistics.GetDiversity(Population.Items, DiversityDst, DiagonalSize);

            // Lower values are better. The method returns 2 for a new global best, 1 for a
            // personal best only, and 0 for no improvement.
            if (xi.Value < xBest.Value)
            {
                if (xi.Value < Population.BestInstance.Value)
                {
                    Population.UpdateGBestValue(UpdateValueData, xi, DiversityDst, Iteration);
                    RestoreParticleParams(xi);
                    xi.WriteTo(xBest);
                    return 2;
                }
                else
                {
                    xi.UpdatePBestValue(UpdateValueData, Population.BestInstance, DiversityDst, Iteration, MaxIterations);

                    // The parameter hook runs only after the no-update counter has passed
                    // MaxNoUpdates.
                    if(UpdateValueData.NoUpdatesCount > MaxNoUpdates)
                    {
                        UpdateParticleParams(xi, DiversityDst);
                    }

                    // The personal best is overwritten only after UpdatePBestValue has compared
                    // the new value against the old one.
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
        /// Left empty here; subclasses override it to change a stagnating particle's coefficients.
        /// </summary>
        public virtual void UpdateParticleParams(IParticle particle, Diversity diversity)
        {            
        }

        /// <summary>
        /// Left empty here; called when a particle sets a new global best so that subclasses can
        /// undo adaptations.
        /// </summary>
        public virtual void RestoreParticleParams(IParticle particle)
        {
        }
    }
}

/*
 * Runs a local-neighbourhood variant of particle swarm minimisation on a CEC benchmark function.
 * Init builds random particles and generates each particle's neighbour list. Solve evaluates the
 * starting swarm, then advances it with the base class SetNextPopulation, passing this solver,
 * until MaxFes evaluations are counted. PSOStrategy moves a particle using its own best, the best
 * personal best among its neighbours and a random swarm member. It then classifies the result so
 * that the empty virtual hooks can adapt stagnating particles.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Data.Populations;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Solvers;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Solvers
{
    public class SPSOSolver : PSOBase, ISolver, IPsoSolver
    {
        protected PSOPopulation Population { get; set; }

        public SPSOSolver(int dimmensions, int maxFes, double boundingMin, double boundingMax, PSOFlag psoFlags, ParticlePerformanceMesureType performanceMesureType)
            : base(dimmensions, maxFes, boundingMin, boundingMax, psoFlags, "SPSO", performanceMesureType)
        {
            Population = new PSOPopulation(boundingMin, boundingMax, PopulationSize, dimmensions);
        }

        public virtual void Init(ICecFunction function)
        {
            Iteration = 0;
            // Integer division: 5000 evaluations with 40 particles gives 125 iterations.
            MaxIterations = MaxFes / PopulationSize;
            Function = function;
            Population.Init(MaxFes, C1, C2, W);
            Population.InitializeRandom();
            // Neighbours must exist before PSOStrategy runs, because GetLocalGBest reads
            // xi.Neighbors.
            Population.ReGenerateNeighbors();
        }

        public FunctionSolution Solve(ICecFunction function)
        {
            Init(function);

            // Diversity is filled before the initial evaluation, which takes it as an argument.
            Statistics.GetDiversity(Population.Items, _diversityDst, _diagonalSize);
            var numEvals = Population.EvaluateAndRememberBest(function, _diversityDst);
            // Only the best value after initialisation is kept here and handed to CreateSolution.
            var fBest = Population.BestInstance.Value;

            while (numEvals < MaxFes)
            {
                // Passes this solver together with the flag true; each pass adds its evaluation
                // count to the budget.
                numEvals +=SetNextPopulation(Population, this, true);
                Iteration++;
            }

            Population.FinishNoUpdates();

            return PSOUtils.CreateSolution(Population, fBest, Iteration, numEvals);
        }

        /// <summary>
        /// Starts from the particle's own best and keeps a neighbour's best only if it is strictly
        /// lower. If there are no neighbours, or a neighbour only ties, the particle's own best is
        /// returned. For example, own 3.0 with neighbours 2.5 and 2.5 yields the first 2.5.
        /// </summary>
        private VectorXD GetLocalGBest(IParticle xi)
        {
            var xBest = xi.PBest;
            for (int i = 0; i < xi.Neighbors.Count; i++)
            {
                if (xi.Neighbors[i].PBest.Value < xBest.Value)
                {
                    xBest = xi.Neighbors[i].PBest;
                }
            }
            return xBest;
        }

        public int PSOStrategy(IParticle xi)
        {
            var xBest = xi.PBest;
            var velocity = xi.Speed.Values;
            var xBestVals = xBest.Values;
            // Unlike the global-best solver, the social attractor is the best personal best in the
            // neighbourhood.
            var localBestVals = GetLocalGBest(xi).Values;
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

            for (var d = 0; d < dimmensions; d++)
            {
                var r1 = RandomDoubleGenerator.GenerateZeroToOne();
                var r2 = RandomDoubleGenerator.GenerateZeroToOne();
                var r3 = RandomDoubleGenerator.GenerateZeroToOne();

                vNext = (velocity[d] * w) + (c1 * r1 * (xBestVals[d] - xiVals[d])) + (c2 * r2 * (localBestVals[d] - xiVals[d]));
                // The random-particle term is a difference to xi, so it attracts the particle
                // towards a randomly chosen swarm member.
                vNext += (c3 * r3 * (randomXiVals[d] - xiVals[d]));

                // Velocity components are clamped to [-VMax, VMax]; with VMax 2, a value of -3.1
                // becomes -2.
                if (vNext < -VMax)
                {
                    vNext = -VMax;
                }
                if (vNext > VMax)
                {
                    vNext = VMax;
                }

                velocity[d] = vNext;

                // The step is scaled by VKoef and reflected into [min, max]. Reflection is not
                // tracked here, so VKoef stays unchanged.
                xiVals[d] = BoundaryUtils.ReflectIfNecessary(xiVals[d] + velocity[d] * vkoef, min, max);
            }

            xi.Value = Population.Evaluate(Function, xi);
            // Diversity is refreshed after each particle move, before the update calls use it.
            Statistics.GetDiversity(Population.Items, DiversityDst, DiagonalSize);

            // Minimisation: a return of 2 means a new population best, 1 means a personal best
            // only, and 0 means no improvement.
            if (xi.Value < xBest.Value)
            {
                if (xi.Value < Population.BestInstance.Value)
                {
                    // The population best is updated before the particle's own best is
                    // overwritten, so both records end up holding xi.
                    Population.UpdateGBestValue(UpdateValueData, xi, DiversityDst, Iteration);
                    RestoreParticleParams(xi);
                    xi.WriteTo(xBest);
                    return 2;
                }
                else
                {
                    xi.UpdatePBestValue(UpdateValueData, Population.BestInstance, DiversityDst, Iteration, MaxIterations);

                    // Parameters are adapted only once the no-update count exceeds MaxNoUpdates.
                    if (UpdateValueData.NoUpdatesCount > MaxNoUpdates)
                    {
                        UpdateParticleParams(xi, DiversityDst);
                    }

                    xi.WriteTo(xBest);
                    return 1;
                }
            }
            else
            {
                // When there is no improvement, the stagnation counter is advanced using the
                // current personal and population bests.
                xi.IncNoUpdatesCount(UpdateValueData, xi.PBest, Population.BestInstance, DiversityDst, Iteration, MaxIterations);
                if (UpdateValueData.NoUpdatesCount > MaxNoUpdates)
                {
                    UpdateParticleParams(xi, DiversityDst);
                }
                return 0;
            }
        }

        /// <summary>
        /// Empty extension point for subclasses to change a particle's coefficients when it stalls.
        /// </summary>
        public virtual void UpdateParticleParams(IParticle particle, Diversity diversity)
        {
        }

        /// <summary>
        /// Empty extension point, called when a particle improves the population best.
        /// </summary>
        public virtual void RestoreParticleParams(IParticle particle)
        {
        }
    }
}

/*
 * Runs particle swarm optimisation on a CEC function until the function-evaluation budget is used
 * up, with W, C1, C2 and VKoef stored on each particle. Solve initialises and evaluates the
 * population once. It then repeatedly calls SetNextPopulation, passing this solver, whose
 * PSOStrategy moves, evaluates and classifies a single particle. When a particle's no-update count
 * passes MaxNoUpdates, it switches to Low mode and is pulled toward a random particle's personal
 * best instead of its own. Setting a new global best switches it back.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Data.Populations;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Utils;
using EvolutionaryComputing.Solvers;

namespace EvolutionaryComputing.Data.Solvers.UghRPSO
{
    public class UghRPSO2 : PSOBase, ISolver, IPsoSolver
    {
        protected RPSOPopulation Population { get; set; }

        public UghRPSO2(int dimmensions, int maxFes, double boundingMin, double boundingMax,
            PSOFlag psoFlags, ParticlePerformanceMesureType performanceMesureType)
            : base(dimmensions, maxFes, boundingMin, boundingMax, psoFlags, nameof(UghRPSO2), performanceMesureType)
        {
            Population = new RPSOPopulation(boundingMin, boundingMax, PopulationSize, dimmensions);
        }

        public virtual void Init(ICecFunction function)
        {
            Iteration = 0;
            LowCounter = 0;
            // Integer division: for example, MaxFes 10000 with PopulationSize 40 gives 250, the
            // horizon used by the decreasing-W schedule.
            MaxIterations = MaxFes / PopulationSize;
            Function = function;

            Population.Init(MaxFes, C1, C2, W);
            Population.InitializeRandom();
        }

        public FunctionSolution Solve(ICecFunction function)
        {
            Init(function);
            var solution = new FunctionSolution();

            Statistics.GetDiversity(Population.Items, _diversityDst, _diagonalSize);
            // The evaluations spent on the initial population seed currentFes, so they count
            // against MaxFes.
            int currentFes = Population.EvaluateAndRememberBest(function, _diversityDst);
            // Holds the best value of the initial population; the loop never updates this local.
            double bestValue = Population.BestInstance.Value;

            Iteration = 1;

            while (currentFes < MaxFes)
            {
                // When enabled, the solver-wide W is recomputed from the iteration and copied into
                // every particle, overwriting any per-particle W.
                if (UseDecreasingW)
                {
                    W = PSOUtils.GetW(Iteration, MaxIterations);
                    for (int i = 0; i < Population.Items.Length; i++)
                        Population.Items[i].W = W;
                }

                currentFes += SetNextPopulation(Population, this, false);
                Iteration++;
                LowCounter++;
                // LowCounter therefore cycles through 0 to 199.
                if (LowCounter >= 200)
                    LowCounter = 0;
            }

            Population.FinishNoUpdates();
            return PSOUtils.CreateSolution(Population, bestValue, Iteration, currentFes);
        }

        public int PSOStrategy(IParticle xi)
        {
            var isLow = xi.Low;
            var pBest = xi.PBest;
            var speed = xi.Speed.Values;
            // In Low mode, the particle is attracted to a randomly chosen particle's personal best
            // rather than its own.
            var low = isLow ? Population.GetRandomParticle().PBest.Values : xi.PBest.Values;
            var gBestVals = Population.BestInstance.Values;
            var values = xi.Values;
            var min = Population.InstanceGenerator.Min;
            var max = Population.InstanceGenerator.Max;
            int size = values.Length;
            double newSpeed = 0;
            var w = xi.W;
            var c1 = xi.C1;
            var c2 = xi.C2;
            var c3 = xi.C3;
            var vKoef = xi.VKoef;
            var reflectionHappened = false;
            bool reflected = false;

            for (int i = 0; i < size; i++)
            {
                var r1 = RandomDoubleGenerator.GenerateZeroToOne();
                var r2 = RandomDoubleGenerator.GenerateZeroToOne();
                var r3 = RandomDoubleGenerator.GenerateZeroToOne();
                // Inertia plus attraction to the chosen personal best and to the global best, each
                // term scaled by a fresh random factor per dimension.
                newSpeed = (speed[i] * w)
                           + (c1 * r1 * (low[i] - values[i]))
                           + (c2 * r2 * (gBestVals[i] - values[i]));
                // Keeps each speed component within [-VMax, VMax]; for example, with VMax 4 a
                // computed -6.5 becomes -4.
                if (newSpeed < -VMax)
                    newSpeed = -VMax;
                if (newSpeed > VMax)
                    newSpeed = VMax;
                speed[i] = newSpeed;

                // The step is scaled by VKoef and the result is reflected back into [min, max]; a
                // reflection in any dimension resets VKoef to 1 after the loop.
                values[i] = BoundaryUtils.ReflectIfNecessary(values[i] + (speed[i] * vKoef), min, max, out reflected);
                reflectionHappened |= reflected;
            }

            if (reflectionHappened)
                xi.VKoef = 1;

            xi.Value = Population.Evaluate(Function, xi);

            Statistics.GetDiversity(Population.Items, DiversityDst, DiagonalSize);
            // pBest was captured before the move, so this compares against the previous personal
            // best.
            if (xi.Value < pBest.Value)
            {
                // A new global best updates the low and the regular global-best records, then
                // clears Low mode through RestoreParticleParams.
                if (xi.Value < Population.BestInstance.Value)
                {
                    Population.UpdateLowGBestValue(xi, DiversityDst, Iteration);
                    Population.UpdateGBestValue(UpdateValueData, xi, DiversityDst, Iteration);

                    if (V2)
                        xi.WriteTo(pBest);

                    RestoreParticleParams(xi);
                    return (int)ParticlePerformance.GPersonalBest;
                }
                else
                {
                    xi.UpdatePBestValue(UpdateValueData, Population.BestInstance, DiversityDst, Iteration, MaxIterations);

                    // IsOneOfBest always returns false, so the no-update count alone decides
                    // whether the particle enters Low mode.
                    if (UpdateValueData.NoUpdatesCount > MaxNoUpdates && !IsOneOfBest(xi.PBest.Value))
                        UpdateParticleParams(xi, DiversityDst);
                    return (int)ParticlePerformance.PersonalBest;
                }
            }
            else
            {
                xi.IncNoUpdatesCount(UpdateValueData, xi.PBest, Population.BestInstance, DiversityDst, Iteration, MaxIterations);

                if (UpdateValueData.NoUpdatesCount > MaxNoUpdates && !IsOneOfBest(xi.PBest.Value))
                    UpdateParticleParams(xi, DiversityDst);

                return (int)ParticlePerformance.None;
            }
        }

        protected bool IsOneOfBest(double particleValue)
        {
            return false;
        }

        public void UpdateParticleParams(IParticle particle, Diversity diversity)
        {
            particle.Low = true;
        }

        public void RestoreParticleParams(IParticle particle)
        {
            particle.Low = false;
        }
    }
}

/*
 * Runs a particle swarm search on one function until the evaluation budget MaxFes is spent. Solve
 * initialises the population and evaluates it once, then repeatedly hands itself to
 * SetNextPopulation. PSOStrategy moves a single particle toward a random point around the mean of
 * its position, its personal best and its neighbourhood best. It then reflects the particle at the
 * bounds and records the clamped displacement as its new velocity. After evaluating the particle
 * it updates the personal or global best. The two overridable hooks are empty here.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Data.Populations;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Solvers;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Solvers
{
    public class SPSOSolver11 : PSOBase, ISolver, IPsoSolver
    {
        #region Fields

        /// <summary>
        /// Scratch buffers reused across PSOStrategy calls, sized to the dimension count, so each
        /// call overwrites the previous values.
        /// </summary>
        protected double[] _meanDst;
        protected double[] _randomPointDst;

        #endregion Fields

        #region Properties

        protected PSOPopulation Population { get; set; }

        #endregion Properties

        #region Constructors

        public SPSOSolver11(int dimmensions, int maxFes, double boundingMin, double boundingMax, ParticlePerformanceMesureType performanceMesureType) : 
            base(dimmensions, maxFes, boundingMin, boundingMax, PSOFlag.None, "SPSO11", performanceMesureType)
        {
            // The stagnation threshold is one twentieth of the iteration count derived from the
            // budget and population size.
            MaxNoUpdates = CalculateIterationsCount(MaxFes, PopulationSize) / 20;
            Population = new PSOPopulation(boundingMin, boundingMax, PopulationSize, dimmensions);

            _meanDst = new double[dimmensions];
            _randomPointDst = new double[dimmensions];
        }

        #endregion Constructors

        public virtual void Init(ICecFunction function)
        {
            Iteration = 0;
            // For example, a budget of 10000 evaluations and a population of 40 gives 250
            // iterations.
            MaxIterations = MaxFes / PopulationSize;
            Function = function;

            Population.Init(MaxFes, C1, C2, W);
            Population.InitializeRandom();
            Population.ReGenerateNeighbors();
        }

        public FunctionSolution Solve(ICecFunction function)
        {
            Init(function);
            // Diversity is computed before the first evaluation because EvaluateAndRememberBest
            // receives the diversity buffer.
            Statistics.GetDiversity(Population.Items, _diversityDst, _diagonalSize);

            int fesCount = Population.EvaluateAndRememberBest(function, _diversityDst);
            double startValue = Population.BestInstance.Value;

            while (fesCount < MaxFes)
            {
                fesCount += SetNextPopulation(Population, this, true);
                Iteration++;
            }

            Population.FinishNoUpdates();

            return PSOUtils.CreateSolution(Population, startValue, Iteration, fesCount);
        }

        /// <summary>
        /// Starts from the particle's own personal best and keeps a neighbour's only when it is
        /// strictly lower, so ties stay with the particle; the returned vector is a reference to
        /// the existing best, not a copy.
        /// </summary>
        private VectorXD GetLocalGBest(IParticle xi)
        {
            VectorXD gBest = xi.PBest;
            for (int j = 0; j < xi.Neighbors.Count; j++)
            {
                if (xi.Neighbors[j].PBest.Value < gBest.Value)
                {
                    gBest = xi.Neighbors[j].PBest;
                }
            }

            return gBest;
        }

        public int PSOStrategy(IParticle xi)
        {
            VectorXD pBest = xi.PBest;

            double[] vi = xi.Speed.Values;
            double[] pBestVals = pBest.Values;

            var gBest = GetLocalGBest(xi);

            double[] gBestVals = gBest.Values;
            double[] xiVals = xi.Values;

            double min = Population.InstanceGenerator.Min;
            double max = Population.InstanceGenerator.Max;
            int dimmensions = xiVals.Length;
            double d = 0;
            var randomParticle = Population.GetRandomParticle();
            var values = randomParticle.Values;

            double w = xi.W;
            double c1 = xi.C1;
            double c3 = xi.C3;
            double vKoef = xi.VKoef;


            _meanDst = Statistics.GetMean(pBestVals, gBestVals, xiVals, _meanDst);
            // The sphere radius is the distance from the particle to that mean, so the random step
            // shrinks as the particle, its personal best and the local best converge.
            _randomPointDst = Statistics.GetRandomPointInSphereUniform(VectorXD.Distance(xi, _meanDst), _randomPointDst, RandomDoubleGenerator);

            double temp = 0;

            for (int j = 0; j < dimmensions; j++)
            {
                temp = xiVals[j];
                // The new position is the old position plus the random offset plus the previous
                // velocity scaled by w and vKoef, reflected into [min, max].
                xiVals[j] = BoundaryUtils.ReflectIfNecessary(
                    temp +
                        _randomPointDst[j] +
                        vi[j] * w *vKoef,
                    min,
                    max);

                // Velocity is the actual displacement after reflection, clamped to ±VMax; with
                // VMax 2, a move from 1 to 4.5 stores 2, while the position itself stays at 4.5.
                d = xiVals[j] - temp;

                if (d < -VMax)
                {
                    d = -VMax;
                }
                if (d > VMax)
                {
                    d = VMax;
                }

                vi[j] = d;
            }

            xi.Value = Population.Evaluate(Function, xi);

            Statistics.GetDiversity(Population.Items, DiversityDst, DiagonalSize);

            // Returns 2 for a new global best, 1 for a personal-best improvement only, and 0
            // otherwise; pBest still holds the old best during these comparisons.
            var result = -1;
            if (xi.Value < pBest.Value)
            {
                if (xi.Value < Population.BestInstance.Value)
                {
                    Population.UpdateGBestValue(UpdateValueData, xi, DiversityDst, Iteration);
                    RestoreParticleParams(xi);
                    result = 2;
                }
                else
                {
                    xi.UpdatePBestValue(UpdateValueData, Population.BestInstance, DiversityDst, Iteration, MaxIterations);

                    if (UpdateValueData.NoUpdatesCount > MaxNoUpdates)
                    {
                        UpdateParticleParams(xi, DiversityDst);
                    }

                    result = 1;
                }

                // Copying the current position into pBest happens only after both comparisons, so
                // they use the previous best value.
                xi.WriteTo(pBest);
                return result;
            }

            // Without improvement the stagnation count is increased, and once it exceeds
            // MaxNoUpdates the parameter hook runs.
            xi.IncNoUpdatesCount(UpdateValueData, xi.PBest, Population.BestInstance, DiversityDst, Iteration, MaxIterations);
            if (UpdateValueData.NoUpdatesCount > MaxNoUpdates)
            {
                UpdateParticleParams(xi, DiversityDst);
            }

            return 0;
        }

        public virtual void UpdateParticleParams(IParticle particle, Diversity diversity)
        {
            
        }

        public virtual void RestoreParticleParams(IParticle particle)
        {

        }
    }

    /// <summary>
    /// Derives from SPSOSolver rather than SPSOSolver11 and supplies hook bodies that change
    /// particle coefficients.
    /// </summary>
    public class SPSOSolverPC : SPSOSolver
    {
        public SPSOSolverPC(int dimmensions, int maxFes, double boundingMin, double boundingMax, PSOFlag psoFlags, ParticlePerformanceMesureType performanceMesureType) : 
            base(dimmensions, maxFes, boundingMin, boundingMax, psoFlags, performanceMesureType)
        {
            Id = $"SPSOPC";
            Name = $"SPSOPC";
        }

        public override void UpdateParticleParams(IParticle particle, Diversity diversity)
        {
            // A stagnating particle gets its cognitive coefficient lowered to 0.05.
            particle.C1 = 0.05;
        }

        public override void RestoreParticleParams(IParticle particle)
        {
            // This restores the solver-wide C1 and C2 and sets C3 to 0.
            particle.C1 = C1;
            particle.C2 = C2;
            particle.C3 = 0;
        }
    }
}

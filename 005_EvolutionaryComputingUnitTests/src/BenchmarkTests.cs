/*
 * Tests the benchmark and its solvers on small budgets, through the static Settings that every
 * test shares. SetUp points InputDataPath at the input_data folder next to the test assembly, sets
 * Iterations to Repeats and a low FesRatio, and selects all functions. TearDown puts BenchSetType
 * back to EVO, because the parameterised case changes it. The tests check the shape of the RunXD
 * results, per-run invariants on Zakharov, evaluator values at known points, and one particle
 * update each of PSO and ARPSO2. GatheredSwarmSolver derives from PSOSolver so a test can build a
 * swarm and then overwrite its positions.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Functions.Other;
using EvolutionaryComputing.Data.Functions.Selected;
using EvolutionaryComputing.Data.Results.Data;
using EvolutionaryComputing.Data.Solvers.ARPSO;
using EvolutionaryComputing.Solvers;
using NUnit.Framework;

namespace EvolutionaryComputing.UnitTests
{
    /// <summary>
    /// Benchmark runs with every solver of Settings.GetAllSolvers on small budgets.
    /// </summary>
    public class BenchmarkTests
    {
        /// <summary>
        /// The number of runs per function; each IterationStats entry must hold this many
        /// PopulationStats.
        /// </summary>
        private const int Repeats = 2;

        [SetUp]
        public void Setup()
        {
            Settings.InputDataPath = Path.Combine(TestContext.CurrentContext.TestDirectory, "input_data");
            // Tied to Repeats, so the length check in the first test matches the number of runs.
            Settings.Iterations = Repeats;
            // The budget test below computes its evaluation budget as FesRatio times the dimension
            // count, so this gives 200 evaluations for a 2D run.
            Settings.FesRatio = 100;
            Settings.FunctionsCount = FunctionsCountMode.All;
        }

        [TearDown]
        public void TearDown()
        {
            // Restores the bench set that the CEC case changes, so the next test starts from EVO
            // again.
            Settings.BenchSetType = BenchSetType.EVO;
        }

        /// <summary>
        /// EVO is run in 2D and expects 19 functions; CEC is run in 10D and expects 9.
        /// </summary>
        [TestCase(BenchSetType.EVO, 2, 19)]
        [TestCase(BenchSetType.CEC, 10, 9)]
        public void RunXDSolvesEveryFunctionWithEverySolver(BenchSetType benchSetType, int dimmensions, int functionsCount)
        {
            Settings.BenchSetType = benchSetType;

            var result = new Benchmark().RunXD(dimmensions);

            Assert.AreEqual(dimmensions, result.Dimmensions);
            // The solver names must match exactly and in this order.
            CollectionAssert.AreEqual(new[] { "PSO", "PSOPc3", "PSOPc2", "PSOPc5", "SPSO" }, result.SolverResults.Select(x => x.SolverName));
            foreach (var solverResult in result.SolverResults)
            {
                Assert.AreEqual(functionsCount, solverResult.FunctionNames.Length);
                // Every average minimum must be a real number: NaN and positive infinity both
                // fail.
                Assert.That(solverResult.AvarageMinimums, Is.All.Not.NaN.And.All.Not.EqualTo(double.PositiveInfinity));
                foreach (var iterationStats in solverResult.IterationStats)
                {
                    // One PopulationStats per run of the function, and every run must have
                    // recorded particle statistics.
                    Assert.AreEqual(Repeats, iterationStats.PopulationStats.Length);
                    Assert.That(iterationStats.PopulationStats.Select(x => x.ParticleStats.Length), Is.All.GreaterThan(0));
                }
            }
        }

        /// <summary>
        /// Every run keeps its best inside the search box, spends its budget (less than one more
        /// population), never records a worse best than before, and gets near Zakharov's minimum 0.
        /// </summary>
        [Test]
        public void SolversKeepBoundsBudgetAndBest()
        {
            Settings.FesRatio = 5000;
            int dimmensions = 2;
            int populationSize = 10;
            // 5000 × 2 = 10000 evaluations. With 10 particles that is 1000 population evaluations.
            int maxFes = Settings.FesRatio * dimmensions;
            var benchmark = new Benchmark();
            foreach (var solver in Settings.GetAllSolvers(dimmensions))
            {
                foreach (FunctionSolution solution in benchmark.Run(solver, new ZakharovFunc()))
                {
                    Assert.That(solution.BestInstance.Values, Is.All.InRange(Settings.BoundingMin, Settings.BoundingMax), solver.Name);
                    // Iteration counts population evaluations from zero, so Iteration 999 gives
                    // 10000 evaluations.
                    int evaluations = (solution.Iteration + 1) * populationSize;
                    // The allowed range is [10000, 10010): the final population may overshoot the
                    // budget by less than one population.
                    Assert.That(evaluations, Is.GreaterThanOrEqualTo(maxFes).And.LessThan(maxFes + populationSize), solver.Name);
                    var convergation = solution.PopulationStats.ConvergationValues;
                    for (int i = 1; i < convergation.Length; i++)
                    {
                        // Each recorded best must be no greater than the one before it.
                        Assert.That(convergation[i], Is.LessThanOrEqualTo(convergation[i - 1]), solver.Name);
                    }
                    // The run's Min must be exactly the last convergence value.
                    Assert.AreEqual(solution.Min, convergation.Last(), solver.Name);
                    Assert.That(solution.Min, Is.LessThan(1e-3).And.LessThanOrEqualTo(solution.Max), solver.Name);
                }
            }
        }

        /// <summary>
        /// Each case supplies a static evaluator, the point to evaluate and the expected value.
        /// SetArgDisplayNames gives each case its function's name in the test list.
        /// </summary>
        private static IEnumerable<TestCaseData> KnownValues()
        {
            // Minimum 0 at x_i = sqrt(i).
            yield return new TestCaseData(new Func<IVectorXD, double>(QingFunc.EvaluateStatic), new[] { 1, Math.Sqrt(2), Math.Sqrt(3) }, 0d).SetArgDisplayNames("Qing");
            // Minimum 0.1 * (0 - cos 0) per coordinate at x_i = alpha = 0.5.
            yield return new TestCaseData(new Func<IVectorXD, double>(DeflectedCorrugatedSpringFunc.EvaluateStatic), new[] { 0.5, 0.5, 0.5 }, -0.3).SetArgDisplayNames("DeflectedCorrugatedSpring");
            // One pair with x_i^2 + x_{i+1}^2 = 1.
            yield return new TestCaseData(new Func<IVectorXD, double>(SchafferFunc.EvaluateStatic), new[] { 1d, 0d }, Math.Pow(Math.Sin(50), 2) + 1).SetArgDisplayNames("Schaffer");
            // Minimum -1 where |x_i|^(3/4) = 0.15, on both sides of zero.
            yield return new TestCaseData(new Func<IVectorXD, double>(Deb03Func.EvaluateStatic), new[] { -Math.Pow(0.15, 4d / 3), Math.Pow(0.15, 4d / 3) }, -1d).SetArgDisplayNames("Deb03");
        }

        [TestCaseSource(nameof(KnownValues))]
        public void FunctionKnownValues(Func<IVectorXD, double> evaluate, double[] point, double expected)
        {
            // The vector is sized from the point, and its Values array is replaced with the point;
            // the check uses a tolerance of 1e-12.
            Assert.AreEqual(expected, evaluate(new VectorXD(point.Length) { Values = point }), 1e-12);
        }

        /// <summary>
        /// A particle at rest where its best, the previous global best and every other particle
        /// lie has nothing to move it, whatever its random-particle coefficient.
        /// </summary>
        [Test]
        public void PSOParticleAtCommonPointStays()
        {
            var solver = new GatheredSwarmSolver();
            // Builds the swarm for Zakharov and moves everything onto (50, 50).
            var particle = solver.Gather(new ZakharovFunc(), 50);

            // One velocity and position update of the returned particle.
            solver.PSOStrategy(particle);

            // After the update the particle must sit exactly where it started.
            CollectionAssert.AreEqual(new double[] { 50, 50 }, particle.Values);
        }

        /// <summary>
        /// More than fifty parameter updates while attractive do not keep a particle from
        /// repelling once diversity falls below 0.025.
        /// </summary>
        [Test]
        public void Arpso2RepelsAfterLongAttraction()
        {
            var solver = new ARPSO2(2, 10000, -100, 100, PSOFlag.PBest, ParticlePerformanceMesureType.BelowAvaragePbestValueUpdate);
            var particle = new SmallParticle(2, 10000, 1000, 1, 1, 1, 0);
            // Sixty updates at diversity 0.1, above the 0.025 threshold.
            for (int i = 0; i < 60; i++)
            {
                solver.UpdateParticleParams(particle, new Diversity(2) { DiversityValue = 0.1 });
            }

            // A single update at diversity 0.01, below the threshold.
            solver.UpdateParticleParams(particle, new Diversity(2) { DiversityValue = 0.01 });

            // A VKoef of -1 is the repelling state the test expects.
            Assert.AreEqual(-1, particle.VKoef);
        }

        private class GatheredSwarmSolver : PSOSolver
        {
            public GatheredSwarmSolver() : base(2, 1000, -100, 100, PSOFlag.PBest)
            {
            }

            /// <summary>
            /// Puts every particle, its best and the previous global best at (x, x), with C3 = 1.
            /// </summary>
            public IParticle Gather(ICecFunction function, double x)
            {
                // Init creates the population for the function first; the loop then overwrites
                // what it set.
                Init(function);
                foreach (var particle in Population.Items)
                {
                    particle.Values = new[] { x, x };
                    particle.PBest.Values = new[] { x, x };
                    particle.C3 = 1;
                }
                // The previous global best is moved onto the same point as well.
                Population.PrevBestInstance.Values = new[] { x, x };
                // The first particle is returned so the test can update it and read its position.
                return Population.Items[0];
            }
        }
    }
}

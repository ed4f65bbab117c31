/*
 * Tests how benchmark results are ranked, tested with Friedman's statistic, merged and stored as
 * JSON. The private helpers build DimmensionResult objects from plain numbers: one SolverResult
 * per solver over two functions, with optional deviations and per-function population statistics.
 * Each test traces its expected numbers by hand, as given in the summaries above them. Merge and
 * the JSON round trip also check that population statistics follow their solver and function.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvolutionaryComputing.Data.Results.Data;
using EvolutionaryComputing.Data.Results.Stats;
using EvolutionaryComputing.Data.Utils;
using Newtonsoft.Json;
using NUnit.Framework;

namespace EvolutionaryComputing.UnitTests
{
    public class ResultsTests
    {
        /// <summary>
        /// Two functions, so values passed to CreateSolverResult must have at most two entries.
        /// </summary>
        private static readonly string[] FunctionNames = { "f1", "f2" };

        /// <summary>
        /// values[f] goes to function f; stats[f], when given, become its population statistics.
        /// </summary>
        private SolverResult CreateSolverResult(string name, double[] values, double[] stdDevs = null, PopulationStats[][] stats = null)
        {
            // The 10 matches the 10 given to DimmensionResult, so the Dimmensions values compared
            // after the JSON round trip agree.
            var result = new SolverResult(name, name, FunctionNames, 10);
            for (int f = 0; f < values.Length; f++)
            {
                // Without a stdDevs array, every deviation is 0.
                result.SetAvarageMinimum(f, values[f], stdDevs?[f] ?? 0);
                if (stats != null)
                {
                    // Statistics are attached only when given, so solvers built without them keep
                    // whatever IterationStats the constructor leaves.
                    result.SetIterationsStats(f, new IterationStats { PopulationStats = stats[f] });
                }
            }
            return result;
        }

        private DimmensionResult CreateDimmensionResult(params SolverResult[] solverResults)
        {
            var result = new DimmensionResult(solverResults.Length, 10);
            // CopyTo needs SolverResults to be already sized to the solver count, which the
            // constructor's first argument provides. The order given here is the solver order in
            // the result.
            solverResults.CopyTo(result.SolverResults, 0);
            return result;
        }

        private PopulationStats[] CreatePopulationStats(int count)
        {
            // Each entry is a separate object with an empty ParticleStats array. Only the entry
            // count matters to the merge weights.
            return Enumerable.Range(0, count).Select(i => new PopulationStats { ParticleStats = new ParticleStats[0] }).ToArray();
        }

        /// <summary>
        /// f1: A = B = 1 share ranks 1 and 2, C = 1.5 is 50 % worse than the best. f2: B = C = 2
        /// share ranks 1 and 2, A = 4 is 100 % worse. The page after the best solver keeps the
        /// ranks computed among all three.
        /// </summary>
        [Test]
        public void RankingWithTies()
        {
            var dimResult = CreateDimmensionResult(
                CreateSolverResult("A", new double[] { 1, 4 }),
                CreateSolverResult("B", new double[] { 1, 2 }),
                CreateSolverResult("C", new double[] { 1.5, 2 }));

            // The sums come from each function's error against its best: B 0+0, C 50+0, A 0+100.
            // The average rank is C (3+1.5)/2 = 2.25, and A the same.
            var ranked = RankedDimmensionResult.Create(dimResult).GetBestSolversByPercentageSum(10, 0, 3);

            Assert.AreEqual(new[] { "B", "C", "A" }, ranked.RankedSolverResults.Select(x => x.SolverResult.SolverName).ToArray());
            Assert.AreEqual(new[] { 0d, 50d, 100d }, ranked.RankedSolverResults.Select(x => x.ErrorPercentageSum).ToArray());
            Assert.AreEqual(new[] { 1.5, 2.25, 2.25 }, ranked.RankedSolverResults.Select(x => x.AvarageRank).ToArray());

            // A first argument of 1 leaves out B. Ranks are not recomputed among C and A alone,
            // which would give 1 and 2.
            var page = ranked.GetBestSolversByPercentageSum(10, 1, 3);
            Assert.AreEqual(2, page.RankedSolverResults.Length);
            // C's f1 rank of 3 comes from being last of three behind the tie of A and B.
            Assert.AreEqual(new[] { 3, 1.5 }, page.RankedSolverResults[0].Ranks);
            Assert.AreEqual(new[] { 1.5, 3 }, page.RankedSolverResults[1].Ranks);
        }

        /// <summary>
        /// Four solvers in the same order on five functions: rank sums 5, 10, 15, 20 give the
        /// Friedman statistic 15 with 3 degrees of freedom, whose upper tail is 0.001817.
        /// </summary>
        [Test]
        public void FriedmanProbabilityOfFourSolvers()
        {
            var names = new[] { "f1", "f2", "f3", "f4", "f5" };
            var dimResult = new DimmensionResult(4, 10);
            for (int s = 0; s < 4; s++)
            {
                dimResult.SolverResults[s] = new SolverResult(s.ToString(), s.ToString(), names, 10);
                for (int f = 0; f < names.Length; f++)
                {
                    // With value s+f, solver s is worse than all lower-numbered solvers on every
                    // function. So its rank is s+1 everywhere, and only the order of the values
                    // matters.
                    dimResult.SolverResults[s].SetAvarageMinimum(f, s + f, 0);
                }
            }

            // The tolerance of 1e-6 allows for the rounding of 0.001817.
            Assert.AreEqual(0.001817, new EvolutionaryComputing.Results.FriedmanRankComputer().GetProbability(dimResult), 1e-6);
        }

        /// <summary>
        /// A ran [1, 3] and then [3, 5] on f1, so the runs [1, 3, 3, 5] have mean 3 and deviation
        /// sqrt(2); on f2 three runs of 1 and one of 5 give mean 2 and deviation sqrt(3). B exists
        /// only in the second result and is appended.
        /// </summary>
        [Test]
        public void MergeOfTwoRuns()
        {
            // The lengths of these arrays are the run counts: on f1, 2 runs in dst and 2 in src;
            // on f2, 3 and 1. The means and deviations are consistent only with merging weighted
            // by these counts.
            var dstStats = new[] { CreatePopulationStats(2), CreatePopulationStats(3) };
            var srcStats = new[] { CreatePopulationStats(2), CreatePopulationStats(1) };
            // dst holds A with f1 mean 2, deviation 1 (runs 1 and 3), and f2 mean 1, deviation 0
            // (three runs of 1).
            var dst = CreateDimmensionResult(CreateSolverResult("A", new double[] { 2, 1 }, new double[] { 1, 0 }, dstStats));
            var src = CreateDimmensionResult(
                CreateSolverResult("A", new double[] { 4, 5 }, new double[] { 1, 0 }, srcStats),
                CreateSolverResult("B", new double[] { 7, 7 }));

            // Merge changes dst in place and returns nothing to check. The asserts read dst.
            DimmensionResult.Merge(dst, src);

            Assert.AreEqual(new[] { "A", "B" }, dst.SolverResults.Select(x => x.SolverName).ToArray());
            var merged = dst.SolverResults[0];
            Assert.AreEqual(3, merged.AvarageMinimums[0], 1e-12);
            // The expected value is sqrt(2), not sqrt(8/3), so the merged deviation divides the
            // squared spread 8 by the run count 4, not by 3.
            Assert.AreEqual(System.Math.Sqrt(2), merged.StdDevs[0], 1e-12);
            Assert.AreEqual(2, merged.AvarageMinimums[1], 1e-12);
            Assert.AreEqual(System.Math.Sqrt(3), merged.StdDevs[1], 1e-12);
            // The population statistics are concatenated in dst-then-src order for each function.
            Assert.AreEqual(dstStats[0].Concat(srcStats[0]).ToArray(), merged.IterationStats[0].PopulationStats);
            Assert.AreEqual(dstStats[1].Concat(srcStats[1]).ToArray(), merged.IterationStats[1].PopulationStats);
        }

        /// <summary>
        /// The way the results are saved and loaded: the summary without iteration statistics and
        /// each function's statistics on their own, both read back by JsonConvert.
        /// </summary>
        [Test]
        public void JsonRoundTrip()
        {
            var stats = CreatePopulationStats(2);
            // The tiny 1e-12 and, below, NaN and large exponents check that the text form keeps
            // extreme doubles.
            stats[0].ConvergationValues = new double[] { 3, 2.5, 1e-12 };
            stats[0].DiversityValues = new double[] { 0.5, double.NaN };
            stats[1].LowCount = new double[] { 1, 2 };
            stats[1].MaxDiversityFrom = 4;
            stats[1].MaxDiversity = 0.75;
            var original = CreateDimmensionResult(
                CreateSolverResult("A", new double[] { 1.25, double.NaN }, new double[] { 0.5, 0 }, new[] { stats, CreatePopulationStats(1) }),
                CreateSolverResult("B", new double[] { 2e-9, 3e7 }, new double[] { 1e-10, 4 }, new[] { CreatePopulationStats(1), CreatePopulationStats(1) }));

            // IterationStats are left out of the summary text, which is why they load as null.
            var text = JsonHelper.SerializeExceptIterationStats(new[] { original });
            var loaded = JsonConvert.DeserializeObject<List<DimmensionResult>>(text).Single();
            foreach (var solverResult in loaded.SolverResults)
            {
                Assert.IsNull(solverResult.IterationStats);
                // Solvers are matched by SolverId, so the reattachment does not depend on array
                // order.
                var originalSolver = original.SolverResults.Single(x => x.SolverId == solverResult.SolverId);
                // Each function's statistics go through ToJSON and back on their own, as they
                // would be saved separately.
                solverResult.IterationStats = originalSolver.IterationStats
                    .Select(x => JsonConvert.DeserializeObject<IterationStats>(x.ToJSON())).ToArray();
            }

            Assert.AreEqual(original.Dimmensions, loaded.Dimmensions);
            for (int s = 0; s < original.SolverResults.Length; s++)
            {
                var expected = original.SolverResults[s];
                var actual = loaded.SolverResults[s];
                Assert.AreEqual(expected.SolverName, actual.SolverName);
                Assert.AreEqual(expected.Dimmensions, actual.Dimmensions);
                Assert.AreEqual(expected.FunctionNames, actual.FunctionNames);
                // NUnit counts NaN as equal to NaN, so the NaN mean of A on f2 must come back as
                // NaN.
                Assert.AreEqual(expected.AvarageMinimums, actual.AvarageMinimums);
                Assert.AreEqual(expected.StdDevs, actual.StdDevs);
                // Only counts are compared for all solvers. Field values are checked below for A's
                // first function.
                Assert.AreEqual(expected.IterationStats.Select(x => x.PopulationStats.Length), actual.IterationStats.Select(x => x.PopulationStats.Length));
            }
            var loadedStats = loaded.SolverResults[0].IterationStats[0].PopulationStats;
            Assert.AreEqual(stats[0].ConvergationValues, loadedStats[0].ConvergationValues);
            Assert.AreEqual(stats[0].DiversityValues, loadedStats[0].DiversityValues);
            Assert.AreEqual(stats[1].LowCount, loadedStats[1].LowCount);
            Assert.AreEqual(4, loadedStats[1].MaxDiversityFrom);
            Assert.AreEqual(0.75, loadedStats[1].MaxDiversity);
        }

        /// <summary>
        /// A population's statistics written by ToJSON come back from DeserializeJSON whole.
        /// </summary>
        [Test]
        public void PopulationStatsRoundTrip()
        {
            var stats = CreatePopulationStats(1).Single();
            stats.MinValue = 0.125;
            stats.Iterations = 40;
            stats.ConvergationValues = new double[] { 3, 0.125 };

            var reader = new JsonTextReader(new StringReader(stats.ToJSON()));
            // One Read places the reader on the object's first token before DeserializeJSON takes
            // over.
            reader.Read();
            var loaded = PopulationStats.DeserializeJSON(reader);

            Assert.AreEqual(0.125, loaded.MinValue);
            Assert.AreEqual(40, loaded.Iterations);
            Assert.AreEqual(stats.ConvergationValues, loaded.ConvergationValues);
        }
    }
}

/*
 * Keeps the results of each solver for one problem dimension, and writes them as JSON or merges
 * several of them. The JSON methods write the dimension and then a SolverResults array, handing
 * each entry to SolverResult either in full or without iteration statistics. The enumerable Merge
 * builds a new object, averaging results that line up solver by solver and function by function.
 * The two-argument Merge folds one result into another in place, matching solvers by name and
 * weighting by run counts; GetLoadedIterationStats lets it treat absent and empty statistics
 * alike.
 */
using EvolutionaryComputing.Data.Results.Stats;
using EvolutionaryComputing.Data.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;

namespace EvolutionaryComputing.Data.Results.Data
{
    public class DimmensionResult
    {
        public int Dimmensions { get; set; }
        public SolverResult[] SolverResults { get; set; }

        public DimmensionResult()
        { }

        public DimmensionResult(int solversCount, int dimmensions)
        {
            Dimmensions = dimmensions;
            SolverResults = new SolverResult[solversCount];
        }

        public string ToJSON()
        {
            StringWriter sW = new StringWriter();
            JsonTextWriter jWriter = new JsonTextWriter(sW);
            ToJSON(jWriter);
            return sW.ToString();
        }

        /// <summary>
        /// Writes through the caller's writer so the object can sit inside a larger JSON document;
        /// solvers appear in array order.
        /// </summary>
        public void ToJSON(JsonTextWriter writer)
        {
            writer.WriteStartObject();
            writer.WritePropertyName(nameof(Dimmensions));
            writer.WriteValue(Dimmensions);
            writer.WritePropertyName(nameof(SolverResults));
            writer.WriteStartArray();
            foreach (var solverResult in SolverResults)
            {
                solverResult.ToJSON(writer);
            }
            writer.WriteEndArray();
            writer.WriteEndObject();
        }

        public void ToJSONExceptIterationStats(JsonTextWriter writer)
        {
            writer.WriteStartObject();
            writer.WritePropertyName(nameof(Dimmensions));
            writer.WriteValue(Dimmensions);
            writer.WritePropertyName(nameof(SolverResults));
            writer.WriteStartArray();
            foreach (var solverResult in SolverResults)
            {
                solverResult.ToJSONExceptIterationStats(writer);
            }
            writer.WriteEndArray();
            writer.WriteEndObject();
        }

        public static DimmensionResult Merge(IEnumerable<DimmensionResult> solutions)
        {
            // count of solver results must be same
            var first = solutions.FirstOrDefault();
            // The solver count, dimension, function count and capacity below all come from the
            // first solution, so every other solution must have the same layout.
            var solversCount = first.SolverResults.Length;
            DimmensionResult outcome = new(solversCount, first.Dimmensions);

            var solutionCount = solutions.Count();
            // The capacity is runs per solution times solutions, so 3 solutions of 10 population
            // statistics reserve 30; it is read from the first solver's first function only.
            var iterationsCount = first.SolverResults[0].IterationStats[0].PopulationStats.Length;
            var functionsCount = first.SolverResults[0].FunctionNames.Length;

            for (int solverIndex = 0; solverIndex < solversCount; solverIndex++)
            {
                // Solvers are matched by position, not by name, so every solution must list its
                // solvers in the same order.
                var solverResults = solutions.Select(x => x.SolverResults[solverIndex]);
                var firstSolverResult = solverResults.FirstOrDefault();
                SolverResult mergedSolverResult = new(firstSolverResult.SolverId, firstSolverResult.SolverName, firstSolverResult.FunctionNames, firstSolverResult.Dimmensions);
                for (int functionIndex = 0; functionIndex < functionsCount; functionIndex++)
                {
                    var acc = 0d;
                    var iterationStats = IterationStats.Create(solutionCount * iterationsCount);
                    foreach (var result in solverResults)
                    {
                        acc += result.AvarageMinimums[functionIndex];
                        iterationStats.AddPopulationStats(result.IterationStats[functionIndex].PopulationStats);
                    }
                    // A plain mean in which each solution weighs the same: minimums 1, 2 and 6
                    // average to 3.
                    var avg = acc / solutionCount;
                    mergedSolverResult.SetAvarageMinimum(functionIndex, avg, Statistics.GetStdVariance(solverResults, functionIndex, avg));
                    mergedSolverResult.SetIterationsStats(functionIndex, iterationStats);
                }
                outcome.SolverResults[solverIndex] = mergedSolverResult;
            }

            return outcome;
        }

        /// <summary>
        /// Merges src into dst; both must be of the same dimension and every solver of the same
        /// function list. A solver of src named like one of dst counts as more runs of it: each
        /// average is weighted by the runs behind it (the count of population statistics, or one
        /// per merged result when the statistics are not loaded), the deviation is pooled over all
        /// those runs and the statistics are put together. The other solvers of src are appended.
        /// For example, averages 2 and 4 from 10 runs each merge to 3.
        /// </summary>
        public static void Merge(DimmensionResult dst, DimmensionResult src)
        {
            if (dst.Dimmensions != src.Dimmensions)
            {
                throw new ArgumentException($"Cannot merge results of {src.Dimmensions}D into results of {dst.Dimmensions}D.");
            }
            // The function list to check against comes from dst's first solver; when dst has no
            // solvers, the first src solver sets it below.
            var functionNames = dst.SolverResults.FirstOrDefault()?.FunctionNames;
            var appended = new List<SolverResult>();
            foreach (var srcSolver in src.SolverResults)
            {
                functionNames ??= srcSolver.FunctionNames;
                if (!functionNames.SequenceEqual(srcSolver.FunctionNames))
                {
                    throw new ArgumentException($"Solver {srcSolver.SolverName} of {src.Dimmensions}D has other functions than the results it is merged into.");
                }

                // Solvers are paired by name; if dst lists a name twice, only the first one takes
                // part in the merge.
                var dstSolver = dst.SolverResults.FirstOrDefault(x => x.SolverName == srcSolver.SolverName);
                if (dstSolver == null)
                {
                    appended.Add(srcSolver);
                    continue;
                }

                for (int functionIndex = 0; functionIndex < functionNames.Length; functionIndex++)
                {
                    var dstStats = GetLoadedIterationStats(dstSolver, functionIndex);
                    var srcStats = GetLoadedIterationStats(srcSolver, functionIndex);
                    // The weights are the merged-results counts unless both sides have statistics
                    // loaded, so the two weights always count the same kind of unit.
                    double n1 = dstSolver.MergedResultsCount;
                    double n2 = srcSolver.MergedResultsCount;
                    if (dstStats != null && srcStats != null)
                    {
                        n1 = dstStats.PopulationStats.Length;
                        n2 = srcStats.PopulationStats.Length;
                    }

                    double m1 = dstSolver.AvarageMinimums[functionIndex];
                    double m2 = srcSolver.AvarageMinimums[functionIndex];
                    double s1 = dstSolver.StdDevs?[functionIndex] ?? 0;
                    double s2 = srcSolver.StdDevs?[functionIndex] ?? 0;
                    // Example: 10 runs of mean 2 and deviation 1 merged with 10 runs of mean 4 and
                    // deviation 1 give mean 3 and variance (10·5 + 10·17)/20 − 9 = 2, a deviation
                    // of about 1.41.
                    double avg = (n1 * m1 + n2 * m2) / (n1 + n2);
                    // Mean of the squares of all runs minus the square of their mean.
                    double variance = (n1 * (s1 * s1 + m1 * m1) + n2 * (s2 * s2 + m2 * m2)) / (n1 + n2) - avg * avg;
                    // A dst without deviations gets a zeroed array, one slot per function, before
                    // the pooled deviation is passed in.
                    dstSolver.StdDevs ??= new double[functionNames.Length];
                    // Rounding can leave a tiny negative variance when both sides are nearly
                    // equal; clamping it to zero keeps the square root from giving NaN.
                    dstSolver.SetAvarageMinimum(functionIndex, avg, Math.Sqrt(Math.Max(0, variance)));

                    // The statistics are rebuilt only when at least one side has them, with dst's
                    // runs first and src's after them.
                    if (dstStats != null || srcStats != null)
                    {
                        var iterationStats = IterationStats.Create((dstStats?.PopulationStats.Length ?? 0) + (srcStats?.PopulationStats.Length ?? 0));
                        if (dstStats != null)
                        {
                            iterationStats.AddPopulationStats(dstStats.PopulationStats);
                        }
                        if (srcStats != null)
                        {
                            iterationStats.AddPopulationStats(srcStats.PopulationStats);
                        }
                        dstSolver.IterationStats ??= new IterationStats[functionNames.Length];
                        dstSolver.SetIterationsStats(functionIndex, iterationStats);
                    }
                }
                // The counts are added once per solver, after all functions, because every
                // function above reads both counts as weights; adding inside the loop would skew
                // the later functions.
                dstSolver.MergedResultsCount += srcSolver.MergedResultsCount;
            }
            // Unmatched src solvers go after dst's own, so dst's order is kept; they are the same
            // objects as in src, not copies.
            dst.SolverResults = dst.SolverResults.Concat(appended).ToArray();
        }

        /// <summary>
        /// The function's statistics, or null when they are not loaded.
        /// </summary>
        private static IterationStats GetLoadedIterationStats(SolverResult solverResult, int functionIndex)
        {
            var iterationStats = solverResult.IterationStats?[functionIndex];
            // A null array, a null entry, a null PopulationStats and an empty PopulationStats
            // array all count as not loaded.
            return (iterationStats?.PopulationStats?.Length ?? 0) == 0 ? null : iterationStats;
        }
    }
}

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
    /// <summary>
    /// Results of every solver for one problem dimension.
    /// </summary>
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

        /// <summary>
        /// Same layout as ToJSON, but each solver result leaves out its iteration statistics.
        /// </summary>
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

        /// <summary>
        /// Averages several runs of the same experiment. Every run must have the same solver order,
        /// the same function list and the same populations-per-function count as the first run. An
        /// empty sequence throws at first.SolverResults.
        /// </summary>
        public static DimmensionResult Merge(IEnumerable<DimmensionResult> solutions)
        {
            // count of solver results must be same
            var first = solutions.FirstOrDefault();
            var solversCount = first.SolverResults.Length;
            DimmensionResult outcome = new(solversCount, first.Dimmensions);

            var solutionCount = solutions.Count();
            // Sizes the merged buffers from the first run only. For example, 4 runs of 50
            // population snapshots each reserve 200 slots per function.
            var iterationsCount = first.SolverResults[0].IterationStats[0].PopulationStats.Length;
            var functionsCount = first.SolverResults[0].FunctionNames.Length;

            for (int solverIndex = 0; solverIndex < solversCount; solverIndex++)
            {
                // This query is lazy and is enumerated three times: here, in the loop, and in
                // GetStdVariance. Each pass re-reads the same runs.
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
                    // For example, minimums of 2, 4 and 6 across 3 runs give an average of 4, and
                    // that average is passed on to the deviation.
                    var avg = acc / solutionCount;
                    mergedSolverResult.SetAvarageMinimum(functionIndex, avg, Statistics.GetStdVariance(solverResults, functionIndex, avg));
                    mergedSolverResult.SetIterationsStats(functionIndex, iterationStats);
                }
                outcome.SolverResults[solverIndex] = mergedSolverResult;
            }

            return outcome;
        }
    }
}

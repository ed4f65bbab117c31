using EvolutionaryComputing.Data.Results.Stats;
using EvolutionaryComputing.Data.Utils;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace EvolutionaryComputing.Data.Results.Data
{
    /// <summary>
    /// Results of one solver on every function of one dimension: the average of the runs' best
    /// values, their deviation and the runs' statistics, all indexed like FunctionNames.
    /// </summary>
    public class SolverResult
    {
        public string SolverId { get; set; }
        public string SolverName { get; set; }
        public string[] FunctionNames { get; set; }
        public int Dimmensions { get; set; }
        public double[] AvarageMinimums { get; set; }
        public double[] StdDevs { get; set; }
        public IterationStats[] IterationStats { get; set; }

        /// <summary>
        /// How many results DimmensionResult.Merge has put into this one; it weighs the averages
        /// when the statistics are not loaded. Not saved to JSON.
        /// </summary>
        internal int MergedResultsCount { get; set; } = 1;

        /// <summary>
        /// For JsonConvert: the arrays stay null, so a summary read without iteration statistics
        /// keeps IterationStats null until they are loaded.
        /// </summary>
        public SolverResult()
        { }

        public SolverResult(string solverId, string solverName, IEnumerable<string> functionNames, int dimmensions)
        {
            SolverId = solverId;
            SolverName = solverName;
            FunctionNames = functionNames.ToArray();
            Dimmensions = dimmensions;
            AvarageMinimums = new double[FunctionNames.Length];
            StdDevs = new double[FunctionNames.Length];
            IterationStats = new IterationStats[FunctionNames.Length];
        }

        public void SetAvarageMinimum(int functionIndex, double avarageMinimum, double stdDev)
        {
            AvarageMinimums[functionIndex] = avarageMinimum;
            StdDevs[functionIndex] = stdDev;
        }

        public void SetIterationsStats(int functionIndex, IterationStats iterationStats)
        {
            IterationStats[functionIndex] = iterationStats;
        }

        public void ToJSON(JsonTextWriter writer)
        {
            ToJSON(writer, true);
        }

        /// <summary>
        /// Same layout as ToJSON without the IterationStats property.
        /// </summary>
        public void ToJSONExceptIterationStats(JsonTextWriter writer)
        {
            ToJSON(writer, false);
        }

        private void ToJSON(JsonTextWriter writer, bool includeIterationStats)
        {
            writer.WriteStartObject();
            writer.WritePropertyName(nameof(SolverId));
            writer.WriteValue(SolverId);
            writer.WritePropertyName(nameof(SolverName));
            writer.WriteValue(SolverName);
            writer.WritePropertyName(nameof(Dimmensions));
            writer.WriteValue(Dimmensions);
            writer.WritePropertyName(nameof(FunctionNames));
            writer.WriteStartArray();
            foreach (var functionName in FunctionNames)
            {
                writer.WriteValue(functionName);
            }
            writer.WriteEndArray();
            JsonHelper.SerializeArray(writer, nameof(AvarageMinimums), AvarageMinimums);
            JsonHelper.SerializeArray(writer, nameof(StdDevs), StdDevs);
            if (includeIterationStats)
            {
                writer.WritePropertyName(nameof(IterationStats));
                if (IterationStats == null)
                {
                    writer.WriteNull();
                }
                else
                {
                    writer.WriteStartArray();
                    // A function without statistics, e.g. one missing from an imported table,
                    // is written as null.
                    foreach (var iterationStats in IterationStats)
                    {
                        if (iterationStats == null)
                        {
                            writer.WriteNull();
                        }
                        else
                        {
                            iterationStats.ToJSON(writer);
                        }
                    }
                    writer.WriteEndArray();
                }
            }
            writer.WriteEndObject();
        }
    }
}

namespace EvolutionaryComputing.Data
{
    using System.Collections.Generic;
    using EvolutionaryComputing.Data.Enums;
    using EvolutionaryComputing.Data.Results.Data;

    public interface IExportManager
    {
        /// <summary>
        /// Saves the result of the fes exports encoded inside the "DimensionResults" and creates particle exports too.
        /// </summary>
        void ExportComparisonResultsAndParticleCharts(IEnumerable<DimmensionResult> dimmensionResults, BenchType benchType);

        /// <summary>
        /// The iOffset value is passed to the chart export together with the solutions.
        /// </summary>
        void SaveBarCharts(string dirPath, IEnumerable<IFunctionSolution> solutions, int iOffset);
    }
}

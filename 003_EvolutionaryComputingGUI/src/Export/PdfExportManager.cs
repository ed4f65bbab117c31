/*
 * Builds a LaTeX document of comparison tables for one or more dimension results and writes it as
 * a .tex file. For each dimension it ranks all solvers by percentage sum, adds four ordering
 * tables, then result tables three solvers at a time, then Friedman rank tables when there are at
 * least two solvers. The file goes to the comparison directory or beside the given path, depending
 * on the mode.
 */
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Results.Data;
using EvolutionaryComputing.Data.Results.Stats;
using EvolutionaryComputing.Results;

namespace EvolutionaryComputing.GUI.Export
{
    public class PdfExportManager
    {
        /// <summary>
        /// Read from Settings once, at construction, so a later change to Settings.BenchSetType
        /// does not affect an existing manager.
        /// </summary>
        BenchSetType _benchSetType;

        public PdfExportManager()
        {
            _benchSetType = Settings.BenchSetType;
        }

        public void ExportComparisonResults(string filePath, string fileName, ComparisonDirectoryMode mode, IEnumerable<DimmensionResult> dimResults)
        {
            // AllInOne and ByDimmension write into the comparison folder for these dimensions. Any
            // other mode writes beside filePath.
            var comparisonDirectory = (mode == ComparisonDirectoryMode.AllInOne || mode == ComparisonDirectoryMode.ByDimmension) ?
                Settings.GetAndCreateComparisonDirectory(_benchSetType, dimResults.Select(x => x.Dimmensions)) :
                Path.GetDirectoryName(filePath);

            var pdfTables = new List<Data.Results.IPdfTable>();
            PdfCreator pdfCreator = new PdfCreator();
            foreach (var dimResult in dimResults)
            {
                var dimension = dimResult.Dimmensions;
                // Ranking from position 0 over the full solver count makes the ordering tables
                // cover every solver of the dimension.
                var rankedResult = RankedDimmensionResult.Create(dimResult).GetBestSolversByPercentageSum(dimension, 0, dimResult.SolverResults.Length);

                pdfTables.Add(pdfCreator.CreateSolversOrderTableByPercentageSum(dimension, rankedResult));
                pdfTables.Add(pdfCreator.CreateSolversOrderTableByPercentageSumUnlimited(dimension, rankedResult));
                pdfTables.Add(pdfCreator.CreateSolversOrderTableByAvarageOrder(dimension, rankedResult));
                pdfTables.Add(pdfCreator.CreateSolversOrderTableBySumOfErrors(dimension, rankedResult));

                const int showCount = 3;
                int count = dimResult.SolverResults.Length;
                // Solvers are paged by three, so with 7 solvers the tables start at positions 0, 3
                // and 6.
                for (int i = 0; i < count; i += showCount)
                {
                    var bestResult = rankedResult.GetBestSolversByPercentageSum(dimResult.Dimmensions, i, showCount);
                    // The caption's repeat count is the length of the first solver's first
                    // function's population stats, or 0 when any of these is missing or empty.
                    int repeatCount = dimResult.SolverResults.FirstOrDefault()?.IterationStats?.FirstOrDefault()?.PopulationStats?.Length ?? 0;
                    pdfTables.Add(pdfCreator.GetPdfTable(bestResult, $"Výsledky {dimension}D, {repeatCount} opakování"));

                }

                // A single solver has nothing to rank against, so no Friedman tables are added for
                // it.
                if (dimResult.SolverResults.Length > 1)
                {
                    AddFriedmanRankV1(pdfCreator, pdfTables, dimResult, rankedResult, count);
                }
            }

            // Only AllInOne adds a timestamp to the name, so each such export is a new file, while
            // other modes overwrite a file of the same name.
            var modeText = (mode == ComparisonDirectoryMode.AllInOne) ? DateTime.Now.ToString("-yyyy-MM-dd--HH-mm-ss") : "";
            File.WriteAllText(Path.Combine(comparisonDirectory, fileName + modeText + ".tex"),
                PdfResult2.Create(pdfTables).GetText());
        }

        private void AddFriedmanRankV2(PdfCreator pdfCreator, List<Data.Results.IPdfTable> pdfTables, DimmensionResult dimResult, RankedDimmensionResult rankedResult, int count)
        {
            // The first page shows four solvers and later pages three, so with 10 solvers the
            // pages start at 0, 4 and 7.
            int showCount = 4;
            int i = 0;
            while (i < count)
            {
                var bestResult = rankedResult.GetBestSolversByPercentageSum(dimResult.Dimmensions, i, showCount);
                var dimension = dimResult.Dimmensions;
                pdfTables.Add(
                    pdfCreator.GetFriedmanRankTableV2(bestResult, $"Výsledky {dimension}D Friedman rank")
                    );

                i += showCount;
                showCount = 3;
            }
        }

        private void AddFriedmanRankV1(PdfCreator pdfCreator, List<Data.Results.IPdfTable> pdfTables, DimmensionResult dimResult, RankedDimmensionResult rankedResult, int count)
        {
            var dimension = dimResult.Dimmensions;
            // One Friedman table is added per comma-separated reference solver name, and each name
            // is passed exactly as split, surrounding spaces included.
            var referentialSolvers = Settings.ReferentialSolverName.Split(',');
            foreach (var referentialSolver in referentialSolvers)
            {
                pdfTables.Add(
                        pdfCreator.GetFriedmanRankTableV1(dimResult, $"Výsledky {dimension}D Friedman rank", referentialSolver)
                        );
            }
        }

    }
}

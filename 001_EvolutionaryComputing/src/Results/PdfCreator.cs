namespace EvolutionaryComputing.Results
{
    using System.Collections.Generic;
    using System.Linq;
    using EvolutionaryComputing.Utils;

    public class PdfCreator
    {
        /// <summary>
        /// Builds the full table and then the selected-rows table; the style markers let the two
        /// render as one continuous block.
        /// </summary>
        public List<PdfTable> GetPdfTables(RunXDSolution solution, SolutionMatrix rankedResults, List<ResultDifference> differences, string title1, string title2)
        {
            var result = new List<PdfTable>
            {
                this.GetPdfTable(solution, rankedResults).NoStyleEnd().SetTitle(title1),
                this.GetPdfTable(solution, rankedResults, differences).NoStyleStart().SetTitle(title2)
            };
            return result;
        }
        public List<PdfTable> GetPdfTables(RunXDSolution solution, SolutionMatrix rankedResults, List<AvarageDifference> avarageDifferences, string title1, string title2)
        {
            var result = new List<PdfTable>
            {
                this.GetPdfTable(solution, rankedResults).NoStyleEnd().SetTitle(title1),
                this.GetPdfTable(solution, rankedResults, avarageDifferences).NoStyleStart().SetTitle(title2)
            };
            return result;
        }

        public PdfTable GetPdfTable(RunXDSolution solution, SolutionMatrix rankedResults)
        {
            var solutionMatrix = solution.SolutionMatrix;
            var functionSolutions = new string[solutionMatrix.Width];
            var functionRanks = new string[solutionMatrix.Width];
            var result = new PdfTable();
            result.AddTableHeader(solution.Solvers);
            // The average-rank row is computed from the ranked matrix and added after the function
            // rows.
            var avarageRanks = new ResultComparer().GetAvarageRanks(rankedResults);
            for (int y = 0; y < solutionMatrix.Height; y++)
            {
                this.AddPdfRow(result, solutionMatrix, y, solution, rankedResults, functionRanks, functionSolutions);
            }

            this.AddPdfRow(result, avarageRanks);
            result.AddTableFooter(solution.Solvers);
            return result;
        }


        public PdfTable GetPdfTable(RunXDSolution solution, SolutionMatrix rankedResults, List<AvarageDifference> diffs)
        {
            var solutionMatrix = solution.SolutionMatrix;
            var functionSolutions = new string[solutionMatrix.Width];
            var functionRanks = new string[solutionMatrix.Width];
            var result = new PdfTable();
            result.AddTableHeader(solution.Solvers);
            foreach (var diff in diffs)
            {
                // RowIndex is one-based, so one is subtracted to get the matrix row.
                this.AddPdfRow(result, solutionMatrix, diff.RowIndex - 1, solution, rankedResults, functionRanks, functionSolutions);
            }
            result.AddTableFooter(solution.Solvers);
            return result;
        }
        public PdfTable GetPdfTable(RunXDSolution solution, SolutionMatrix rankedResults, List<ResultDifference> diffs)
        {
            var solutionMatrix = solution.SolutionMatrix;
            var functionSolutions = new string[solutionMatrix.Width];
            var functionRanks = new string[solutionMatrix.Width];
            var result = new PdfTable();
            result.AddTableHeader(solution.Solvers);
            foreach (var diff in diffs)
            {
                // Both rows of each compared pair are added, converting their one-based indexes to
                // matrix rows.
                this.AddPdfRow(result, solutionMatrix, diff.AIndex - 1, solution, rankedResults, functionRanks, functionSolutions);
                this.AddPdfRow(result, solutionMatrix, diff.BIndex - 1, solution, rankedResults, functionRanks, functionSolutions);
            }
            result.AddTableFooter(solution.Solvers);
            return result;
        }

        /// <summary>
        /// Both arrays are scratch buffers reused for every row, so their contents are overwritten
        /// by each call.
        /// </summary>
        private void AddPdfRow(PdfTable dst, SolutionMatrix solutionMatrix, int rowIndex, RunXDSolution solution,
            SolutionMatrix rankedResults, string[] functionSolutions, string[] functionRanks)
        {
            for (int i = 0; i < solutionMatrix.Width; i++)
            {
                functionSolutions[i] = solutionMatrix.Get(i, rowIndex).ToLatexString();
                functionRanks[i] = rankedResults.Get(i, rowIndex).ToString();
            }
            // The function is found by position, so solution.Functions must be in the same order
            // as the matrix rows.
            dst.AddRow(rowIndex, solution.Functions.ElementAt(rowIndex), functionSolutions, functionRanks);
        }

        private void AddPdfRow(PdfTable dst, List<double> avarageRanks)
        {
            dst.AddRow(avarageRanks);
        }


    }
}

/*
 * Stores one dimension's averages and statistics as a grid with a row per function and a column
 * per solver, flattened row by row into two arrays. The getters and setters turn a function and
 * solver index into the flat position. Merge averages cell by cell across matrices of the same
 * shape, GetSumOfAvarageErrors totals one column, and ToDimmensionResult regroups the columns into
 * per-solver results.
 */
using EvolutionaryComputing.Data.Results.Stats;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvolutionaryComputing.Data.Results.Data
{
    public class ExtendedSolutionMatrix
    {
        public int Dimmensions { get; set; }
        public string[] FunctionNames { get; set; }
        public string[] SolverNames { get; set; }
        public IterationStats[] IterationStats { get; set; }
        public double[] AvarageMinimums { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public ExtendedSolutionMatrix()
        {
        }

        /// <summary>
        /// Width and Height are fixed here from the name lists; both flat arrays get Width × Height
        /// cells, with averages at zero and statistics at null.
        /// </summary>
        public ExtendedSolutionMatrix(IEnumerable<string> funtionNames, IEnumerable<string> solverNames, int dimmensions)
        {
            Dimmensions = dimmensions;
            FunctionNames = funtionNames.ToArray();
            SolverNames = solverNames.ToArray();
            Width = SolverNames.Length;
            Height = FunctionNames.Length;
            AvarageMinimums = new double[Width * Height];
            IterationStats = new IterationStats[Width * Height];
        }

        public void SetAvarageMinimum(int functionIndex, int solverIndex, double value)
        {
            // Cells are stored row-major: with 3 solvers, function 2 and solver 1 land at 2 × 3 +
            // 1 = 7.
            AvarageMinimums[(functionIndex * Width) + solverIndex] = value;
        }

        public IterationStats SetIterationsStats(int functionIndex, int solverIndex, IterationStats iterationStats)
        {
            IterationStats[(functionIndex * Width) + solverIndex] = iterationStats;

            // Returns the stored object so a caller can keep working with it.
            return iterationStats;
        }

        public double GetAvarageMinimum(int functionIndex, int solverIndex)
        {
            return AvarageMinimums[(functionIndex * Width) + solverIndex];
        }

        public IterationStats GetIterationsStats(int functionIndex, int solverIndex)
        {
            return IterationStats[(functionIndex * Width) + solverIndex];
        }

        public static ExtendedSolutionMatrix Merge(IEnumerable<ExtendedSolutionMatrix> solutions)
        {
            var first = solutions.FirstOrDefault();
            var merged = new ExtendedSolutionMatrix(first.FunctionNames, first.SolverNames, first.Dimmensions);

            var solutionCount = solutions.Count();
            // The capacity comes from the first matrix's first cell only, multiplied by the number
            // of matrices.
            var iterationsCount = first.IterationStats[0].PopulationStats.Length;

            // The outer loop walks solvers (columns) and the inner loop walks functions (rows);
            // the getters take the function first, hence (j, i).
            for (int i = 0; i < first.Width; i++)
            {
                for (int j = 0; j < first.Height; j++)
                {
                    var acc = 0d;
                    var iterationStats = Stats.IterationStats.Create(solutionCount * iterationsCount);
                    for (int l = 0; l < solutionCount; l++)
                    {
                        var solutionMatrix = solutions.ElementAt(l);
                        acc += solutionMatrix.GetAvarageMinimum(j, i);
                        // A cell whose statistics throw while being added, such as a null entry,
                        // is left out of the combined statistics, while its average still counts.
                        try
                        {
                            iterationStats.AddPopulationStats(solutionMatrix.GetIterationsStats(j, i).PopulationStats);
                        }
                        catch (Exception)
                        { }
                    }

                    // Each matrix weighs the same: averages 2, 4 and 9 give 5.
                    merged.SetAvarageMinimum(j, i, acc / solutionCount);
                    merged.SetIterationsStats(j, i, iterationStats);
                }
            }

            return merged;
        }

        public double GetSumOfAvarageErrors(int solverIndex)
        {
            // The name count serves as the row stride, which equals Width for matrices built by
            // the constructor; with 2 solvers and 3 functions, solver 1 sums cells 1, 3 and 5.
            var m = SolverNames.Length;
            var n = FunctionNames.Length;
            var sum = 0d;
            for (int i = 0; i < n; i++)
            {
                sum += AvarageMinimums[(i * m) + solverIndex];
            }

            return sum;
        }

        /// <summary>
        /// One SolverResult per column, sharing the cells' statistics. The matrix keeps no
        /// deviations, so StdDevs are NaN.
        /// </summary>
        public DimmensionResult ToDimmensionResult()
        {
            var result = new DimmensionResult(Width, Dimmensions);
            for (int solverIndex = 0; solverIndex < Width; solverIndex++)
            {
                // The solver name also serves as its id.
                var solverResult = new SolverResult(SolverNames[solverIndex], SolverNames[solverIndex], FunctionNames, Dimmensions);
                for (int functionIndex = 0; functionIndex < Height; functionIndex++)
                {
                    solverResult.SetAvarageMinimum(functionIndex, GetAvarageMinimum(functionIndex, solverIndex), double.NaN);
                    solverResult.SetIterationsStats(functionIndex, GetIterationsStats(functionIndex, solverIndex));
                }
                result.SolverResults[solverIndex] = solverResult;
            }

            return result;
        }
    }
}

namespace EvolutionaryComputing.Results
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EvolutionaryComputing.Data.Results;
    using EvolutionaryComputing.Data.Results.Data;
    using EvolutionaryComputing.Utils;
    using MathNet.Numerics.Distributions;

    /// <summary>
    /// Builds the LaTeX tables of a comparison of solvers. Lower values are better everywhere:
    /// ranks, error sums and percentage sums.
    /// </summary>
    public class PdfCreator
    {
        public IPdfTable GetPdfTable(RankedDimmensionResult rankedResult)
        {
            return this.GetPdfTable(rankedResult, $"Výsledky {rankedResult.Dimmensions}D");
        }

        /// <summary>
        /// One row per function: every solver's average minimum with its deviation, and its rank
        /// among all solvers of the dimension; the last row holds the average ranks.
        /// </summary>
        public IPdfTable GetPdfTable(RankedDimmensionResult rankedResult, string title)
        {
            var solvers = rankedResult.RankedSolverResults;
            var functionSolutions = new string[solvers.Length];
            var functionRanks = new string[solvers.Length];
            var result = new PdfTable().SetTitle(title);
            result.AddTableHeader(solvers.Select(x => x.SolverResult.SolverName));
            for (int f = 0; f < rankedResult.FunctionNames.Length; f++)
            {
                for (int i = 0; i < solvers.Length; i++)
                {
                    functionSolutions[i] = FormatValue(solvers[i].SolverResult, f);
                    functionRanks[i] = solvers[i].Ranks[f].ToString("0.##");
                }
                result.AddRow(f, rankedResult.FunctionNames[f], functionSolutions, functionRanks);
            }

            result.AddRow(solvers.Select(x => x.AvarageRank).ToList());
            result.AddTableFooter();
            return result;
        }

        public IPdfTable CreateSolversOrderTableByPercentageSum(int dimmensions, RankedDimmensionResult rankedResult)
        {
            return this.CreateSolversOrderTable($"Pořadí algoritmů {dimmensions}D podle součtu odchylek od nejlepšího", "Součet odchylek [\\%]",
                rankedResult, x => x.ErrorPercentageSum, x => x.ToString("F2"));
        }

        public IPdfTable CreateSolversOrderTableByPercentageSumUnlimited(int dimmensions, RankedDimmensionResult rankedResult)
        {
            return this.CreateSolversOrderTable($"Pořadí algoritmů {dimmensions}D podle součtu neomezených odchylek od nejlepšího", "Součet odchylek [\\%]",
                rankedResult, x => x.ErrorPercentageSumUnlimited, x => x.ToString("F2"));
        }

        public IPdfTable CreateSolversOrderTableByAvarageOrder(int dimmensions, RankedDimmensionResult rankedResult)
        {
            return this.CreateSolversOrderTable($"Pořadí algoritmů {dimmensions}D podle průměrného ranku", "Průměrný rank",
                rankedResult, x => x.AvarageRank, x => x.ToString("F2"));
        }

        public IPdfTable CreateSolversOrderTableBySumOfErrors(int dimmensions, RankedDimmensionResult rankedResult)
        {
            return this.CreateSolversOrderTable($"Pořadí algoritmů {dimmensions}D podle součtu chyb", "Součet chyb",
                rankedResult, x => x.ErrorSum, FormatNumber);
        }

        /// <summary>
        /// Average ranks of all solvers, best first, each compared with the referential solver by
        /// the Bonferroni-Dunn test: z = (R - Rref) / sqrt(k(k + 1) / 6N) for k solvers and N
        /// functions, its two-sided p-value and the p-value after Holm's correction. The last row
        /// holds the Friedman test's probability from FriedmanRankComputer. A referential name
        /// that no solver has leaves the comparison cells empty.
        /// </summary>
        public IPdfTable GetFriedmanRankTableV1(DimmensionResult dimmensionResult, string title, string referentialSolverName)
        {
            var rankedResult = RankedDimmensionResult.Create(dimmensionResult);
            var solvers = rankedResult.RankedSolverResults;
            int k = solvers.Length;
            int n = rankedResult.FunctionNames.Length;
            var reference = solvers.FirstOrDefault(x => x.SolverResult.SolverName == referentialSolverName?.Trim());

            var pValues = new Dictionary<RankedSolverResult, double>();
            var holmValues = new Dictionary<RankedSolverResult, double>();
            var zValues = new Dictionary<RankedSolverResult, double>();
            if (reference != null)
            {
                double se = Math.Sqrt(k * (k + 1) / (6d * n));
                foreach (var solver in solvers.Where(x => x != reference))
                {
                    zValues[solver] = (solver.AvarageRank - reference.AvarageRank) / se;
                    pValues[solver] = 2 * (1 - Normal.CDF(0, 1, Math.Abs(zValues[solver])));
                }
                // Holm: the i-th smallest of m p-values is multiplied by m - i, and the adjusted
                // values are kept non-decreasing and at most 1.
                var ordered = pValues.OrderBy(x => x.Value).ToList();
                double max = 0;
                for (int i = 0; i < ordered.Count; i++)
                {
                    max = Math.Max(max, Math.Min(1, (ordered.Count - i) * ordered[i].Value));
                    holmValues[ordered[i].Key] = max;
                }
            }

            var referenceText = reference != null ? PdfTable.Escape(reference.SolverResult.SolverName) : PdfTable.Escape(referentialSolverName) + " ve výsledcích není";
            var result = new PdfTable().SetTitle($"{title} (referenční algoritmus: {referenceText})");
            result.AddSimpleTableHeader(new[] { "Pořadí", "Algoritmus", "Průměrný rank", "z", "p", "p (Holm)" });
            int order = 1;
            foreach (var solver in solvers.OrderBy(x => x.AvarageRank))
            {
                var compared = pValues.ContainsKey(solver);
                result.AddSimpleRow(new[]
                {
                    order++.ToString(),
                    PdfTable.Escape(solver.SolverResult.SolverName),
                    solver.AvarageRank.ToString("F2"),
                    compared ? zValues[solver].ToString("F2") : "-",
                    compared ? FormatNumber(pValues[solver]) : "-",
                    compared ? FormatNumber(holmValues[solver]) : "-"
                });
            }
            var friedmanProbability = new FriedmanRankComputer().GetProbability(dimmensionResult);
            result.AddSimpleRow(new[] { "\\multicolumn{5}{|l|}{Friedmanův test, p}", FormatNumber(friedmanProbability) });
            result.AddTableFooter();
            return result;
        }

        /// <summary>
        /// The ranks of the given solvers on every function, as computed among all solvers of the
        /// dimension, with their average ranks in the last row.
        /// </summary>
        public IPdfTable GetFriedmanRankTableV2(RankedDimmensionResult rankedResult, string title)
        {
            var solvers = rankedResult.RankedSolverResults;
            var result = new PdfTable().SetTitle(title);
            result.AddSimpleTableHeader(new[] { "Funkce" }.Concat(solvers.Select(x => PdfTable.Escape(x.SolverResult.SolverName))));
            for (int f = 0; f < rankedResult.FunctionNames.Length; f++)
            {
                result.AddSimpleRow(new[] { $"{f + 1}/{PdfTable.Escape(rankedResult.FunctionNames[f])}" }.Concat(solvers.Select(x => x.Ranks[f].ToString("0.##"))));
            }
            result.AddSimpleRow(new[] { "Průměrný rank" }.Concat(solvers.Select(x => x.AvarageRank.ToString("F2"))));
            result.AddTableFooter();
            return result;
        }

        /// <summary>
        /// The solvers ordered by one of their totals, lowest first; equal totals keep the given
        /// order.
        /// </summary>
        private IPdfTable CreateSolversOrderTable(string title, string valueHeader, RankedDimmensionResult rankedResult,
            Func<RankedSolverResult, double> selector, Func<double, string> format)
        {
            var result = new PdfTable().SetTitle(title);
            result.AddSimpleTableHeader(new[] { "Pořadí", "Algoritmus", valueHeader });
            int order = 1;
            foreach (var solver in rankedResult.RankedSolverResults.OrderBy(selector))
            {
                result.AddSimpleRow(new[] { order++.ToString(), PdfTable.Escape(solver.SolverResult.SolverName), format(selector(solver)) });
            }
            result.AddTableFooter();
            return result;
        }

        /// <summary>
        /// "mean $\pm$ deviation", or the mean alone when the deviation is unknown.
        /// </summary>
        private static string FormatValue(SolverResult solverResult, int functionIndex)
        {
            var value = FormatNumber(solverResult.AvarageMinimums[functionIndex]);
            var stdDev = solverResult.StdDevs?[functionIndex] ?? double.NaN;
            return double.IsNaN(stdDev) || double.IsInfinity(stdDev) ? value : value + " $\\pm$ " + FormatNumber(stdDev);
        }

        /// <summary>
        /// DoubleUtils.ToLatexString, with "-" for NaN and the infinities it cannot format.
        /// </summary>
        private static string FormatNumber(double value)
        {
            return double.IsNaN(value) || double.IsInfinity(value) ? "-" : DoubleUtils.ToLatexString(value);
        }
    }
}

using EvolutionaryComputing.Utils;
using System;
using System.Linq;

namespace EvolutionaryComputing.Data.Results.Data
{
    /// <summary>
    /// The solvers of one dimension with their ranks and error totals. The totals and ranks are
    /// computed once over all solvers, so a page taken by GetBestSolversByPercentageSum keeps the
    /// values of the whole comparison.
    /// </summary>
    public class RankedDimmensionResult
    {
        public int Dimmensions { get; set; }
        public string[] FunctionNames { get; set; }
        public RankedSolverResult[] RankedSolverResults { get; set; }

        public RankedDimmensionResult()
        { }

        /// <summary>
        /// For each function the best (lowest) average minimum is the reference: ErrorPercentageSum
        /// adds DoubleUtils.GetDifferencePercentage from it, the unlimited sum adds
        /// GetDifferencePercentageUnlimited, both as magnitudes (the first at most 100 per
        /// function, also when the signs differ), so the best solver of a function adds 0 and a
        /// worse one never lowers its sum. For example, best 2 and value 3 add 50. ErrorSum adds
        /// the average minimums, and AvarageRank is the mean of the ranks, ties sharing the mean
        /// rank.
        /// </summary>
        public static RankedDimmensionResult Create(DimmensionResult dimmensionResult)
        {
            var solverResults = dimmensionResult.SolverResults;
            var rankMatrix = new RankComputer().GetAvarageRanks(dimmensionResult);
            int functionsCount = rankMatrix.FunctionsCount;

            var bests = new double[functionsCount];
            for (int f = 0; f < functionsCount; f++)
            {
                bests[f] = solverResults.Select(x => x.AvarageMinimums[f]).Where(x => !double.IsNaN(x)).DefaultIfEmpty(double.NaN).Min();
            }

            var rankedSolverResults = new RankedSolverResult[solverResults.Length];
            for (int s = 0; s < solverResults.Length; s++)
            {
                var solverResult = solverResults[s];
                var ranked = new RankedSolverResult
                {
                    SolverResult = solverResult,
                    Ranks = new double[functionsCount],
                    AvarageRank = rankMatrix.GetAvarageRank(s)
                };
                for (int f = 0; f < functionsCount; f++)
                {
                    var value = solverResult.AvarageMinimums[f];
                    ranked.Ranks[f] = rankMatrix.GetRank(f, s);
                    ranked.ErrorSum += value;
                    ranked.ErrorPercentageSum += Math.Min(100, Math.Abs(DoubleUtils.GetDifferencePercentage(bests[f], value)));
                    ranked.ErrorPercentageSumUnlimited += Math.Abs(DoubleUtils.GetDifferencePercentageUnlimited(bests[f], value));
                }
                rankedSolverResults[s] = ranked;
            }

            return new RankedDimmensionResult
            {
                Dimmensions = dimmensionResult.Dimmensions,
                FunctionNames = solverResults.FirstOrDefault()?.FunctionNames ?? new string[0],
                RankedSolverResults = rankedSolverResults
            };
        }

        /// <summary>
        /// Orders the solvers by ErrorPercentageSum (ties by AvarageRank), skips skip of them and
        /// returns the next take ones, with their values unchanged, as a result of dimmensions.
        /// </summary>
        public RankedDimmensionResult GetBestSolversByPercentageSum(int dimmensions, int skip, int take)
        {
            return new RankedDimmensionResult
            {
                Dimmensions = dimmensions,
                FunctionNames = FunctionNames,
                RankedSolverResults = RankedSolverResults
                    .OrderBy(x => x.ErrorPercentageSum)
                    .ThenBy(x => x.AvarageRank)
                    .Skip(skip)
                    .Take(take)
                    .ToArray()
            };
        }
    }
}

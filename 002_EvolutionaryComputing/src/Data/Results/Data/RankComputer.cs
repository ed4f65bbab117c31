using System.Linq;

namespace EvolutionaryComputing.Data.Results.Data
{
    /// <summary>
    /// Ranks the solvers of a DimmensionResult on each function by their average minimum: the
    /// lowest value gets rank 1. A NaN value ranks behind every number.
    /// </summary>
    public class RankComputer
    {
        public RankComputer()
        { }

        /// <summary>
        /// Plain ranks 1..SolversCount; equal values keep the solver order.
        /// </summary>
        public RankMatrix GetRanks(DimmensionResult dimmensionResult)
        {
            var ranks = CreateRankMatrix(dimmensionResult);
            var rankedValues = InitRankedValues(ranks.SolversCount);
            for (int functionIndex = 0; functionIndex < ranks.FunctionsCount; functionIndex++)
            {
                FillRowData(dimmensionResult, functionIndex, rankedValues);
                var ordered = rankedValues.OrderBy(x => x.Value).ToArray();
                for (int i = 0; i < ordered.Length; i++)
                {
                    ranks.SetRank(functionIndex, ordered[i].SolverIndex, i + 1);
                }
            }

            return ranks;
        }

        /// <summary>
        /// Equal values share the mean of the ranks they span, e.g. values 1, 2, 2, 5 give ranks
        /// 1, 2.5, 2.5, 4. Values are compared exactly.
        /// </summary>
        public RankMatrix GetAvarageRanks(DimmensionResult dimmensionResult)
        {
            var ranks = CreateRankMatrix(dimmensionResult);
            var rankedValues = InitRankedValues(ranks.SolversCount);
            for (int functionIndex = 0; functionIndex < ranks.FunctionsCount; functionIndex++)
            {
                FillRowData(dimmensionResult, functionIndex, rankedValues);
                var ordered = rankedValues.OrderBy(x => x.Value).ToArray();
                int start = 0;
                while (start < ordered.Length)
                {
                    int end = start + 1;
                    while (end < ordered.Length && ordered[end].Value == ordered[start].Value)
                    {
                        end++;
                    }
                    // Positions start..end-1 hold ranks start+1..end, whose mean is
                    // (start + 1 + end) / 2.
                    double rank = (start + 1 + end) / 2d;
                    for (int i = start; i < end; i++)
                    {
                        ordered[i].Rank = rank;
                        ranks.SetRank(functionIndex, ordered[i].SolverIndex, rank);
                    }
                    start = end;
                }
            }

            return ranks;
        }

        private static RankMatrix CreateRankMatrix(DimmensionResult dimmensionResult)
        {
            var solverResults = dimmensionResult.SolverResults;
            int functionsCount = solverResults.Length == 0 ? 0 : solverResults[0].AvarageMinimums.Length;
            return new RankMatrix(functionsCount, solverResults.Length);
        }

        /// <summary>
        /// One RankedValue per solver, reused for every function.
        /// </summary>
        private static RankedValue[] InitRankedValues(int count)
        {
            var result = new RankedValue[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = new RankedValue { SolverIndex = i };
            }

            return result;
        }

        private static void FillRowData(DimmensionResult dimmensionResult, int functionIndex, RankedValue[] dst)
        {
            for (int i = 0; i < dst.Length; i++)
            {
                var value = dimmensionResult.SolverResults[i].AvarageMinimums[functionIndex];
                dst[i].Value = double.IsNaN(value) ? double.PositiveInfinity : value;
                dst[i].Rank = 0;
            }
        }
    }
}

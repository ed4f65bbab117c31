/*
 * Ranks each row of a solution matrix in ascending order, so the smallest value gets rank 1, and
 * turns the column rank sums into a chi-squared statistic and its upper-tail probability.
 * FillRowData copies one row into reused RankedValue items. GetRanks then numbers those items one
 * by one, while GetAvarageRanks gives tied values their mean rank through SetAvarageRank.
 * GetProbability sums the averaged ranks per column with GetRj and uses one degree of freedom
 * fewer than there are columns.
 */
namespace EvolutionaryComputing.Results
{
    using System.Linq;
    using MathNet.Numerics.Distributions;

    public class FriedmanRankComputer
    {
        private double _alpha = 0.05;
        /// <summary>
        /// Instance state that each GetProbability call writes before the chi-squared lookup.
        /// </summary>
        private double _df = 0;

        public double GetProbability(SolutionMatrix solutionMatrix)
        {
            this._df = solutionMatrix.Width - 1;
            var rankedSolution = this.GetAvarageRanks(solutionMatrix);
            var t1v0 = this.GetT1v0(rankedSolution);
            // Example: rank sums 2, 4 and 6 over two rows and three columns give 12·56/24 − 24 =
            // 4, and with 2 degrees of freedom the result is e^-2, about 0.135.
            var t1v1 = this.GetT1v1(rankedSolution);
            // The result is the upper-tail chi-squared probability of the statistic (p-value).
            return 1 - ChiSquared.CDF(this._df, t1v1);
        }

        public SolutionMatrix GetRanks(SolutionMatrix solutionMatrix)
        {
            var ranks = new SolutionMatrix(solutionMatrix.Width, solutionMatrix.Height);
            var rankedSolutions = this.InitSolElements(solutionMatrix.Width);
            for (int y = 0; y < solutionMatrix.Height; y++)
            {
                this.FillRowData(solutionMatrix, y, rankedSolutions);
                // OrderBy is stable, so equal values keep their column order and the lower column
                // index gets the smaller rank.
                var ranked = rankedSolutions.OrderBy(x => x.Value);
                for (int i = 0; i < solutionMatrix.Width; i++)
                {
                    var index = ranked.ElementAt(i).SolverIndex;
                    ranks.Set(index, y, i + 1);
                }
            }

            return ranks;
        }


        public SolutionMatrix GetAvarageRanks(SolutionMatrix solutionMatrix)
        {
            var ranks = new SolutionMatrix(solutionMatrix.Width, solutionMatrix.Height);
            var rankedSolutions = this.InitSolElements(solutionMatrix.Width);
            for (int y = 0; y < solutionMatrix.Height; y++)
            {
                this.FillRowData(solutionMatrix, y, rankedSolutions);
                var orderedItems = rankedSolutions.OrderBy(x => x.Value);
                // Rank is written on the items of this sorted array, and the loop below reads it
                // back by enumerating orderedItems again in the same stable order.
                SetAvarageRank(orderedItems.ToArray());
                for (int i = 0; i < solutionMatrix.Width; i++)
                {
                    var item = orderedItems.ElementAt(i);
                    var index = item.SolverIndex;
                    ranks.Set(index, y, item.Rank);
                }
            }

            return ranks;
        }

        /// <summary>
        /// Gives each run of equal values in an ascending row the mean of the ranks the run covers.
        /// For example, values 1, 3, 3, 7 become 1, 2.5, 2.5, 4: the run ends at i = 2 and fills
        /// indexes 2 and 1. Ties use exact ==, so NaN never ties.
        /// </summary>
        private void SetAvarageRank(RankedValue[] rowData)
        {
            var max = rowData.Length;
            var sameCount = 1;
            var startingRank = 1;
            for (int i = 0; i < max; i++)
            {
                if (i + 1 < max && rowData[i + 1].Value == rowData[i].Value)
                {
                    sameCount++;
                }else
                {
                    for (int j = 0; j < sameCount; j++)
                    {
                        rowData[i - j].Rank = this.GetAvarageRank(startingRank, sameCount);
                    }

                    startingRank += sameCount;
                    sameCount = 1;
                }
                
            }
        }

        /// <summary>
        /// Mean of sameCount consecutive ranks starting at startingRank; for example, (4, 3) gives
        /// (4 + 5 + 6) / 3 = 5.
        /// </summary>
        private double GetAvarageRank(int startingRank, int sameCount)
        {
            int rankSummed = 0;

            for (int i = 0; i < sameCount; i++)
            {
                rankSummed += startingRank;
                startingRank++;
            }

            return (double)rankSummed / sameCount;
            
        }

        private RankedValue[] InitSolElements(int count)
        {
            var result = new RankedValue[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = new RankedValue { SolverIndex = i };
            }

            return result;
        }

        private void FillRowData(SolutionMatrix solutionMatrix, int rowIndex, RankedValue[] dst)
        {
            for (int j = 0; j < solutionMatrix.Width; j++)
            {
                dst[j].SolverIndex = j;
                dst[j].Value = solutionMatrix.Get(j, rowIndex);
            }
        }
        private double GetRj(int j, SolutionMatrix solutionMatrix)
        {
            double value = 0;
            for (int i = 0; i < solutionMatrix.Height; i++)
            {
                value += solutionMatrix.Get(j, i);
            }

            return value;
        }
        /// <summary>
        /// Deviation form: Σ(Rj − r(n + 1)/2)² scaled by 12/(r n (n + 1)), which is algebraically
        /// equal to GetT1v1.
        /// </summary>
        private double GetT1v0(SolutionMatrix solutionMatrix)
        {
            double sum = 0;
            double r = solutionMatrix.Height;
            double n = solutionMatrix.Width;
            for (int j = 0; j < n; j++)
            {
                double xRjN = GetRj(j, solutionMatrix);
                double xRjN2 = xRjN - r * (n + 1) / 2;
                sum += xRjN2 * xRjN2;
            }

            return (12 * sum) / ((r * n * (n + 1)));
        }
        /// <summary>
        /// Expanded form of the same statistic; with no rows the division is 0/0, so the result is
        /// NaN.
        /// </summary>
        private double GetT1v1(SolutionMatrix solutionMatrix)
        {
            double sum = 0;
            double r = solutionMatrix.Height;
            double n = solutionMatrix.Width;
            for (int j = 0; j < n; j++)
            {
                double Rj = GetRj(j, solutionMatrix);
                sum += Rj * Rj;
            }

            return (12 * sum) / ((r * n * (n + 1))) - 3 * r * (n + 1);
        }

    }
}

/*
 * Computes a Friedman test probability for a set of solvers ranked across functions.
 * GetProbability takes the average-rank matrix from RankComputer, computes the statistic with
 * GetT1v1 and returns the upper-tail chi-squared probability for it. The degrees of freedom come
 * from the solver count. They are kept in _df, which each call overwrites.
 */
using EvolutionaryComputing.Data.Results.Data;
using EvolutionaryComputing.Data.Results;

namespace EvolutionaryComputing.Results
{
    public class FriedmanRankComputer
    {
        #region Fields

        private RankComputer _rankComputer;

        private double _alpha = 0.05;
        private double _df = 0;

        #endregion Fields

        #region Constructors

        public FriedmanRankComputer()
        {
            _rankComputer = new RankComputer();
        }

        #endregion Constructors

        public double GetProbability(DimmensionResult dimmensionResult)
        {
            // The degrees of freedom are the number of solver results minus one, so three solvers
            // give 2.
            _df = dimmensionResult.SolverResults.Length - 1;

            RankMatrix rankMatrix = _rankComputer.GetAvarageRanks(dimmensionResult);

            double t1v0 = GetT1v0(rankMatrix);
            double t1v1 = GetT1v1(rankMatrix);

            // Subtracting the CDF from 1 gives the upper-tail probability, so a larger statistic,
            // meaning a larger spread of rank sums between solvers, yields a smaller probability.
            return 1 - MathNet.Numerics.Distributions.ChiSquared.CDF(_df, t1v1);
        }

        /// <summary>
        /// Returns the rank sum of solver column j, summed over every function row of the matrix.
        /// </summary>
        private double GetRj(int j, RankMatrix rankMatrix)
        {
            double sum = 0;
            for (int i = 0, length = rankMatrix.FunctionsCount; i < length; i++)
            {
                sum += rankMatrix.GetRank(i, j);
            }

            return sum;
        }

        private double GetT1v0(RankMatrix rankMatrix)
        {
            double sum = 0;

            int functionsCount = rankMatrix.FunctionsCount;
            int solversCount = rankMatrix.SolversCount;
                
            for (int i = 0, length = solversCount; i < length; i++)
            {
                // The column sum is taken relative to its expected value n(k+1)/2; for 10
                // functions and 3 solvers that centre is 10*4/2 = 20.
                double rj = GetRj(i, rankMatrix) - functionsCount * (solversCount + 1) / 2d;
                sum += rj * rj;
            }

            return 12 * sum / (functionsCount * solversCount * (solversCount + 1));
        }

        private double GetT1v1(RankMatrix rankMatrix)
        {
            double sum = 0;

            int functionsCount = rankMatrix.FunctionsCount;
            int solversCount = rankMatrix.SolversCount;

            for (int i = 0, length = solversCount; i < length; i++)
            {
                double rj = GetRj(i, rankMatrix);
                sum += rj * rj;
            }

            // This is the expanded form 12/(nk(k+1))·ΣRj² − 3n(k+1); with n=10, k=3 and every
            // Rj=20 it gives 14400/120 − 120 = 0.
            return 12 * sum / (functionsCount * solversCount * (solversCount + 1)) - 3 * functionsCount * (solversCount + 1);
        }
    }
}

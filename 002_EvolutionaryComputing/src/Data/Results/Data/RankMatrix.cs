namespace EvolutionaryComputing.Data.Results.Data
{
    /// <summary>
    /// Ranks of the solvers per function: rows are functions, columns are solvers, kept in one
    /// row-major array. Cell (f, s) sits at f * SolversCount + s.
    /// </summary>
    public class RankMatrix
    {
        public int FunctionsCount { get; set; }
        public int SolversCount { get; set; }
        public double[] Ranks { get; set; }

        public RankMatrix(int functionsCount, int solversCount)
        {
            FunctionsCount = functionsCount;
            SolversCount = solversCount;
            Ranks = new double[functionsCount * solversCount];
        }

        public double GetRank(int functionIndex, int solverIndex)
        {
            return Ranks[(functionIndex * SolversCount) + solverIndex];
        }

        public void SetRank(int functionIndex, int solverIndex, double rank)
        {
            Ranks[(functionIndex * SolversCount) + solverIndex] = rank;
        }

        /// <summary>
        /// Mean of the solver's ranks over all functions; no functions give NaN.
        /// </summary>
        public double GetAvarageRank(int solverIndex)
        {
            double sum = 0;
            for (int i = 0; i < FunctionsCount; i++)
            {
                sum += GetRank(i, solverIndex);
            }

            return sum / FunctionsCount;
        }
    }
}

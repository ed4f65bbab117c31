namespace EvolutionaryComputing.Data.Results.Data
{
    /// <summary>
    /// One solver's result together with its rank and error totals.
    /// </summary>
    public class RankedSolverResult
    {
        public SolverResult SolverResult { get; set; }
        public double AvarageRank { get; set; }
        public double ErrorSum { get; set; }
        public double ErrorPercentageSum { get; set; }
        public double ErrorPercentageSumUnlimited { get; set; }
        /// <summary>
        /// Rank on each function among all solvers of the dimension, indexed like FunctionNames.
        /// </summary>
        public double[] Ranks { get; set; }

        public RankedSolverResult()
        { }
    }
}

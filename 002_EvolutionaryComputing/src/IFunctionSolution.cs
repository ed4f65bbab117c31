namespace EvolutionaryComputing
{
    using EvolutionaryComputing.Data;

    /// <summary>
    /// Interface for function solution.
    /// </summary>
    public interface IFunctionSolution
    {
        VectorXD BestInstance { get; set; }
        double Min { get; set; }
        double Max { get; set; }
        int Iteration { get; set; }
        /// <summary>
        /// Stores the information about population particularities based on given trial data points, e.g. particle number, fes = ...
        /// </summary>
        Data.Results.Stats.PopulationStats PopulationStats { get; set; }
    }
}

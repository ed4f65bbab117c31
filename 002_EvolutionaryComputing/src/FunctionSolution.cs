/*
 * Holds the outcome of one solver run: the best vector found, minimum and maximum values, an
 * iteration number and population statistics.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Data.Results.Stats;

namespace EvolutionaryComputing
{
    public class FunctionSolution : IFunctionSolution
    {
        public VectorXD BestInstance { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public int Iteration { get; set; }
        public PopulationStats PopulationStats { get; set; }
    }
}

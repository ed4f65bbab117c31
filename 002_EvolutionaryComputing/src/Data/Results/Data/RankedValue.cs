/*
 * Pairs a value with its rank and the index of the solver it came from.
 */
namespace EvolutionaryComputing.Data.Results.Data
{
    public class RankedValue
    {
        public double Value { get; set; }
        public double Rank { get; set; }
        public int SolverIndex { get; set; }

        public RankedValue()
        { }
    }
}

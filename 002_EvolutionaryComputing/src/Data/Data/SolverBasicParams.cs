/*
 * Holds a solver's bounding range, dimension count and MaxFes limit as settable properties.
 */
namespace EvolutionaryComputing.Data.Data
{
    public class SolverBasicParams
    {
        public double BoundingMin { get; set; }
        public double BoundingMax { get; set; }
        public int Dimmensions { get; set; }
        public int MaxFes { get; set; }
    }
}

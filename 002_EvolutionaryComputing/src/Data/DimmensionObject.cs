/*
 * Carries a single settable dimension count.
 */
namespace EvolutionaryComputing.Data
{
    public class DimmensionObject
    {
        public int Dimmensions { get; set; }
    }
}

/*
 * Holds only a settable dimension count, with no other state or behaviour.
 */
namespace EvolutionaryComputing.Data
{
    public class DimmensionObject
    {
        public int Dimmensions { get; set; }
    }
}

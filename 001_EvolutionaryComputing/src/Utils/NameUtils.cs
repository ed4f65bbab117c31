/*
 * Holds the attribution text that the function classes assign to Source.
 */
namespace EvolutionaryComputing.Utils
{
    public static class NameUtils
    {
        public const string OwnWork = "Vlastní invence";
    }
}

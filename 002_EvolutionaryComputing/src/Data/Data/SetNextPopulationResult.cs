/*
 * Carries an integer Status and a LowCount back as one result object.
 */
namespace EvolutionaryComputing.Data.Data
{
    public class SetNextPopulationResult
    {
        public int Status { get; set; }
        public int LowCount { get; set; }
    }
}

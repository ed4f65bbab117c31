/*
 * Base contract: a name and a settable problem type.
 */
namespace EvolutionaryComputing.Data.Data
{
    public interface IFunction
    {
        string Name { get; }
        ProblemType ProblemType { get; set; }
    }
}

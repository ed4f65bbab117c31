/*
 * Joins IFunction and ICecFunction, adding bounds mapping, formula text, source, FuncMin/FuncMax
 * and a two-argument Evaluate overload.
 */
namespace EvolutionaryComputing.Data.Data
{
    public interface IEvoFunction : IFunction, ICecFunction
    {
        double MapToFunctionBounds(double value);

        string LatexFormula { get; }

        string Source { get; }

        double FuncMin { get; }

        double FuncMax { get; }

        double Evaluate(IVectorXD input,VectorXD tempVector);
    }
}

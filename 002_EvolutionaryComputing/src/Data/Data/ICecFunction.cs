/*
 * Extends IFunction with an index and an Evaluate taking work vectors, an OffsetsObject, and fit
 * and w arrays.
 */
namespace EvolutionaryComputing.Data.Data
{
    public interface ICecFunction : IFunction
    {
        int FunctionIndex { get; }

        double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp,
            VectorXD tmp2, int nx, OffsetsObject offsets,
            double[] fit, double[] w, int shift, int rotate);
    }
}

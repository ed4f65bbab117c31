/*
 * Contract for a basic benchmark function: name, index, problem type, and Evaluate over a point
 * with an offset vector, a rotation matrix and shift/rotate flags.
 */
namespace EvolutionaryComputing.Data.Data
{
    public interface ICecBasicFunction
    {
        string Name { get; }

        int FunctionIndex { get; }

        ProblemType ProblemType { get; set; }

        double Evaluate(
            IVectorXD input,
            VectorXD y,
            VectorXD tmp,
            int nx,
            VectorXD Os,
            Matrix Mr,
            int shift,
            int rotate);
    }
}

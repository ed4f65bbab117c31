/*
 * Computes the Zakharov value of a shifted, rotated vector. After SrFunc writes the transformed
 * point into y, one pass collects the sum of squares and a weighted sum, and that weighted sum's
 * square and fourth power are added.
 */
using EvolutionaryComputing.CECFunctions;
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.CECFunctions.Simple;

public class ZakharovFunc : IShiftableCecFunction
{
    public static int FunctionIndexStatic = 3;
    public VectorXD Os { get; set; }
    public Matrix Mr { get; set; }
    public PermutationVector Shuffle { get; set; }
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    public string Name { get; } = "Zakharov";
    public string NameShort { get; } = "Zakh";
    public int FunctionIndex { get; } = FunctionIndexStatic;
    public string LatexFormula { get; } = " \\sum_{i=1}^{n} x_i^2 + \\left ( \\frac{1}{2}\\sum_{i=1}^{n} i x_i \\right )^2+ \\left ( \\frac{1}{2} \\sum_{i=1}^{n} i x_i \\right )^4 ";
    public string Source { get; } = "https://benchmarks.example";

    public ZakharovFunc(VectorXD os, Matrix mr, PermutationVector shuffle)
    {
        Os = os;
        Mr = mr;
        Shuffle = shuffle;
    }

    //offsets can be used only from outside - not modified here
    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
    {
        // z, offsets, fit, w and tmp2 are ignored. HF01Func calls EvaluateStatic directly, passing
        // its y as input and its z as output.
        return EvaluateStatic(input, y, tmp, nx, Os, Mr, shift, rotate);
    }

    public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
    {
        Transformations.SrFunc(input, y, tmp, nx, Os, Mr, 1F, shift, rotate);

        // The output is read at the input's StartOffset, not its own, so both buffers must use the
        // same offset.
        var yval = y.Values;
        var inputOffset = input.StartOffset;
        var result = 0d;

        var buf = 0d;
        var buf2 = 0d;

        for (var i = 0; i < nx; i++)
        {
            buf = yval[i + inputOffset];
            result += buf * buf;
            // Weights are 1-based halves, (i + 1) / 2. For y = (1, 2), the squares give 5 and buf2
            // = 0.5 + 2 = 2.5, so the result is 5 + 6.25 + 39.0625 = 50.3125.
            buf2 += 0.5 * (i + 1) * buf;
        }
        return result + Math.Pow(buf2, 2) + Math.Pow(buf2, 4);
    }
}

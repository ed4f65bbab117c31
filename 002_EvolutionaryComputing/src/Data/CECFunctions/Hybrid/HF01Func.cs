/*
 * Scores a vector as a hybrid of three benchmarks. The whole vector is shifted and rotated once
 * into z, reordered into y by the permutation S, and cut into consecutive segments. Zakharov,
 * Rosenbrock and Rastrigin score those segments in that order, and their values are summed. The
 * shared offsets object is rebuilt from Gp on every call, and y's StartOffset is left at the third
 * segment's start.
 */
using EvolutionaryComputing.CECFunctions;
using EvolutionaryComputing.Data.CECFunctions.Simple;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Helpers;

namespace EvolutionaryComputing.Data.CECFunctions.Hybrid;

public class HF01Func : IShiftableCecFunction
{
    public static int FunctionIndexStatic = 11;
    public VectorXD Os { get; set; }
    public Matrix Mr { get; set; }
    public PermutationVector Shuffle { get; set; }
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    public string Name { get; } = "HF01";
    public string NameShort { get; } = "HF01";
    public int FunctionIndex { get; } = FunctionIndexStatic;
    public string LatexFormula { get; } = "-20 \\cdot e^{-0.2 \\sqrt{\\frac{1}{n} \\sum_{i=1}^n x_i^2}} - e^{\\frac{1}{n} \\sum_{i=1}^n \\cos(2 \\pi x_i)} + 20 + e";
    public string Source { get; } = "https://www.sfu.ca/~ssurjano/ackley.html";

    public HF01Func() { }

    public static HF01Func Create(VectorXD Os, Matrix Mr, PermutationVector Shuffle)
    {
        return new HF01Func { Shuffle = Shuffle, Os = Os, Mr = Mr };
    }


    /// <summary>
    /// Shares of the dimensions given to the three segments, in the order the sub-functions are
    /// called; they sum to 1.
    /// </summary>
    private static double[] Gp = { 0.2, 0.4, 0.4 };

    /// <summary>
    /// Uses this instance's Os, Mr and Shuffle; tmp2, fit and w are ignored.
    /// </summary>
    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
    {
        return EvaluateStatic(input, y, z, tmp, nx, Os, Mr, Shuffle, offsets, shift, rotate);
    }

    public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, PermutationVector S, OffsetsObject offsets, int shift, int rotate)
    {
        OffsetsCreator.Create(offsets, Gp, nx);

        Transformations.SrFunc(input, z, tmp, nx, Os, Mr, 1F, shift, rotate);

        var ioffset = input.StartOffset;
        var yval = y.Values;
        var zval = z.Values;
        var sval = S.Values;

        // Permutation entries are 1-based, hence the -1: y[i] takes the z element that S[i] names.
        for (var i = 0; i < nx; i++)
            yval[i + ioffset] = zval[sval[i + S.StartOffset] - 1];

        var offsetsIndex = 0;
        // Each sub-function indexes from its input's StartOffset, so moving y's StartOffset
        // selects the segment. Shift and rotate are 0 because the whole vector was already
        // transformed above.
        y.StartOffset = offsets.Offsets[offsetsIndex];

        var g1 = ZakharovFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[offsetsIndex], Os, Mr, 0, 0);
        offsetsIndex++;
        y.StartOffset = offsets.Offsets[offsetsIndex];

        var g2 = RosenbrockFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[offsetsIndex], Os, Mr, 0, 0);
        offsetsIndex++;
        y.StartOffset = offsets.Offsets[offsetsIndex];

        var g3 = RastriginFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[offsetsIndex], Os, Mr, 0, 0);

        return g1 + g2 + g3;
    }
}

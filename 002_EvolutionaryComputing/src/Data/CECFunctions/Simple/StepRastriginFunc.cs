/*
 * Computes a step Rastrigin value. Coordinates far from the shift vector are snapped to a
 * half-unit grid around it. The vector is then shifted, scaled by 0.0512 and rotated, and the
 * Rastrigin sum is taken over the result.
 */
using EvolutionaryComputing.CECFunctions;
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.CECFunctions.Simple;

/// <summary>
/// Step rastrigin function
/// </summary>
public class StepRastriginFunc : IShiftableCecFunction
{
    public static int FunctionIndexStatic = 8;
    public VectorXD Os { get; set; }
    public Matrix Mr { get; set; }
    public PermutationVector Shuffle { get; set; }
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    public string Name { get; } = "StepRastrigin";
    public string NameShort { get; } = "StRa";
    public int FunctionIndex { get; } = FunctionIndexStatic;
    public string LatexFormula { get; } = "10d +\\sum_{i=1}^n\\left( x_i^2 - 10 \\cos\\left(2\\pi x_i \\right) \\right)";
    public string Source { get; } = "https://www.sfu.ca/~ssurjano/rastr.html";

    public StepRastriginFunc(VectorXD os, Matrix mr, PermutationVector shuffle)
    {
        Os = os;
        Mr = mr;
        Shuffle = shuffle;
    }

    //offsets can be used only from outside - not modified here
    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
    {
        // Only the stored Os and Mr are used; offsets, fit, w and tmp2 are ignored.
        return EvaluateStatic(input, y, z, tmp, nx, Os, Mr, shift, rotate);
    }

    public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
    {
        input.WriteTo(y, nx);
        int ioffset = input.StartOffset;
        var yval = y.Values;
        for (int i = 0; i < nx; i++)
        {
            // Snapping works on y at input's offset after WriteTo, and only when a coordinate is
            // more than 0.5 from its shift value. It goes to the nearest multiple of 0.5 from that
            // value: a difference of 1.3 gives floor(2.6 + 0.5) / 2 = 1.5, while differences up to
            // 0.5 stay unchanged.
            if (Math.Abs(yval[i + ioffset] - Os.Values[i + Os.StartOffset]) > 0.5)
                yval[i + ioffset] = Os.Values[i + Os.StartOffset] + Math.Floor(2 * (yval[i + ioffset] - Os.Values[i + Os.StartOffset]) + 0.5) / 2;
        }

        Transformations.SrFunc(y, z, tmp, nx, Os, Mr, 0.0512, shift, rotate);

        var zval = z.Values;
        var result = 0d;
        var buf = 0d;
        // Each term z^2 - 10cos(2πz) + 10 is 0 at z = 0 and never negative, so the sum is at least
        // 0, and nx = 0 gives exactly 0.
        for (var i = 0; i < nx; i++)
        {
            buf = zval[i + ioffset];
            result += buf * buf - 10 * Math.Cos(2 * Math.PI * buf) + 10;
        }

        return result;
    }
}

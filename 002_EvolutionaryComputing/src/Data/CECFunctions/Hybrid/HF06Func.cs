/*
 * Computes a four-part hybrid function. It uses the same 0.2, 0.2, 0.3, 0.3 split as HF05Func but
 * with ExpandedSchafferF6Func, HGBatFunc, RosenbrockFunc and ModifiedSchwefelFunc as the
 * components, in that order. The input is shifted and rotated once into z and reordered into y by
 * the 1-based Shuffle permutation. Each slice of y described by offsets is then scored by its
 * component, and the results are summed. Evaluate only forwards the instance's Os, Mr and Shuffle
 * to the static method.
 */
using EvolutionaryComputing.CECFunctions;
using EvolutionaryComputing.Data.CECFunctions.Basic;
using EvolutionaryComputing.Data.CECFunctions.Simple;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Helpers;

namespace EvolutionaryComputing.Data.CECFunctions.Hybrid;

public class HF06Func : IShiftableCecFunction
{
    /// <summary>
    /// Copied into FunctionIndex when an instance is built.
    /// </summary>
    public static int FunctionIndexStatic = 16;
    /// <summary>
    /// Shares per component in call order, summing to 1; at nx = 20 they come to 4, 4, 6 and 6
    /// coordinates.
    /// </summary>
    public static double[] Gp = { 0.2, 0.2, 0.3, 0.3 };

    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    public string Name { get; } = "HF06";
    public string NameShort { get; } = "HF06";
    public int FunctionIndex { get; } = FunctionIndexStatic;
    public string LatexFormula { get; } = @"-20 \cdot e^{-0.2 \sqrt{\frac{1}{n} \sum_{i=1}^n x_i^2}} - e^{\frac{1}{n} \sum_{i=1}^n \cos(2 \pi x_i)} + 20 + e";
    public string Source { get; } = @"https://www.sfu.ca/~ssurjano/ackley.html";
    public VectorXD Os { get; set; }
    public Matrix Mr { get; set; }
    public PermutationVector Shuffle { get; set; }


    public static HF06Func Create(VectorXD Os, Matrix Mr, PermutationVector Shuffle)
    {
        // The stored objects are used as they are, with no copy or check here.
        return new HF06Func { Shuffle = Shuffle, Os = Os, Mr = Mr };
    }

    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
    {
        // This overload discards tmp2, fit and w.
        return EvaluateStatic(input, y, z, tmp, nx, Os, Mr, Shuffle, offsets, shift, rotate);
    }

    public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, PermutationVector S, OffsetsObject offsets, int shift, int rotate)
    {
        // Fills offsets from Gp and nx; the four reads of Offsets and SubDims below rely on this
        // having run first.
        OffsetsCreator.Create(offsets, Gp, nx);

        Transformations.SrFunc(input, z, tmp, nx, Os, Mr, 1, shift, rotate);

        var yStartOffset = input.StartOffset;
        var yv = y.Values;
        var zv = z.Values;
        var sv = S.Values;
        // Shuffle uses 1-based values: with a first entry of 5, y's first written slot receives
        // z's entry at index 4.
        for (var mix = 0; mix < nx; mix++) yv[mix + yStartOffset] = zv[sv[mix + S.StartOffset] - 1];

        var i = 0;

        // The first slice starts at offsets.Offsets[0], and each later slice moves y.StartOffset
        // forward before its component runs.
        y.StartOffset = offsets.Offsets[i];
        var f1 = ExpandedSchafferF6Func.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        var f2 = HGBatFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        var f3 = RosenbrockFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        // After this call, y.StartOffset is left at the fourth slice's start.
        var f4 = ModifiedSchwefelFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);

        // Unweighted total of the four component values.
        return f1 + f2 + f3 + f4;
    }
}

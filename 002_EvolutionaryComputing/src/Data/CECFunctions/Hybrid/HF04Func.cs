/*
 * Computes a four-part hybrid function. The input goes through one shift and rotation into z and
 * is then reordered into y by the 1-based Shuffle permutation. y is split by the Gp fractions
 * among EllipsisFunc, AckleyFunc, SchafferF7Func and RastriginFunc, in that order, and the four
 * results are added. The static EvaluateStatic carries all the logic, and instances only supply
 * Os, Mr and Shuffle. Each call rewrites offsets and leaves y.StartOffset at the last slice.
 */
using EvolutionaryComputing.CECFunctions;
using EvolutionaryComputing.Data.CECFunctions.Basic;
using EvolutionaryComputing.Data.CECFunctions.Simple;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Helpers;

namespace EvolutionaryComputing.Data.CECFunctions.Hybrid;

public class HF04Func : IShiftableCecFunction
{
    /// <summary>
    /// Used only as the initial value of the instance property FunctionIndex.
    /// </summary>
    public static int FunctionIndexStatic = 14;
    /// <summary>
    /// Four shares, in component order, summing to 1; at nx = 10 they are 0.2 × 10 = 2 for each of
    /// the first three and 0.4 × 10 = 4 for RastriginFunc.
    /// </summary>
    public static double[] Gp = { 0.2, 0.2, 0.2, 0.4 };

    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    public string Name { get; } = "HF04";
    public string NameShort { get; } = "HF04";
    public int FunctionIndex { get; } = FunctionIndexStatic;
    public string LatexFormula { get; } = @"-20 \cdot e^{-0.2 \sqrt{\frac{1}{n} \sum_{i=1}^n x_i^2}} - e^{\frac{1}{n} \sum_{i=1}^n \cos(2 \pi x_i)} + 20 + e";
    public string Source { get; } = @"https://www.sfu.ca/~ssurjano/ackley.html";
    public VectorXD Os { get; set; }
    public Matrix Mr { get; set; }
    public PermutationVector Shuffle { get; set; }


    public static HF04Func Create(VectorXD Os, Matrix Mr, PermutationVector Shuffle)
    {
        // Stores the arguments unchecked; a null here surfaces only when evaluation uses it.
        return new HF04Func { Shuffle = Shuffle, Os = Os, Mr = Mr };
    }

    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
    {
        // tmp2, fit and w are unused by this function.
        return EvaluateStatic(input, y, z, tmp, nx, Os, Mr, Shuffle, offsets, shift, rotate);
    }

    public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, PermutationVector S, OffsetsObject offsets, int shift, int rotate)
    {
        // Must run before the slice loop, since offsets.Offsets and offsets.SubDims are read from
        // it with i running from 0 to 3.
        OffsetsCreator.Create(offsets, Gp, nx);

        Transformations.SrFunc(input, z, tmp, nx, Os, Mr, 1, shift, rotate);

        var yStartOffset = input.StartOffset;
        var yv = y.Values;
        var zv = z.Values;
        var sv = S.Values;
        // Reindexes through the 1-based permutation; index mix in y takes the z value named by
        // Shuffle at the same position, minus one.
        for (var mix = 0; mix < nx; mix++) yv[mix + yStartOffset] = zv[sv[mix + S.StartOffset] - 1];

        var i = 0;

        // The components read y starting at this offset for SubDims[i] entries.
        y.StartOffset = offsets.Offsets[i];
        var f1 = EllipsisFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        var f2 = AckleyFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        var f3 = SchafferF7Func.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        // The fourth and last slice, so offsets must hold at least four entries for this line.
        var f4 = RastriginFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);

        return f1 + f2 + f3 + f4;
    }
}

/*
 * Evaluates the five-part hybrid function in this group. The input is shifted and rotated into z,
 * then reordered into y by Shuffle, whose entries count from 1. y is split by Gp among
 * KatsuraFunc, AckleyFunc, GriewankPlusRosenbrockFunc, ModifiedSchwefelFunc and RastriginFunc, in
 * that order. The five results are summed. Each call refills the shared offsets object and leaves
 * y.StartOffset at the fifth slice, so callers reusing y or offsets see those changes.
 */
using EvolutionaryComputing.CECFunctions;
using EvolutionaryComputing.Data.CECFunctions.Basic;
using EvolutionaryComputing.Data.CECFunctions.Simple;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Helpers;

namespace EvolutionaryComputing.Data.CECFunctions.Hybrid;

public class HF07Func : IShiftableCecFunction
{
    /// <summary>
    /// Sets each new instance's FunctionIndex; it is not read again after construction.
    /// </summary>
    public static int FunctionIndexStatic = 17;
    /// <summary>
    /// Five shares in call order, summing to 1; at nx = 10 they give 1, 2, 2, 2 and 3 coordinates,
    /// so the first component may get a single entry.
    /// </summary>
    public static double[] Gp = { 0.1, 0.2, 0.2, 0.2, 0.3 };

    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    public string Name { get; } = "HF07";
    public string NameShort { get; } = "HF07";
    public int FunctionIndex { get; } = FunctionIndexStatic;
    public string LatexFormula { get; } = @"-20 \cdot e^{-0.2 \sqrt{\frac{1}{n} \sum_{i=1}^n x_i^2}} - e^{\frac{1}{n} \sum_{i=1}^n \cos(2 \pi x_i)} + 20 + e";
    public string Source { get; } = @"https://www.sfu.ca/~ssurjano/ackley.html";
    public VectorXD Os { get; set; }
    public Matrix Mr { get; set; }
    public PermutationVector Shuffle { get; set; }


    public static HF07Func Create(VectorXD Os, Matrix Mr, PermutationVector Shuffle)
    {
        // Object initializer only; the arguments are not validated or copied here.
        return new HF07Func { Shuffle = Shuffle, Os = Os, Mr = Mr };
    }

    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
    {
        // tmp2, fit and w are not needed by any of the five components.
        return EvaluateStatic(input, y, z, tmp, nx, Os, Mr, Shuffle, offsets, shift, rotate);
    }

    public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, PermutationVector S, OffsetsObject offsets, int shift, int rotate)
    {
        // Needed before the loop so that Offsets and SubDims hold five entries for this nx.
        OffsetsCreator.Create(offsets, Gp, nx);

        Transformations.SrFunc(input, z, tmp, nx, Os, Mr, 1, shift, rotate);

        var yStartOffset = input.StartOffset;
        var yv = y.Values;
        var zv = z.Values;
        var sv = S.Values;
        // The minus one converts Shuffle's 1-based entries into z indices; an entry of 1 reads z's
        // first value.
        for (var mix = 0; mix < nx; mix++) yv[mix + yStartOffset] = zv[sv[mix + S.StartOffset] - 1];

        var i = 0;

        // Each component reads SubDims[i] values of y from the offset set just before its call.
        y.StartOffset = offsets.Offsets[i];
        var f1 = KatsuraFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        var f2 = AckleyFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        var f3 = GriewankPlusRosenbrockFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        var f4 = ModifiedSchwefelFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        // The last slice, read through index 4 of offsets.
        var f5 = RastriginFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);

        // Unweighted sum of all five component results.
        return f1 + f2 + f3 + f4 + f5;
    }
}

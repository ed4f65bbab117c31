/*
 * Evaluates a hybrid function built from four components. The input is shifted and rotated into z,
 * then copied into y according to the 1-based permutation in Shuffle. Slices of y, sized from the
 * fractions in Gp, go to BentCigarFunc, HGBatFunc, RastriginFunc and RosenbrockFunc, and the four
 * results are summed without weights. State shared with the caller is the offsets object, refilled
 * on every call, and y, whose StartOffset stays at the last slice afterwards.
 */
using EvolutionaryComputing.CECFunctions;
using EvolutionaryComputing.Data.CECFunctions.Basic;
using EvolutionaryComputing.Data.CECFunctions.Simple;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Helpers;

namespace EvolutionaryComputing.Data.CECFunctions.Hybrid;

public class HF05Func : IShiftableCecFunction
{
    /// <summary>
    /// Initial value of FunctionIndex for each new instance; later edits do not reach existing
    /// ones.
    /// </summary>
    public static int FunctionIndexStatic = 15;
    /// <summary>
    /// Component fractions in call order, summing to 1; at nx = 10 they are 2, 2, 3 and 3
    /// coordinates (0.2 × 10 and 0.3 × 10).
    /// </summary>
    public static double[] Gp = { 0.2, 0.2, 0.3, 0.3 };

    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    public string Name { get; } = "HF05";
    public string NameShort { get; } = "HF05";
    public int FunctionIndex { get; } = FunctionIndexStatic;
    public string LatexFormula { get; } = @"-20 \cdot e^{-0.2 \sqrt{\frac{1}{n} \sum_{i=1}^n x_i^2}} - e^{\frac{1}{n} \sum_{i=1}^n \cos(2 \pi x_i)} + 20 + e";
    public string Source { get; } = @"https://www.sfu.ca/~ssurjano/ackley.html";
    public VectorXD Os { get; set; }
    public Matrix Mr { get; set; }
    public PermutationVector Shuffle { get; set; }


    public static HF05Func Create(VectorXD Os, Matrix Mr, PermutationVector Shuffle)
    {
        // Plain initializer with no checks on the three arguments.
        return new HF05Func { Shuffle = Shuffle, Os = Os, Mr = Mr };
    }

    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
    {
        // The extra buffers tmp2, fit and w are dropped at this point.
        return EvaluateStatic(input, y, z, tmp, nx, Os, Mr, Shuffle, offsets, shift, rotate);
    }

    public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, PermutationVector S, OffsetsObject offsets, int shift, int rotate)
    {
        // Rewritten on each call, so the values read below always match Gp and the current nx.
        OffsetsCreator.Create(offsets, Gp, nx);

        Transformations.SrFunc(input, z, tmp, nx, Os, Mr, 1, shift, rotate);

        var yStartOffset = input.StartOffset;
        var yv = y.Values;
        var zv = z.Values;
        var sv = S.Values;
        // Index shift by one because Shuffle is 1-based: a Shuffle value of nx maps to z's last
        // entry.
        for (var mix = 0; mix < nx; mix++) yv[mix + yStartOffset] = zv[sv[mix + S.StartOffset] - 1];

        var i = 0;

        // Moving StartOffset lets every component read its own part of the same permuted y.
        y.StartOffset = offsets.Offsets[i];
        var f1 = BentCigarFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        var f2 = HGBatFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        var f3 = RastriginFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        var f4 = RosenbrockFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);

        // Result is the sum of the four components.
        return f1 + f2 + f3 + f4;
    }
}

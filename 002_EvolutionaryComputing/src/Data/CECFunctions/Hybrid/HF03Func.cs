/*
 * Evaluates a second three-part hybrid function. The input is shifted and rotated into z and
 * permuted into y through Shuffle. Slices of y, sized from Gp, then go to BentCigarFunc,
 * RosenbrockFunc and BiRastriginFunc, and the three results are summed. Unlike the other hybrids
 * shown, this one forwards the extra work vector tmp2, which only the BiRastriginFunc component
 * receives.
 */
using EvolutionaryComputing.CECFunctions;
using EvolutionaryComputing.Data.CECFunctions.Basic;
using EvolutionaryComputing.Data.CECFunctions.Simple;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Helpers;

namespace EvolutionaryComputing.Data.CECFunctions.Hybrid;

public class HF03Func : IShiftableCecFunction
{
    /// <summary>
    /// Read into the instance's FunctionIndex at construction time only.
    /// </summary>
    public static int FunctionIndexStatic = 13;
    /// <summary>
    /// Component shares in call order, summing to 1; at nx = 20 the fractions give 6, 6 and 8
    /// coordinates (0.3 × 20 and 0.4 × 20).
    /// </summary>
    public static double[] Gp = { 0.3, 0.3, 0.4 };

    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    public string Name { get; } = "HF03";
    public string NameShort { get; } = "HF03";
    public int FunctionIndex { get; } = FunctionIndexStatic;
    public string LatexFormula { get; } = @"-20 \cdot e^{-0.2 \sqrt{\frac{1}{n} \sum_{i=1}^n x_i^2}} - e^{\frac{1}{n} \sum_{i=1}^n \cos(2 \pi x_i)} + 20 + e";
    public string Source { get; } = @"https://www.sfu.ca/~ssurjano/ackley.html";
    public VectorXD Os { get; set; }
    public Matrix Mr { get; set; }
    public PermutationVector Shuffle { get; set; }


    public static HF03Func Create(VectorXD Os, Matrix Mr, PermutationVector Shuffle)
    {
        return new HF03Func { Shuffle = Shuffle, Os = Os, Mr = Mr };
    }

    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
    {
        // fit and w are ignored; tmp2 is passed through because the third component takes it.
        return EvaluateStatic(input, y, z, tmp, tmp2, nx, Os, Mr, Shuffle, offsets, shift, rotate);
    }

    public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, VectorXD Os, Matrix Mr, PermutationVector S, OffsetsObject offsets, int shift, int rotate)
    {
        // offsets is overwritten on each call, so its contents describe this function's split only
        // until another hybrid reuses it.
        OffsetsCreator.Create(offsets, Gp, nx);

        Transformations.SrFunc(input, z, tmp, nx, Os, Mr, 1, shift, rotate);

        var yStartOffset = input.StartOffset;
        var yv = y.Values;
        var zv = z.Values;
        var sv = S.Values;
        // Entries of Shuffle count from 1, hence the minus 1 when indexing z; an entry of 1
        // selects z's first value.
        for (var mix = 0; mix < nx; mix++) yv[mix + yStartOffset] = zv[sv[mix + S.StartOffset] - 1];

        var i = 0;

        // Every component gets the same y object, and only StartOffset and the sub-dimension tell
        // it which part to read.
        y.StartOffset = offsets.Offsets[i];
        var f1 = BentCigarFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        var f2 = RosenbrockFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        // The only call in this method that receives tmp2 as an extra scratch vector.
        var f3 = BiRastriginFunc.EvaluateStatic(y, z, tmp, tmp2, offsets.SubDims[i], Os, Mr, 0, 0);

        // Unweighted sum; each component's scale enters as is.
        return f1 + f2 + f3;
    }
}

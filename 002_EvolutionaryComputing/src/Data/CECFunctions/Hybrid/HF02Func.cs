/*
 * Builds a hybrid function from three existing components. EvaluateStatic shifts and rotates the
 * input into z and copies z into y in the order given by a 1-based permutation. It then hands
 * slices of y, sized from the fractions in Gp, to EllipsisFunc, ModifiedSchwefelFunc and
 * BentCigarFunc in that order, and adds up their results. Instances only hold Os, Mr and Shuffle
 * for Evaluate to forward. Each call rewrites the shared offsets object and moves y.StartOffset.
 */
using EvolutionaryComputing.CECFunctions;
using EvolutionaryComputing.Data.CECFunctions.Basic;
using EvolutionaryComputing.Data.CECFunctions.Simple;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Helpers;

namespace EvolutionaryComputing.Data.CECFunctions.Hybrid;

public class HF02Func : IShiftableCecFunction
{
    /// <summary>
    /// Copied into FunctionIndex when an instance is constructed, so changing this field later
    /// affects only instances created afterwards.
    /// </summary>
    public static int FunctionIndexStatic = 12;
    /// <summary>
    /// Share of nx for each component, in call order; the fractions sum to 1, e.g. 0.3 × 10 = 3 and
    /// 0.4 × 10 = 4 at nx = 10. The array is static and shared, so editing an entry changes every
    /// later evaluation.
    /// </summary>
    public static double[] Gp = { 0.3, 0.3, 0.4 };

    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    public string Name { get; } = "HF02";
    public string NameShort { get; } = "HF02";
    public int FunctionIndex { get; } = FunctionIndexStatic;
    public string LatexFormula { get; } = @"-20 \cdot e^{-0.2 \sqrt{\frac{1}{n} \sum_{i=1}^n x_i^2}} - e^{\frac{1}{n} \sum_{i=1}^n \cos(2 \pi x_i)} + 20 + e";
    public string Source { get; } = @"https://www.sfu.ca/~ssurjano/ackley.html";
    public VectorXD Os { get; set; }
    public Matrix Mr { get; set; }
    public PermutationVector Shuffle { get; set; }


    public static HF02Func Create(VectorXD Os, Matrix Mr, PermutationVector Shuffle)
    {
        // Nothing is validated here; the three objects are stored as given and are first used when
        // Evaluate runs.
        return new HF02Func { Shuffle = Shuffle, Os = Os, Mr = Mr };
    }

    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
    {
        // tmp2, fit and w are accepted for the interface but not passed on.
        return EvaluateStatic(input, y, z, tmp, nx, Os, Mr, Shuffle, offsets, shift, rotate);
    }

    public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, PermutationVector S, OffsetsObject offsets, int shift, int rotate)
    {
        // Rebuilds offsets.Offsets and offsets.SubDims from Gp for this nx before the slice loop
        // reads them.
        OffsetsCreator.Create(offsets, Gp, nx);

        Transformations.SrFunc(input, z, tmp, nx, Os, Mr, 1, shift, rotate);

        var yStartOffset = input.StartOffset;
        var yv = y.Values;
        var zv = z.Values;
        var sv = S.Values;
        // Shuffle entries are 1-based: if the first one is 3, the first slot written in y receives
        // z's entry at index 2. Writes start at input.StartOffset.
        for (var mix = 0; mix < nx; mix++) yv[mix + yStartOffset] = zv[sv[mix + S.StartOffset] - 1];

        var i = 0;

        // y.StartOffset is moved to each slice start and is left at the last slice's offset when
        // the method returns.
        y.StartOffset = offsets.Offsets[i];
        var f1 = EllipsisFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        var f2 = ModifiedSchwefelFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);
        i++;
        y.StartOffset = offsets.Offsets[i];
        var f3 = BentCigarFunc.EvaluateStatic(y, z, tmp, offsets.SubDims[i], Os, Mr, 0, 0);


        return f1 + f2 + f3;
    }
}

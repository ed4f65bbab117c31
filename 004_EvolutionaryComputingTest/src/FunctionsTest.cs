/*
 * Holds scratch vectors and arrays sized by one dimension. It evaluates a CEC function at a point
 * whose coordinates all equal one given value. Each Eval overwrites Input first, so a single
 * instance can be reused for several points.
 */
namespace EvolutionaryComputing.Test;

using EvolutionaryComputing.Data;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Helpers;
using EvolutionaryComputing.Data.Utils;

public class FunctionsTest
{
    public VectorXD Input;
    public VectorXD y;
    public VectorXD z;
    public VectorXD tmp;
    public VectorXD tmp2;
    public int Dimmensions;
    public OffsetsObject Offsets;
    public double[] fit;
    public double[] w;

    public FunctionsTest(int dimmensions)
    {
        this.Input = new VectorXD(dimmensions);
        this.y = new VectorXD(dimmensions);
        this.z = new VectorXD(dimmensions);
        this.tmp = new VectorXD(dimmensions);
        this.tmp2 = new VectorXD(dimmensions);
        // Offsets, fit and w are sized by the dimension here. FunctionOptimumTest uses a fixed
        // count of 10 instead.
        this.Offsets = new OffsetsObject(dimmensions);
        Dimmensions = dimmensions;
        fit = new double[dimmensions];
        w = new double[dimmensions];
    }

    public double Eval(ICecFunction function, double val, int shift, int rotate)
    {
        InitVector(Input, val);

        return function.Evaluate(Input, y, z, tmp, tmp2, Dimmensions, Offsets, fit, w, shift, rotate);
    }

    public double Eval(ICecBasicFunction function, double val)
    {
        InitVector(Input, val);

        // The basic overload uses only Input, y, tmp and the dimension. z, tmp2, Offsets, fit and
        // w stay untouched.
        return function.Evaluate(Input, y, tmp, Dimmensions);
    }

    public void InitVector(VectorXD vector, double val)
    {
        // Writes val into every element, so nothing from the previous point remains.
        for (int i = 0, count = vector.Values.Length; i < count; i++)
        {
            vector.Values[i] = val;
        }
    }
}

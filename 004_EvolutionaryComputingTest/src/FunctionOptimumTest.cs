/*
 * Evaluates every shiftable CEC function at its own shift vector Os and prints the result. The
 * scratch vectors and arrays are allocated once in the constructor and shared by every function in
 * RunTest.
 */
namespace EvolutionaryComputing.Test;

using EvolutionaryComputing.Data;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Helpers;
using EvolutionaryComputing.Data.Utils;

public class FunctionOptimumTest
{
    private VectorXD y;
    private VectorXD z;
    private VectorXD tmp;
    private VectorXD tmp2;
    private OffsetsObject Offsets;
    private double[] w;
    private double[] fit;
    private VectorXD Input;
    private IEnumerable<IShiftableCecFunction> AllFunctions;

    private int Dimmensions { get; set; }
    private DataLoader DataLoader { get; set; }
    private int MaxSubFuncCount = 10;

    public FunctionOptimumTest(DataLoader dataLoader, int dimmensions)
    {
        this.Dimmensions = dimmensions;
        this.DataLoader = dataLoader;
        this.y = new VectorXD(dimmensions);
        this.z = new VectorXD(dimmensions);
        this.tmp = new VectorXD(dimmensions);
        this.tmp2 = new VectorXD(dimmensions);
        // Offsets, w and fit are sized by MaxSubFuncCount (10), not by the dimension.
        this.Offsets = new OffsetsObject(MaxSubFuncCount);
        w = new double[MaxSubFuncCount];
        fit = new double[MaxSubFuncCount];
        AllFunctions = FunctionCreatorCec.GetAllFunctions(dataLoader, dimmensions);
        Input = new VectorXD(dimmensions);
    }
    public void RunTest()
    {
        int shift = 1;
        int rotate = 1;
        foreach (var func in AllFunctions)
        {
            // Input is reused for every function, so it is overwritten with the current function's
            // Os. Its StartOffset is then set back to 0 before each evaluation.
            func.Os.WriteTo(Input);
            Input.StartOffset = 0;
            // Shift and rotate are both 1, so each function is evaluated with both transforms
            // switched on.
            var result = func.Evaluate(Input, y, z, tmp, tmp2, Dimmensions, Offsets, fit, w, shift, rotate);
            ProcessResult(func, result);
        }

    }
    private void ProcessResult(ICecFunction function, double val)
    {
        Console.WriteLine($"{function.Name}: {val}");
    }
}

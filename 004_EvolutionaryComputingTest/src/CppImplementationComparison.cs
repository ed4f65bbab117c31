/*
 * Checks this C# implementation of the CEC functions against values from a C++ implementation.
 * RunTest first loads shift, rotation and shuffle data for functions 11 to 30 in several
 * dimensions. It then evaluates every basic function and every full function in dimension 10 at
 * the points from GetValues. Finally it reads the reference results from a JSON file and compares
 * them with the computed ones, position by position. Any exception is printed together with the
 * last function index and dimension reached.
 */
namespace EvolutionaryComputing.Test;

using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Helpers;
using EvolutionaryComputing.Data.Utils;
using Newtonsoft.Json;

public class CppImplementationComparison
{
    public void RunTest()
    {
        var functionIndex = 0;
        var dim = 0;
        try
        {
            var dataLoader = new DataLoader();           

            var dimmensions = new int[] { 10, 30, 50, 100 };


            // This loop only loads the data and keeps nothing. A missing or malformed file throws
            // here, and the catch block reports which functionIndex and dim failed.
            for (functionIndex = 11; functionIndex <= 30; functionIndex++)
            {
                foreach (var currentDimensions in dimmensions)
                {
                    dim = currentDimensions;
                    var shiftVector = dataLoader.LoadShiftVector(functionIndex, dim);
                    var rotMatrix = dataLoader.LoadMatrix(functionIndex, dim);
                    var permVector = dataLoader.LoadShuffleVector(functionIndex, dim);
                }
            }

            var dimmensions10 = 10;

            var testValues = GetValues();
            var shift = 1; //1...on 0...off
            var rotate = 1;

            // Basic function results are added first and full function results after them. The
            // comparison below pairs entries by position, so this order must match the order in
            // the JSON file.
            var calculatedVals = new List<FuncTestResult>();
            var basicFunctions = FunctionCreatorCec.GetBasicFunctions();

            foreach (var basicFunction in basicFunctions)
            {
                calculatedVals.Add(TestFunction(basicFunction, dimmensions10, testValues));
            }

            var allFunctions = FunctionCreatorCec.GetAllFunctions(dataLoader, dimmensions10);
            foreach (var func in allFunctions)
            {
                calculatedVals.Add(TestFunction(func, dimmensions10, testValues, shift, rotate));
            }

            // The reference file name ends in the dimension, so output_10.json holds the values
            // for dimension 10.
            var loadFile = @$"C:\Users\norvoro\Desktop\Ntb\Plocha\skola\Diplomka\EvmeriaCpp\Cec2017\output_{dimmensions10}.json";
            var jsonFile = File.ReadAllText(loadFile);

            var comparableValues = JsonConvert.DeserializeObject<List<FuncTestResult>>(jsonFile);

            // The loop runs over the reference count, so calculatedVals must have at least as many
            // entries as the file.
            for (int i = 0; i < comparableValues.Count; i++)
            {
                CompareAsDifference(calculatedVals[i], comparableValues[i]);
            }
        }
        catch (Exception e)
        {
            // functionIndex and dim are declared outside the try block, so their last values are
            // still readable here.
            Console.WriteLine("functionIndex: " + functionIndex + ", dim: " + dim);
            Console.WriteLine(e.ToString());
        }


    }

    /// <summary>
    /// For each point, this divides the larger value by the smaller one and prints the worst ratio
    /// as a percentage. When the smaller value is zero, both values are raised by 1 first, so v1=0,
    /// v2=3 becomes 4/1, which prints 300%. A perfect match gives ratio 1 and prints 0%.
    /// </summary>
    public static void CompareAsRatio(FuncTestResult val1, FuncTestResult val2)
    {
        var maxVal = 0.0;
        var v1 = 0.0;
        var v2 = 0.0;
        var result = 0.0;

        for (int i = 0; i < val1.Values.Length; i++)
        {
            v1 = val1.Values[i];
            v2 = val2.Values[i];
            if (v1 < v2)
            {
                if (v1 == 0)
                {
                    v1++;
                    v2++;
                }
                result = (v2 / v1);
            }
            else
            {
                if (v2 == 0)
                {
                    v1++;
                    v2++;
                }
                result = (v1 / v2);
            }
            if (result > maxVal)
            {
                maxVal = result;
            }
        }
        Console.WriteLine($"Maximální rozdíl hodnot pro funkci {val1.FuncName}, {val2.FuncName} je {((maxVal-1) * 100).ToString("0.##")}%");
    }

    /// <summary>
    /// Tracks the largest absolute difference and the sum of all differences across the points. For
    /// example, differences of 0.5 and 0.25 give max 0.5 and sum 0.75. Nothing is printed when
    /// every value matches exactly.
    /// </summary>
    public static void CompareAsDifference(FuncTestResult val1, FuncTestResult val2)
    {
        var maxVal = 0.0;
        var v1 = 0.0;
        var v2 = 0.0;
        var result = 0.0;
        var sum = 0.0;

        for (int i = 0; i < val1.Values.Length; i++)
        {
            v1 = val1.Values[i];
            v2 = val2.Values[i];
            result = Math.Abs(v1 - v2);

            if (result > maxVal)
            {
                maxVal = result;
            }
            sum += result;
        }
        if (sum != 0 || maxVal != 0)
        {
            Console.WriteLine($"Maximální rozdíl hodnot pro funkci {val1.FuncName}, {val2.FuncName} je {maxVal.ToString("0.########")}, suma rozdílů hodnot je {sum.ToString("0.########")}.");
        }
    }

    /// <summary>
    /// Each point is a single number. The evaluator copies it into every coordinate of the input
    /// vector.
    /// </summary>
    public static double[] GetValues()
    {
        return new[] { -100.0, -10, -5, -1, 0, 1, 1.5, 5, 10, 100 };
    }

    /// <summary>
    /// Each output gets FunctionIndex * 100 added, so function 3 returning 0 is stored as 300. A
    /// new FunctionsTest is built for each point, so no scratch buffer carries over from one
    /// evaluation to the next.
    /// </summary>
    public static FuncTestResult TestFunction(ICecFunction function, int dimmensions, double[] values, int shift, int rotate)
    {
        var result = new FuncTestResult()
        {
            FuncName = function.Name,
            FuncIndex = function.FunctionIndex,
            Values = new double[values.Length]
        };

        for (int j = 0; j < values.Length; j++)
        {

            FunctionsTest evaluator = new FunctionsTest(dimmensions);
            var val = evaluator.Eval(function, values[j], shift, rotate) + function.FunctionIndex * 100;

            result.Values[j] = val;

            Console.WriteLine($"{function.Name}: val:{values[j]}, {val}");
        }
        Console.WriteLine("----------------------------");
        return result;
    }

    /// <summary>
    /// Basic functions have no shift or rotate switches, and no index offset is added to their
    /// outputs.
    /// </summary>
    public static FuncTestResult TestFunction(ICecBasicFunction function, int dimmensions, double[] values)
    {
        FuncTestResult result = new FuncTestResult()
        {
            FuncName = function.Name,
            FuncIndex = function.FunctionIndex,
            Values = new double[values.Length]
        };

        for (int j = 0; j < values.Length; j++)
        {

            FunctionsTest evaluator = new FunctionsTest(dimmensions);
            var val = evaluator.Eval(function, values[j]);

            result.Values[j] = val;

            Console.WriteLine($"{function.Name}: val:{values[j]}, {val}");
        }
        Console.WriteLine("----------------------------");
        return result;
    }
}

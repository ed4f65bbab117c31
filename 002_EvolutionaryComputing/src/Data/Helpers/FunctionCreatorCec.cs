using EvolutionaryComputing.Data.CECFunctions.Hybrid;
using EvolutionaryComputing.Data.CECFunctions.Simple;
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Helpers;

/// <summary>
/// Creates the CEC 2017 functions the project holds, each with its data from a DataLoader.
/// </summary>
public static class FunctionCreatorCec
{
    /// <summary>
    /// Zakharov (F3), Step Rastrigin (F8) and the hybrids HF01 to HF07 (F11 to F17), in that order;
    /// all data files are read here.
    /// </summary>
    public static IEnumerable<IShiftableCecFunction> GetAllFunctions(DataLoader dataLoader, int dimmensions)
    {
        return new List<IShiftableCecFunction>
        {
            Create(dataLoader, dimmensions, ZakharovFunc.FunctionIndexStatic, (os, mr, shuffle) => new ZakharovFunc(os, mr, shuffle)),
            Create(dataLoader, dimmensions, StepRastriginFunc.FunctionIndexStatic, (os, mr, shuffle) => new StepRastriginFunc(os, mr, shuffle)),
            Create(dataLoader, dimmensions, HF01Func.FunctionIndexStatic, HF01Func.Create),
            Create(dataLoader, dimmensions, HF02Func.FunctionIndexStatic, HF02Func.Create),
            Create(dataLoader, dimmensions, HF03Func.FunctionIndexStatic, HF03Func.Create),
            Create(dataLoader, dimmensions, HF04Func.FunctionIndexStatic, HF04Func.Create),
            Create(dataLoader, dimmensions, HF05Func.FunctionIndexStatic, HF05Func.Create),
            Create(dataLoader, dimmensions, HF06Func.FunctionIndexStatic, HF06Func.Create),
            Create(dataLoader, dimmensions, HF07Func.FunctionIndexStatic, HF07Func.Create),
        };
    }

    /// <summary>
    /// Throws ArgumentException, listing the names there are, when no function has the given Name.
    /// </summary>
    public static IShiftableCecFunction GetFunctionByName(DataLoader dataLoader, int dimmensions, string functionName)
    {
        var functions = GetAllFunctions(dataLoader, dimmensions);
        var function = functions.FirstOrDefault(f => f.Name == functionName);

        if (function == null)
        {
            throw new ArgumentException($"There is no CEC function named '{functionName}'; the names are {string.Join(", ", functions.Select(f => f.Name))}.", nameof(functionName));
        }

        return function;
    }

    public static IEnumerable<IShiftableCecFunction> GetFunctionByNameAsCollection(DataLoader dataLoader, int dimmensions, string functionName)
    {
        return new List<IShiftableCecFunction> { GetFunctionByName(dataLoader, dimmensions, functionName) };
    }

    private static IShiftableCecFunction Create(DataLoader dataLoader, int dimmensions, int functionIndex, Func<VectorXD, Matrix, PermutationVector, IShiftableCecFunction> create)
    {
        var data = dataLoader.Load(functionIndex, dimmensions);
        return create(data.Shift, data.Rotation, data.Shuffle);
    }
}

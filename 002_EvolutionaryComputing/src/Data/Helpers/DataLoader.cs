using System.Globalization;
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Helpers;

/// <summary>
/// Reads the CEC 2017 input data of a function from Settings.InputDataPath: shift_data_N.txt,
/// M_N_DD.txt and shuffle_data_N_DD.txt, whitespace-separated numbers.
/// </summary>
public class DataLoader
{
    private static readonly char[] Separators = { ' ', '\t', '\r', '\n' };

    /// <summary>
    /// The shift vector is the first dimmensions numbers of the shift file, the rotation matrix the
    /// first dimmensions^2 numbers of the matrix file in row-major order, and the shuffle the first
    /// dimmensions one-based indices of the shuffle file. The path is read on each call.
    /// </summary>
    public ShiftRotationPermutation Load(int functionIndex, int dimmensions)
    {
        var shift = new VectorXD(dimmensions);
        Array.Copy(ReadNumbers($"shift_data_{functionIndex}.txt", dimmensions), shift.Values, dimmensions);

        var rotation = new Matrix(ReadNumbers($"M_{functionIndex}_D{dimmensions}.txt", dimmensions * dimmensions));

        var shuffle = new PermutationVector(dimmensions);
        var shuffleFile = $"shuffle_data_{functionIndex}_D{dimmensions}.txt";
        var indices = ReadNumbers(shuffleFile, dimmensions);
        for (var i = 0; i < dimmensions; i++)
        {
            var index = (int)indices[i];
            if (index != indices[i] || index < 1 || index > dimmensions)
            {
                throw new InvalidDataException($"{shuffleFile}: '{indices[i]}' is not an index from 1 to {dimmensions}.");
            }
            shuffle.Values[i] = index;
        }

        return new ShiftRotationPermutation { Shift = shift, Rotation = rotation, Shuffle = shuffle };
    }

    /// <summary>
    /// Returns exactly count numbers from the start of the file; further numbers are ignored.
    /// </summary>
    private static double[] ReadNumbers(string fileName, int count)
    {
        if (string.IsNullOrEmpty(Settings.InputDataPath))
        {
            throw new InvalidOperationException("Settings.InputDataPath is not set, so the CEC input data cannot be read.");
        }

        var path = Path.Combine(Settings.InputDataPath, fileName);
        var items = File.ReadAllText(path).Split(Separators, StringSplitOptions.RemoveEmptyEntries);
        if (items.Length < count)
        {
            throw new InvalidDataException($"{path} holds {items.Length} numbers, {count} are needed.");
        }

        var numbers = new double[count];
        for (var i = 0; i < count; i++)
        {
            numbers[i] = double.Parse(items[i], NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        return numbers;
    }
}

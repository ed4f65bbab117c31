/*
 * Builds the same 100-element input vector and 100×100 matrix in both methods, then rotates the
 * vector 10000 times. TestSafe passes VectorXD and Matrix objects, while TestUnSafe passes their
 * raw arrays with start offsets of 0. The rotated results are discarded, so only the running time
 * matters.
 */
namespace EvolutionaryComputing.Test;

using EvolutionaryComputing.CECFunctions;
using EvolutionaryComputing.Data;
public class RotationTest
{
    public void TestSafe(int addition)
    {
        int size = 100;
        VectorXD inputV = new VectorXD(size);
        Matrix matrix = new Matrix(size * size);

        for (int i = 0; i < size; i++)
        {
            // With addition -50000, input[i] equals i - 50000.
            inputV.Values[i] = (i + addition);
        }

        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                // Every entry in row x equals x + addition, so row 0 is all -50000 when addition
                // is -50000.
                matrix.Values[x * size + y] = (x + addition);
            }
        }

        VectorXD rotated = new VectorXD(size);

        for (int i = 0; i < 10000; i++)
        {
            Transformations.RotateSafeFunc(inputV, rotated, size, matrix);
        }
    }

    public void TestUnSafe(int addition)
    {
        int size = 100;
        VectorXD inputV = new VectorXD(size);
        Matrix matrix = new Matrix(size * size);

        for (int i = 0; i < size; i++)
        {
            inputV.Values[i] = (i + addition);


        }

        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                matrix.Values[x * size + y] = (x + addition);


            }
        }

        VectorXD rotated = new VectorXD(size);

        for (int i = 0; i < 10000; i++)
        {
            Transformations.RotateUnsafeFunc(inputV.Values, 0, rotated.Values, size, matrix.Values, 0);


        }
    }
}

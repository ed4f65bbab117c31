namespace EvolutionaryComputing.Test;

using EvolutionaryComputing.CECFunctions;
using EvolutionaryComputing.Data;
/// <summary>
/// Runs the same 100 by 100 rotation 10000 times through the safe and the unsafe routine so that
/// their times can be compared.
/// </summary>
public class RotationTest
{
    public void TestSafe(int addition)
    {
        int input = 100;
        VectorXD inputV = new VectorXD(input);
        Matrix matrix = new Matrix(input * input);

        for (int i = 0; i < input; i++)
        {
            inputV.Values[i] = (i + addition);
        }

        for (int x = 0; x < input; x++)
        {
            for (int y = 0; y < input; y++)
            {
                // Every entry of row x equals x + addition, so both routines get the same input.
                matrix.Values[x * input + y] = (x + addition);
            }
        }

        VectorXD tmp = new VectorXD(input);

        for (int i = 0; i < 10000; i++)
        {
            Transformations.RotateSafeFunc(inputV, tmp, input, matrix);
        }
    }

    public void TestUnSafe(int addition)
    {
        int input = 100;
        VectorXD inputV = new VectorXD(input);
        Matrix matrix = new Matrix(input * input);

        for (int i = 0; i < input; i++)
        {
            inputV.Values[i] = (i + addition);


        }

        for (int x = 0; x < input; x++)
        {
            for (int y = 0; y < input; y++)
            {
                matrix.Values[x * input + y] = (x + addition);


            }
        }

        VectorXD tmp = new VectorXD(input);

        for (int i = 0; i < 10000; i++)
        {
            // Passes the raw arrays with start offset 0, whereas the safe routine takes the vector
            // and matrix objects.
            Transformations.RotateUnsafeFunc(inputV.Values, 0, tmp.Values, input, matrix.Values, 0);


        }
    }
}

/*
 * Implements a minimization objective summed over each adjacent pair of coordinates, on the range
 * -100 to 100. Evaluate maps the input through the program-wide scaling when it is on and then
 * calls EvaluateStatic. The pair term is written out twice: once for a single coordinate and once
 * inside the pair loop.
 */
using System;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class BohachevskyFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Bohachevsky";
        public double FuncMin { get; } = -100;
        public double FuncMax { get; } = 100;
        public string LatexFormula { get; } = @"\sum_{i=1}^{n-1}\left[x_i^2 + 2 x_{i+1}^2 - 0.3 \cos(3 \pi x_i) - 0.4 \cos(4 \pi x_{i + 1}) + 0.7 \right]";
        public string Source { get; } = "https://testlibrary.example/boha.html";

        private double _scalingKoef;

        public BohachevskyFunc()
        {
            // Gives 1 when scaling is off, and is fixed for the life of the instance.
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            if (ProgramConfiguration.DoScaling)
                return EvaluateStatic(ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            else return EvaluateStatic(input);
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public static double EvaluateStatic(VectorXD input)
        {
            double x1, x2;
            // A single coordinate has no neighbour, so it is paired with x2=0. For x1=0 that gives
            // 0 + 0 - 0.3 - 0.4 + 0.7 = 0.
            if (input.Values.Length == 1)
            {
                x1 = input.Values[0];
                x2 = 0;
                return x1 * x1 + 2 * x2 * x2 -
                        0.3 * Math.Cos(3 * Math.PI * x1) -
                        0.4 * Math.Cos(4 * Math.PI * x2) + 0.7;
            }
            x1 = 0; x2 = 0;

            double sum = 0;
            var inputArr = input.Values;
            // The loop visits n-1 pairs. An empty vector makes the bound -1, so the loop never
            // runs and the result is 0.
            for (int i = 0; i < inputArr.Length - 1; i++)
            {
                x1 = inputArr[i];
                x2 = inputArr[i+1];

                // For the pair (1,0) the term is 1 + 0 + 0.3 - 0.4 + 0.7 = 1.6, because cos(3π) =
                // -1 and cos(0) = 1.
                sum += x1 * x1 + 2 * x2 * x2 -
                        0.3 * Math.Cos(3 * Math.PI * x1) -
                        0.4 * Math.Cos(4 * Math.PI * x2) + 0.7;
            }

            return sum;
        }
    }
}

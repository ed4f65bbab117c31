/*
 * Scores a vector for minimization over -35..35 as a shifted Schaffer-style sum over neighbouring
 * pairs plus the Ackley01Func value of the same vector. Evaluate can map the input into the bounds
 * first, in which case both parts work on the mapped coordinates.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;
using System;

namespace EvolutionaryComputing.Functions
{
    public class SchafferAckley2Func : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "SchafferAckley2";
        public double FuncMin { get; } = -35;
        public double FuncMax { get; } = 35;
        public string LatexFormula { get; } = "Schaffer(y) + Ackley01(x); y_{i} = x_i - 30, y_{i+1} = x_i + 15";
        public string Source => "Vlastní invence";

        private double _scalingKoef;
        public SchafferAckley2Func()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1.0;
        }

        public double MapToFunctionBounds(double value) => ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            if (ProgramConfiguration.DoScaling)
            {
                return EvaluateStatic(ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            }
            else
                return EvaluateStatic(input);
        }

        public static double EvaluateStatic(VectorXD input)
        {
            double sum = 0.0;
            var vec = input.Values;
            int n = vec.Length;

            for (int i = 0; i < n - 1; i++)
            {
                // These shifts move each pair's zero to vec[i] = 30 and vec[i+1] = -15. There s =
                // y1² + y2² is 0, so the term is 0^0.25 times a bounded factor, which is 0.
                double y1 = vec[i] - 30;
                double y2 = vec[i + 1] + 15;

                double val1 = y1 * y1;
                double val2 = y2 * y2;
                // g² lies in 0..1, so each pair term is at most s^0.25. Example: s = 16 caps the
                // term at 2.
                double g = System.Math.Sin(50 * System.Math.Pow(val1 + val2, 0.1) + 1);
                sum += System.Math.Pow(val1 + val2, 0.25) * (g * g);

            }
            // Ackley01Func.EvaluateStatic receives the same vector, not the shifted pairs. With
            // fewer than two coordinates the pair loop is skipped and only this value is returned.
            double valOfAck = Ackley01Func.EvaluateStatic(input);

            return valOfAck + sum;
        }
    }
}

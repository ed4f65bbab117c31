/*
 * Adds, for each coordinate, its squared distance from 0.5 minus a cosine of the whole vector's
 * distance from 0.5, then scales the sum by 0.1. It is a minimization objective on 0 to 4.
 * Evaluate maps the input through the program-wide scaling when it is on, and otherwise evaluates
 * it directly.
 */
using System;
using System.Linq;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class DeflectedCorrugatedSpringFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "D. C. Spring";
        public double FuncMin { get; } = 0;
        public double FuncMax { get; } = 4;
        public string LatexFormula { get; } = @"0.1\sum_{i=1}^n \left[ (x_i - \alpha)^2 - \cos \left( K \sqrt {\sum_{i=1}^n (x_i - \alpha)^2}\right ) \right ] ";
        public string Source { get; } = "https://benchmarks.example/collection";
        private double _scalingKoef;

        /// <summary>
        /// This value only sets FuncMax. EvaluateStatic uses its own local ALPHA, so changing this
        /// field moves the bounds but not the formula.
        /// </summary>
        private double _alpha = 0.5;
        public DeflectedCorrugatedSpringFunc()
        {
            // 2/0.5 gives 4, the same as the initializer, and the getter-only property can still
            // be assigned here.
            FuncMax = 2 / _alpha;
            // The coefficient is computed after FuncMax is final, so it reflects the derived upper
            // bound. It is 1 when scaling is off.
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
            double ALPHA = 0.5;
            double K     = 0.3;
            var numbers = input.Values;
            int length = numbers.Length;

            double result = 0;

            foreach (var number in numbers)
            {
                // The inner sum is recomputed for every outer element, so the cost is O(n²). For
                // x=(0.5,0.5) every term is 0 - cos(0) = -1 and the result is -0.2.
                result += Math.Pow((number - ALPHA), 2) -
                          Math.Cos(K * Math.Sqrt(numbers.Sum(y => Math.Pow((y - ALPHA), 2))));
            }

            // Each term is at least -1, so the result is at least -0.1·n, reached when every
            // coordinate equals 0.5.
            return 0.1 * result;
        }
    }
}

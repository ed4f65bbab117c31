/*
 * Scores a candidate vector for minimization as a shifted Schaffer-style pair chain, plus an
 * Ackley term, plus a Zakharov term divided by 30000. Evaluate builds the shifted chain inline,
 * then calls EvaluateAckley and EvaluateZakh on the unshifted input. EvaluateSchaffer gives the
 * unshifted formula for one pair. The bounds come from ProgramConfiguration, and Evaluate scores
 * the input as given, without consulting DoScaling or tempVectorForScaling.
 */
using EvolutionaryComputing.Utils;
using System;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class SchafferAckleyZakhFunc : IFunction
    {
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "SchafferAckleyZakh";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = ""; 
        public string Source { get; } = "Vlastní invence";

        public SchafferAckleyZakhFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(Data.VectorXD input, Data.VectorXD tempVectorForScaling)
        {
            double schaffer = 0;

            // Compute term1 sum
            for (int i = 0; i < input.Values.Length - 1; i++)
            {
                // The first member of each pair is shifted by +50 and the second by +30, so an
                // inner component gets a different shift in each of its two pairs. A pair term is
                // 0 when the pair is (-50, -30), because sqSum is then 0.
                double xi = input.Values[i] + 50;
                double xi1 = input.Values[i + 1] + 30;
                double sqSum = xi * xi + xi1 * xi1;
                double sinValue = Math.Sin(50 * Math.Pow(sqSum, 0.1) + 1);
                schaffer += Math.Pow(sqSum, 0.25) * (sinValue * sinValue);
            };

            double ackley = EvaluateAckley(input);
            // The division scales the Zakharov part down. For example, Zakharov of (1, 1) is
            // 9.3125, which contributes about 0.00031 here.
            double zakh = EvaluateZakh(input) / 30000;
            return ackley + schaffer + zakh;
        }


        public double EvaluateSchaffer(double a, double b)
        {
            double schaffer = 0;

            // Compute term1 sum
            double xi = a ;
            double xi1 = b ;
            double sqSum = xi * xi + xi1 * xi1;
            double sinValue = Math.Sin(50 * Math.Pow(sqSum, 0.1) + 1);
            schaffer += Math.Pow(sqSum, 0.25) * (sinValue * sinValue);

            return schaffer;

        }

        public double EvaluateAckley(Data.VectorXD input)
        {
            var length = input.Values.Length;
            var sumCos = input.Values.Sum((x) => Math.Cos(2 * Math.PI * x));
            var sumProduct = input.Values.Sum((x) => x * x);
            // Dividing by length averages both sums. For an empty vector both quotients are 0 / 0,
            // which is NaN.
            return -20 * Math.Exp(-0.2 * Math.Sqrt(sumProduct/(length))) - Math.Exp(sumCos/(length)) + 20 + Math.Exp(1);
        }

        public double EvaluateZakh(Data.VectorXD input)
        {
            var firstTerm = input.Values.Sum((x) => x * x);
            var valuesArray = input.Values;
            var length = valuesArray.Length;
            double secondTerm = 0;
            for (int i = 0; i < length; i++)
            {
                secondTerm += 0.5 * (i + 1) * valuesArray[i];
            }
            // secondTerm is half of the index-weighted sum, with weights 1..n. For (1, 1):
            // firstTerm is 2, secondTerm is 0.5 + 1 = 1.5, and the result is 2 + 2.25 + 5.0625 =
            // 9.3125.
            return firstTerm + secondTerm * secondTerm + secondTerm * secondTerm * secondTerm * secondTerm;
        }
    }
}

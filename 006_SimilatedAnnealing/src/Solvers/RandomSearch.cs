/*
 * Random search: draws a fresh random instance each iteration, keeps the best in the function's
 * optimisation direction, and records a best-so-far trace.
 */
using SimilatedAnnealing.Functions;
using System.Collections.Generic;

namespace SimilatedAnnealing.Solvers
{
    public class RandomSearch<T> : ISolver<T>
    {
        private int _dimmensions;
        private IFunction<T> _function;

        public RandomSearch(IFunction<T> function, int dimmensions)
        {
            _dimmensions = dimmensions;
            _function = function;
        }

        /// <summary>
        /// With iterations 0 the loop never runs: values is empty, bestInstance stays the initial
        /// instance, and the reported best is double.MaxValue or double.MinValue.
        /// </summary>
        public FunctionSolution<T> Solve(FunctionSolution<T> solutionDst, int iterations)
        {
            bool minimization = _function.MinimizationMaximization == MinimizationMaximization.Minimization;
            // bestValue is the best value so far, in the function's direction.
            double bestValue = minimization ? double.MaxValue : double.MinValue;
            // firstValue is the first sample, not a running maximum.
            double firstValue = 0;

            List<T> bestInstance = _function.InstanceGenerator.GetInitialInstance(_dimmensions);
            // Called twice so there are two lists (both generators build a new list per call), and
            // writing samples into currentInstance never disturbs bestInstance.
            List<T> currentInstance = _function.InstanceGenerator.GetInitialInstance(_dimmensions);
            double[] values = new double[iterations];

            for (int i = 0; i < iterations; i++)
            {
                _function.InstanceGenerator.WriteRandomInstance(currentInstance);
                double newValue = _function.Evaluate(currentInstance);
                if (i == 0) firstValue = newValue;

                if (minimization ? newValue < bestValue : newValue > bestValue)
                {
                    _function.InstanceGenerator.WriteTo(currentInstance, bestInstance);
                    bestValue = newValue;
                }
                // Records the best-so-far value, so the curve never gets worse.
                values[i] = bestValue;
            }

            // The other bound holds the first sample: minimizing samples 7, 3, 5 gives Min 3, Max
            // 7 and Values 7, 3, 3.
            solutionDst.Min = minimization ? bestValue : firstValue;
            solutionDst.Max = minimization ? firstValue : bestValue;
            solutionDst.BestInstance = bestInstance;
            solutionDst.Values = values;
            return solutionDst;
        }
    }
}

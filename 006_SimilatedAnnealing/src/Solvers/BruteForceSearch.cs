/*
 * Evaluates a function exhaustively over every 0/1 vector of length _dimmensions, produced by
 * BruteForceGenerator, and reports the best one. Each vector is scored with EvaluateByPermutation,
 * and the best is kept as an int array. Only at the end does the function's instance generator
 * turn it into items.
 */
using SimilatedAnnealing.Functions;
using System.Collections.Generic;
using System.Linq;

namespace SimilatedAnnealing.Solvers
{
    public class BruteForceSearch<T> : ISolver<T>
    {
        private int _dimmensions;
        private IFunction<T> _function;

        public BruteForceSearch(IFunction<T> function, int dimmensions)
        {
            _dimmensions = dimmensions;
            _function = function;
        }

        /// <summary>
        /// Copies src.Length entries; dst must be at least as long.
        /// </summary>
        public void WriteTo(int[] src, int[] dst)
        {
            for (int i = 0; i < src.Length; i++)
            {
                dst[i] = src[i];
            }
        }


        /// <summary>
        /// The iteration argument is unused: the run always covers all 2^n vectors, so its cost
        /// doubles with each extra dimension.
        /// </summary>
        public FunctionSolution<T> Solve(FunctionSolution<T> solutionDst, int ignoredParam)
        {
            BruteForceGenerator instanceGenerator = new BruteForceGenerator(_dimmensions);
            int[] currentSolutionInstance = instanceGenerator.GetNext();

            // Starts as all zeros, which equals the first enumerated vector, so if no later vector
            // strictly beats it the all-zero selection is returned.
            int[] optimSolutionInstance = new int[_dimmensions];

            // Only works when T is KnapsackItem.
            int assumedWeight = _function.InstanceGenerator.GetInitialInstance(_dimmensions).Sum(x => (x as KnapsackItem).Weight);
            bool finished = false;

            // The first vector seeds both minVal and maxVal; the loop evaluates it again and finds
            // no strict improvement.
            double firstValue = _function.EvaluateByPermutation(currentSolutionInstance);
            double minVal = firstValue;
            double maxVal = minVal;
            List<double> values = new List<double>();


            if(_function.MinimizationMaximization == MinimizationMaximization.Minimization)
            {
                while (!finished)
                {
                    double newValue = _function.EvaluateByPermutation(currentSolutionInstance);
                    if (newValue < minVal)
                    {
                        minVal = newValue;
                        WriteTo(currentSolutionInstance, optimSolutionInstance);
                    }

                    // Records the best-so-far value for each enumerated vector, 2^n entries in
                    // all; scores 4, 2, 5 record 4, 2, 2.
                    values.Add(minVal);
                    finished = !instanceGenerator.WriteNext(currentSolutionInstance);

                }
                // In this branch Max stays the first vector's value, not the largest value seen.
                solutionDst.Min = minVal;
                solutionDst.Max = maxVal;
            }
            else
            {
                   while (!finished)
                    {
                        double newValue = _function.EvaluateByPermutation(currentSolutionInstance);
                        if (newValue > maxVal)
                        {
                            maxVal = newValue;
                            WriteTo(currentSolutionInstance, optimSolutionInstance);
                        }

                        values.Add(maxVal);
                        finished = !instanceGenerator.WriteNext(currentSolutionInstance);
                    }
                    // In this branch Min stays the first vector's value.
                    solutionDst.Min = minVal;
                    solutionDst.Max = maxVal;
            }
            // Marks the chosen items Selected on the shared Items, on top of the flags set by
            // earlier calls.
            solutionDst.BestInstance = _function.InstanceGenerator.GetItemsByPermutation(optimSolutionInstance);
            solutionDst.Values = values;
            return solutionDst;
        }
    }
}

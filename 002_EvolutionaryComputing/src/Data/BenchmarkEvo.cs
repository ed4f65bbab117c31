/*
 * Runs each optimiser over the benchmark function set and hands every batch of results to a
 * callback supplied by the caller; two synthetic datasets serve for trying out output code. Each
 * public Run method loops over Settings.DimmensionsList. For each dimension it builds one solver,
 * sized by Settings.FesRatio times the dimension and bounded by Settings.BoundingMin and
 * Settings.BoundingMax, then solves each function from Settings.GetAllFunctions
 * Settings.Iterations times. The callback receives the solver name, the function name, the
 * dimension and that function's runs; the synthetic sets report dimension 0.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Solvers;

namespace EvolutionaryComputing.Data
{
    public class BenchmarkEvo
    {
        /// <summary>
        /// Sends one fixed sample under Example/1, so output code can be checked against known
        /// numbers.
        /// </summary>
        public void Example1(Action<string, string, int, IEnumerable<IFunctionSolution>> saveResultFunc)
        {
            saveResultFunc(
                "Example",
                "1", 
                0,
                GetExample1Data());
        }

        /// <summary>
        /// Sends counts derived from random Gaussian draws under Example/Gaus.
        /// </summary>
        public void Gaus(Action<string, string, int, IEnumerable<IFunctionSolution>> saveResultFunc)
        {
            saveResultFunc(
                "Example",
                "Gaus",
                0,
                GetGausData());
        }

        /// <summary>
        /// Dimensions run in list order, and each one finishes all functions before the next
        /// starts.
        /// </summary>
        public void RunRand1Bin(Action<string, string, int, IEnumerable<IFunctionSolution>> saveResultFunc)
        {
            foreach (var dimmension in Settings.DimmensionsList)
            {
                RunRand1Bin(dimmension, saveResultFunc);
            }
        }

        public void RunBest1Bin(Action<string, string, int, IEnumerable<IFunctionSolution>> saveResultFunc)
        {
            foreach (var dimmension in Settings.DimmensionsList)
            {
                RunBest1Bin(dimmension, saveResultFunc);
            }
        }

        public void RunPSO(Action<string, string, int, IEnumerable<IFunctionSolution>> saveResultFunc)
        {
            foreach (var dimmension in Settings.DimmensionsList)
            {
                RunPSO(dimmension, saveResultFunc);
            }
        }

        public void RunSomaAllToOne(Action<string, string, int, IEnumerable<IFunctionSolution>> saveResultFunc)
        {
            foreach (var dimmension in Settings.DimmensionsList)
            {
                RunSomaAllToOne(dimmension, saveResultFunc);
            }
        }

        public void RunSomaAllToAll(Action<string, string, int, IEnumerable<IFunctionSolution>> saveResultFunc)
        {
            foreach (var dimmension in Settings.DimmensionsList)
            {
                RunSomaAllToAll(dimmension, saveResultFunc);
            }
        }

        private void RunRand1Bin(int dimmensions, Action<string, string, int, IEnumerable<IFunctionSolution>> saveResultFunc)
        {
            // One solver instance serves every function and every repeated run at this dimension;
            // the Rand1Bin and Best1Bin paths differ only in the strategy passed here.
            var solver = new DiferentialEvolution(DEStrategy.Rand1Bin, dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax);
            var cecFunctions = Settings.GetAllFunctions(dimmensions);
             
            foreach (var cecFunction in cecFunctions)
            { 
                saveResultFunc.Invoke(solver.Name, cecFunction.Name, dimmensions, Run(solver, cecFunction));
            }
        }

        private void RunBest1Bin(int dimmensions, Action<string, string, int, IEnumerable<IFunctionSolution>> saveResultFunc)
        {
            var solver = new DiferentialEvolution(DEStrategy.Best1Bin, dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax);
            var cecFunctions = Settings.GetAllFunctions(dimmensions);

            foreach (var cecFunction in cecFunctions)
            {
                saveResultFunc.Invoke(solver.Name, cecFunction.Name, dimmensions, Run(solver, cecFunction));
            }
        }

        private void RunPSO(int dimmensions, Action<string, string, int, IEnumerable<IFunctionSolution>> saveResultFunc)
        {
            // PSO takes extra arguments: PSOFlag.None, null for the next parameter, and the
            // measurement type from Settings.
            var solver = new PSOSolver(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, null, Settings.PerformanceMesureType);
            var cecFunctions = Settings.GetAllFunctions(dimmensions);
             
            foreach (var cecFunction in cecFunctions)
            {
                saveResultFunc.Invoke(solver.Name, cecFunction.Name, dimmensions, Run(solver, cecFunction));
            }
        }

        private void RunSomaAllToOne(int dimmensions, Action<string, string, int, IEnumerable<IFunctionSolution>> saveResultFunc)
        {
            // The AllToOne and AllToAll paths differ only in this strategy value.
            var solver = new SomaSolver(SomaStrategy.AllToOne, dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax);
            var cecFunctions = Settings.GetAllFunctions(dimmensions);

            foreach (var cecFunction in cecFunctions)
            {
                saveResultFunc.Invoke(solver.Name, cecFunction.Name, dimmensions, Run(solver, cecFunction));
            }
        }

        private void RunSomaAllToAll(int dimmensions, Action<string, string, int, IEnumerable<IFunctionSolution>> saveResultFunc)
        {
            var solver = new SomaSolver(SomaStrategy.AllToAll, dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax);
            var cecFunctions = Settings.GetAllFunctions(dimmensions);

            foreach (var cecFunction in cecFunctions)
            {
                saveResultFunc.Invoke(solver.Name, cecFunction.Name, dimmensions, Run(solver, cecFunction));
            }
        }

        /// <summary>
        /// The list is fully built before returning, so enumerating it in the callback triggers no
        /// further solving; zero iterations yield an empty list.
        /// </summary>
        private IEnumerable<IFunctionSolution> Run(ISolver solver, ICecFunction function)
        {
            var list = new List<FunctionSolution>();

            for (int i = 0; i < Settings.Iterations; i++)
            {
                list.Add(solver.Solve(function));
            }

            return list;
        }

        private List<IFunctionSolution> GetExample1Data()
        {
            var solutionsList = new List<IFunctionSolution>();
            // Max and Min are set by hand to the extremes of the array, 20 and 0, so they must be
            // changed together with it.
            solutionsList.Add(
                new FunctionSolution()
                {
                    PopulationStats = new Results.Stats.PopulationStats()
                    {
                        ConvergationValues = new double[] { 10, 5, 10, 20, 0, 10, 5, 10 }
                    },
                    Max = 20,
                    Min = 0
                }
                );

            return solutionsList;
        }

        private List<IFunctionSolution> GetGausData()
        {
            var valuesList = new List<double>();
            RandomDoubleGenerator generator = new RandomDoubleGenerator();

            for (int i = 0; i < 5000; i++)
            {
                valuesList.Add(generator.GenerateGausian(5, 2));
            }

            // Only the Count of each group returned by Quantize is kept, converted to double to
            // fit ConvergationValues; Max and Min are then taken over these counts, not over the
            // raw draws.
            var convergationStats = Quantitation.Quantize(valuesList, 200).Select(x => (double)x.Count).ToArray();

            var solutionsList = new List<IFunctionSolution>();
            solutionsList.Add(
                new FunctionSolution()
                {
                    PopulationStats = new Results.Stats.PopulationStats()
                    {
                        ConvergationValues = convergationStats
                    },
                    Max = convergationStats.Max(),
                    Min = convergationStats.Min()
                }
                );

            return solutionsList;
        }
    }
}

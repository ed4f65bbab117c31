/*
 * Runs every configured solver against every benchmark function for each configured dimension,
 * repeating each solver/function pair a set number of times, and hands the per-dimension results
 * to an export manager. RunAll does this on one thread through RunXD. RunAllInThreads starts
 * several workers that each run the full workload and write into their own ThreadSolution slot.
 * Per-dimension results are then merged across workers. Both paths rely on
 * Settings.DimmensionsList giving the same order on every pass, because result slots are filled
 * and merged by position. Both time only the runs; the export comes after the stopwatch stops.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Results.Data;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Solvers;
using System.Diagnostics;

namespace EvolutionaryComputing
{
    public class Benchmark
    {
        private BenchSetType _benchSetType;

        private int _iterations = 0;
        private int _fesRatio = 0;

        private double _boundingMin = 0;
        private double _boundingMax = 0;

        /// <summary>
        /// Copies run settings once, so changes to Settings after construction do not affect this
        /// instance.
        /// </summary>
        public Benchmark()
        {
            _iterations = Settings.Iterations;
            _fesRatio = Settings.FesRatio;
            _boundingMin = Settings.BoundingMin;
            _boundingMax = Settings.BoundingMax;
            _benchSetType = Settings.BenchSetType;
        }

        /// <summary>
        /// Runs dimensions one after another in Settings.DimmensionsList order; the returned time
        /// covers the solving only, not the export.
        /// </summary>
        public TimeSpan RunAll(IExportManager exportManager)
        {
            Stopwatch stopwatch = new();
            List<int> dimmensions = Settings.DimmensionsList.ToList();

            stopwatch.Start();
            List<DimmensionResult> dimmensionResults = new();
            foreach (int dimmension in dimmensions)
            {
                dimmensionResults.Add(RunXD(dimmension));
            }
            stopwatch.Stop();

            exportManager.ExportComparisonResultsAndParticleCharts(dimmensionResults, BenchType.Benchmark);

            return stopwatch.Elapsed;
        }
        /// <summary>
        /// Each worker runs the complete set of dimensions, solvers and functions, so the total
        /// number of solver runs grows with the thread count, and the workers' results are merged
        /// per dimension.
        /// </summary>
        public TimeSpan RunAllInThreads(IExportManager exportManager)
        {
            Stopwatch stopwatch = new();
            List<int> dimmensions = Settings.DimmensionsList.ToList();

            stopwatch.Start();

            List<Thread> threads = new();
            int threadLimit = Settings.ThreadsCount;
            var threadSolutions = new ThreadSolution[threadLimit];

            // With a single thread the worker method is called directly on the caller's thread
            // instead of starting a new one.
            if (threadLimit is 1)
            {
                threadSolutions[0] = new ThreadSolution(dimmensions.Count);
                RunXDInThreadAsSolverResult(new RunAllInThreadsParams(0, threadSolutions));
            }
            else
            {
                for (int threadIndex = 0; threadIndex < threadLimit; threadIndex++)
                {
                    threadSolutions[threadIndex] = new ThreadSolution(dimmensions.Count);
                    Thread t = new(RunXDInThreadAsSolverResult);
                    threads.Add(t);
                    t.Start(new RunAllInThreadsParams(threadIndex, threadSolutions));
                }
                // All workers must be joined before merging, otherwise some ThreadSolution slots
                // may still be unfilled.
                for (int threadIndex = 0; threadIndex < threadLimit; threadIndex++)
                {
                    threads[threadIndex].Join();
                }
            }
            var dimmensionResults = new DimmensionResult[dimmensions.Count];
            for (int i = 0; i < dimmensions.Count; i++)
            {
                // Gathers entry i from every worker and merges them; this only matches the same
                // dimension because every worker writes dimensions in the same list order.
                dimmensionResults[i] = DimmensionResult.Merge(threadSolutions.Select(x => x.DimmensionResults[i]));
            }
            stopwatch.Stop();

            exportManager.ExportComparisonResultsAndParticleCharts(dimmensionResults, BenchType.Benchmark);

            return stopwatch.Elapsed;
        }



        /// <summary>
        /// Worker entry point; it takes an object because Thread passes its start argument untyped,
        /// and it writes only to its own ThreadSolution, so workers never write to the same slot.
        /// </summary>
        private void RunXDInThreadAsSolverResult(object srcObject)
        {
            RunAllInThreadsParams data = (RunAllInThreadsParams)srcObject;

            ThreadSolution threadSolution = data.Solutions[data.ThreadIndex];

            var dimmensions = Settings.DimmensionsList;

            int dimmensionIndex = 0;
            // dimmensionIndex follows the enumeration position, which must line up with the
            // indexes read during the merge.
            foreach (int dimension in dimmensions)
            {
                var solvers = Settings.GetAllSolvers(dimension).ToList();
                var functions = Settings.GetAllFunctions(dimension).ToList();

                var dimmensionResult = new DimmensionResult(solvers.Count, dimension);
                // Solver and function indexes fix where each result lands, so SolverResult columns
                // follow the order of the function list.
                for (int solverIndex = 0; solverIndex < solvers.Count; solverIndex++)
                {
                    ISolver solver = solvers[solverIndex];

                    SolverResult solverResult = new SolverResult(
                        solver.Id,
                        solver.Name,
                        functions.Select(x => x.Name), dimension);

                    for (int functionIndex = 0; functionIndex < functions.Count; functionIndex++)
                    {
                        ICecFunction function = functions[functionIndex];

                        var bests = Run(solver, function);

                        // The average of the runs' minimums is computed once and reused as the
                        // mean for the spread calculation.
                        var avgMin = bests.GetAvarageMin();

                        solverResult.SetAvarageMinimum(functionIndex, avgMin, bests.GetStdVariance(avgMin));

                        solverResult.SetIterationsStats(functionIndex, Data.Results.Stats.IterationStats.Create(bests));
                    }

                    dimmensionResult.SolverResults[solverIndex] = solverResult;
                }
                threadSolution.DimmensionResults[dimmensionIndex] = dimmensionResult;
                dimmensionIndex++;
            }
        }

        /// <summary>
        /// Single-threaded version of the worker loop for one dimension; it returns a
        /// DimmensionResult with one SolverResult per solver, in the order the solvers are listed.
        /// </summary>
        public DimmensionResult RunXD(int dimmensions)
        {
            var solvers = Settings.GetAllSolvers(dimmensions);
            var functions = Settings.GetAllFunctions(dimmensions);

            var dimmensionResult = new DimmensionResult(solvers.Count, dimmensions);
            int i = 0;
            Stopwatch stopwatch = new();
            TimeSpan[] timeSpans = new TimeSpan[solvers.Count];

            for (int j = 0; j < timeSpans.Length; j++)
            {
                timeSpans[j] = new();
            }

            foreach (var solver in solvers)
            {
                // Restarted for each solver so that each timeSpans entry holds the time of one
                // solver across all functions.
                stopwatch.Restart();
                SolverResult solverResult = new(
                    solver.Id,
                    solver.Name,
                    functions.Select(x => x.Name), dimmensions);
                // j counts the functions so that each result goes into the same column as its name
                // in the SolverResult.
                int j = 0;
                foreach (var function in functions)
                {
                    var bests = Run(solver, function);

                    var avgMin = bests.GetAvarageMin();

                    solverResult.SetAvarageMinimum(j, avgMin, bests.GetStdVariance(avgMin));
                    solverResult.SetIterationsStats(j, Data.Results.Stats.IterationStats.Create(bests));
                    j++;
                }
                dimmensionResult.SolverResults[i] = solverResult;
                stopwatch.Stop();
                timeSpans[i] = timeSpans[i].Add(stopwatch.Elapsed);
                i++;
            }

            return dimmensionResult;
        }

        /// <summary>
        /// Calls Solve once for each configured iteration, each call being a separate run, and
        /// returns the result of every run in order; for example, with 30 iterations the caller
        /// gets 30 results to average.
        /// </summary>
        public IEnumerable<IFunctionSolution> Run(ISolver solver, ICecFunction function)
        {
            List<FunctionSolution> bestSolutions = new();
            for (int i = 0; i < _iterations; i++)
            {
                bestSolutions.Add(solver.Solve(function));
            }
            return bestSolutions;
        }
    }
}

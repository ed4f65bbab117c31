/*
 * Runs the optimisation benchmarks and defines the helper types they rely on. Benchmark,
 * BenchmarkTest and KnapsackBenchmark each build a test function and wrap it in a
 * simulated-annealing, random-search or brute-force solver. They call Solve with a budget of a
 * fixed iteration count times the dimension and collect one FunctionSolution per run. Candidate
 * solutions come from instance generators: the double generator samples real vectors inside [Min,
 * Max] and perturbs them, while the knapsack generator flips item Selected flags. The brute-force
 * generators enumerate every 0/1 vector of a given length for exhaustive search, and Quantize
 * sorts a list of values into equal-width intervals.
 */
using Newtonsoft.Json;
using SimilatedAnnealing.Functions;
using SimilatedAnnealing.Solvers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SimilatedAnnealing
{
    /// <summary>
    /// Builds a fresh function and solver on every Run call, so no solver state carries over
    /// between calls and values stored by SetParams apply from the next call on.
    /// </summary>
    public class Benchmark
    {
        /// <summary>
        /// Base iteration count; each Solve call receives _iterations * dimmension, e.g. 10000 * 5
        /// = 50000 for a five-dimensional run.
        /// </summary>
        private int _iterations = 10000;
        /// <summary>
        /// Passed to each test function's constructor; the temperature fields below go only to the
        /// simulated-annealing solvers.
        /// </summary>
        private double _neighbourhoodPercentage = 0.1;
        /// <summary>
        /// Temperature schedule forwarded to SetParameters; SetParams overwrites these three fields
        /// but never _scaleVersion.
        /// </summary>
        private double _minTemp = 0.001;
        private double _maxTemp = 800;
        private double _coolingRatio = 0.97;
        private int _scaleVersion = 1;
        /// <summary>
        /// Number of independent Solve runs per benchmark, so each Run method returns this many
        /// results.
        /// </summary>
        private int _repeatCount = 30;

        public Benchmark()
        {

        }

        /// <summary>
        /// Only stores the values; they reach a solver when an SA Run method next calls
        /// SetParameters, and the random-search methods never read them.
        /// </summary>
        public void SetParams(double minTemp, double maxTemp, double coolingRatio)
        {
            _minTemp = minTemp;
            _maxTemp = maxTemp;
            _coolingRatio = coolingRatio;
        }

        /// <summary>
        /// Creates the function and a simulated-annealing solver, applies the stored schedule, then
        /// leaves the repeated runs to RunSolver.
        /// </summary>
        public IEnumerable<IFunctionSolution> RunDejong1SA(int dimmension)
        {
            DeJong1 deJong1 = new DeJong1(_neighbourhoodPercentage);
            SimulatedAnnealing<double> simulatedAnnealingDeJong1 = new SimulatedAnnealing<double>(deJong1, 0, 0, 0, dimmension);
            // Parameters are applied here, before RunSolver, because RunSolver only calls Solve
            // and never sets them.
            simulatedAnnealingDeJong1.SetParameters(_minTemp, _maxTemp, _coolingRatio, _scaleVersion);
            return RunSolver(simulatedAnnealingDeJong1, dimmension);
        }

        /// <summary>
        /// Same sequence as RunDejong1SA, with DeJong2 as the objective.
        /// </summary>
        public IEnumerable<IFunctionSolution> RunDejong2SA(int dimmension)
        {
            DeJong2 dejong2 = new DeJong2(_neighbourhoodPercentage);
            SimulatedAnnealing<double> simulatedAnnealingDeJong2 = new SimulatedAnnealing<double>(dejong2, 0, 0, 0, dimmension);
            simulatedAnnealingDeJong2.SetParameters(_minTemp, _maxTemp, _coolingRatio, _scaleVersion);
            return RunSolver(simulatedAnnealingDeJong2, dimmension);
        }

        /// <summary>
        /// Same sequence as RunDejong1SA, with Schwefel as the objective.
        /// </summary>
        public IEnumerable<IFunctionSolution> RunSchwefelSA(int dimmension)
        {
            Schwefel schwefel = new Schwefel(_neighbourhoodPercentage);
            SimulatedAnnealing<double> simulatedAnnealingSchwefel = new SimulatedAnnealing<double>(schwefel, 0, 0, 0, dimmension);
            simulatedAnnealingSchwefel.SetParameters(_minTemp, _maxTemp, _coolingRatio, _scaleVersion);
            return RunSolver(simulatedAnnealingSchwefel, dimmension);
        }

        /// <summary>
        /// Random search takes no temperature settings, so only the function and dimension are
        /// passed; the budget is still _iterations * dimmension samples per run.
        /// </summary>
        public IEnumerable<IFunctionSolution> RunDejong1RS(int dimmension)
        {
            DeJong1 deJong1 = new DeJong1(_neighbourhoodPercentage);
            RandomSearch<double> randomSearchDeJong1 = new RandomSearch<double>(deJong1, dimmension);
            return RunSolver(randomSearchDeJong1, dimmension);
        }

        /// <summary>
        /// Random-search counterpart for DeJong2; no parameters to apply.
        /// </summary>
        public IEnumerable<IFunctionSolution> RunDejong2RS(int dimmension)
        {
            DeJong2 dejong2 = new DeJong2(_neighbourhoodPercentage);
            RandomSearch<double> randomSearchDeJong2 = new RandomSearch<double>(dejong2, dimmension);
            return RunSolver(randomSearchDeJong2, dimmension);
        }

        /// <summary>
        /// Random-search counterpart for Schwefel; no parameters to apply.
        /// </summary>
        public IEnumerable<IFunctionSolution> RunSchwefelRS(int dimmension)
        {
            Schwefel schwefel = new Schwefel(_neighbourhoodPercentage);
            RandomSearch<double> randomSearchSchwefel = new RandomSearch<double>(schwefel, dimmension);
            return RunSolver(randomSearchSchwefel, dimmension);
        }

        /// <summary>
        /// Calls the same solver _repeatCount times and gives each call its own FunctionSolution,
        /// so the results stay separate. The list is filled eagerly, so all runs finish before the
        /// method returns.
        /// </summary>
        private IEnumerable<IFunctionSolution> RunSolver(ISolver<double> solver, int dimmension)
        {
            List<FunctionSolution<double>> results = new List<FunctionSolution<double>>();
            for (int i = 0; i < _repeatCount; i++)
            {
                // Budget scales with dimension: 10000 * 10 = 100000 iterations per run for ten
                // dimensions.
                FunctionSolution<double> functionSolution = solver.Solve(new FunctionSolution<double>(), _iterations * dimmension);
                results.Add(functionSolution);
            }
            return results;
        }
    }

    /// <summary>
    /// Builds all six solvers once in the constructor for a fixed dimension and reuses them on
    /// every call. The SA and random-search solvers for one test function share the same function
    /// object.
    /// </summary>
    public class BenchmarkTest
    {
        private SimulatedAnnealing<double> SimulatedAnnealingDejong1;
        private SimulatedAnnealing<double> SimulatedAnnealingDejong2;
        private SimulatedAnnealing<double> SimulatedAnnealingSchwefel;
        private RandomSearch<double> RandomSearchDejong1;
        private RandomSearch<double> RandomSearchDejong2;
        private RandomSearch<double> RandomSearchSchwefel;
        private FunctionSolution<double> FunctionSolution;

        private int _iterations = 10000;
        /// <summary>
        /// Replaced by the constructor argument and used in every budget _iterations * _dimmension.
        /// </summary>
        private int _dimmension = 5;
        private double _neighbourhoodPercentage = 0.1;
        private double _minTemp = 0.001;
        private double _maxTemp = 800;
        /// <summary>
        /// Defaults differ from Benchmark: cooling ratio 0.95 and scale version 3.
        /// </summary>
        private double _coolingRatio = 0.95;
        private int _scaleVersion = 3;

        /// <summary>
        /// The dimension given here fixes the instance length of every solver; benchmarking another
        /// dimension needs a new BenchmarkTest.
        /// </summary>
        public BenchmarkTest(int dimmension)
        {
            _dimmension = dimmension;
            DeJong1 deJong1 = new DeJong1(_neighbourhoodPercentage);
            DeJong2 dejong2 = new DeJong2(_neighbourhoodPercentage);
            Schwefel schwefel = new Schwefel(_neighbourhoodPercentage);
            SimulatedAnnealingDejong1 = new SimulatedAnnealing<double>(deJong1, 0, 0, 0, dimmension);
            SimulatedAnnealingDejong2 = new SimulatedAnnealing<double>(dejong2, 0, 0, 0, dimmension);
            SimulatedAnnealingSchwefel = new SimulatedAnnealing<double>(schwefel, 0, 0, 0, dimmension);
            RandomSearchDejong1 = new RandomSearch<double>(deJong1, dimmension);
            RandomSearchDejong2 = new RandomSearch<double>(dejong2, dimmension);
            RandomSearchSchwefel = new RandomSearch<double>(schwefel, dimmension);
            FunctionSolution = new FunctionSolution<double>();
        }

        /// <summary>
        /// Stores the schedule only; each SA Run method re-applies it to its long-lived solver, so
        /// a change affects later runs of all three SA solvers.
        /// </summary>
        public void SetParams(double minTemp, double maxTemp, double coolingRatio)
        {
            _minTemp = minTemp;
            _maxTemp = maxTemp;
            _coolingRatio = coolingRatio;
        }

        /// <summary>
        /// Re-applies the stored parameters to the shared solver on each call, then makes 30
        /// independent Solve calls with budget _iterations * _dimmension, e.g. 10000 * 5 = 50000.
        /// </summary>
        public IEnumerable<IFunctionSolution> RunDejong1SA()
        {
            SimulatedAnnealing<double> simulatedAnnealingDeJong1 = SimulatedAnnealingDejong1;
            simulatedAnnealingDeJong1.SetParameters(_minTemp, _maxTemp, _coolingRatio, _scaleVersion);

            List<FunctionSolution<double>> results = new List<FunctionSolution<double>>();
            // The repeat count is a literal in every Run method of this class, not the
            // _repeatCount field that Benchmark uses.
            for (int i = 0; i < 30; i++)
            {
                FunctionSolution<double> functionSolution = simulatedAnnealingDeJong1.Solve(new FunctionSolution<double>(), _iterations * _dimmension);
                results.Add(functionSolution);
            }

            return results;
        }

        /// <summary>
        /// Same steps as RunDejong1SA on the shared DeJong2 solver.
        /// </summary>
        public IEnumerable<IFunctionSolution> RunDejong2SA()
        {
            SimulatedAnnealing<double> simulatedAnnealingDeJong2 = SimulatedAnnealingDejong2;
            simulatedAnnealingDeJong2.SetParameters(_minTemp, _maxTemp, _coolingRatio, _scaleVersion);

            List<FunctionSolution<double>> results = new List<FunctionSolution<double>>();
            for (int i = 0; i < 30; i++)
            {
                FunctionSolution<double> functionSolution = simulatedAnnealingDeJong2.Solve(new FunctionSolution<double>(), _iterations * _dimmension);
                results.Add(functionSolution);
            }

            return results;
        }

        /// <summary>
        /// Same steps as RunDejong1SA on the shared Schwefel solver.
        /// </summary>
        public IEnumerable<IFunctionSolution> RunSchwefelSA()
        {
            SimulatedAnnealing<double> simulatedAnnealingSchwefel = SimulatedAnnealingSchwefel;
            simulatedAnnealingSchwefel.SetParameters(_minTemp, _maxTemp, _coolingRatio, _scaleVersion);

            List<FunctionSolution<double>> results = new List<FunctionSolution<double>>();
            for (int i = 0; i < 30; i++)
            {
                FunctionSolution<double> functionSolution = simulatedAnnealingSchwefel.Solve(new FunctionSolution<double>(), _iterations * _dimmension);
                results.Add(functionSolution);
            }

            return results;
        }

        /// <summary>
        /// Random search has nothing to configure; the same solver object is reused on every call
        /// with a fresh result object per run.
        /// </summary>
        public IEnumerable<IFunctionSolution> RunDejong1RS()
        {
            RandomSearch<double> randomSearchDeJong1 = RandomSearchDejong1;

            List<FunctionSolution<double>> results = new List<FunctionSolution<double>>();
            for (int i = 0; i < 30; i++)
            {
                FunctionSolution<double> functionSolution = randomSearchDeJong1.Solve(new FunctionSolution<double>(), _iterations * _dimmension);
                results.Add(functionSolution);
            }

            return results;
        }

        /// <summary>
        /// Same as RunDejong1RS on the shared DeJong2 random-search solver.
        /// </summary>
        public IEnumerable<IFunctionSolution> RunDejong2RS()
        {
            RandomSearch<double> randomSearchDeJong2 = RandomSearchDejong2;

            List<FunctionSolution<double>> results = new List<FunctionSolution<double>>();
            for (int i = 0; i < 30; i++)
            {
                FunctionSolution<double> functionSolution = randomSearchDeJong2.Solve(new FunctionSolution<double>(), _iterations * _dimmension);
                results.Add(functionSolution);
            }

            return results;
        }

        /// <summary>
        /// Same as RunDejong1RS on the shared Schwefel random-search solver.
        /// </summary>
        public IEnumerable<IFunctionSolution> RunSchwefelRS()
        {
            RandomSearch<double> randomSearchSchwefel = RandomSearchSchwefel;

            List<FunctionSolution<double>> results = new List<FunctionSolution<double>>();
            for (int i = 0; i < 30; i++)
            {
                FunctionSolution<double> functionSolution = randomSearchSchwefel.Solve(new FunctionSolution<double>(), _iterations * _dimmension);
                results.Add(functionSolution);
            }

            return results;
        }
    }

    /// <summary>
    /// Result container filled by Solve. Values is the per-step trace and BestInstance the best
    /// instance found. The meaning of Min and Max depends on the solver and the optimisation
    /// direction: random search puts the best value on one side and the first sample on the other.
    /// </summary>
    public class FunctionSolution<T> : IFunctionSolution
    {
        public IEnumerable<double> Values { get; set; }
        public IEnumerable<T> BestInstance { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public int Iteration { get; set; }

        public FunctionSolution()
        {

        }
    }

    /// <summary>
    /// Encodes a knapsack solution as a list of items whose Selected flag marks inclusion. The
    /// random, neighbour and WriteTo methods replace an item with a Copy instead of editing it.
    /// WriteDefaultInstance and GetItemsByPermutation change the item objects themselves.
    /// </summary>
    public class KnapsackInstanceGenerator : IInstanceGenerator<KnapsackItem>
    {
        private Random _random;
        /// <summary>
        /// Master item list: GetInitialInstance hands out its objects by reference, and
        /// GetItemsByPermutation indexes it by position.
        /// </summary>
        public List<KnapsackItem> Items { get; set; }
        public KnapsackInstanceGenerator(List<KnapsackItem> items)
        {
            _random = new Random();
            Items = items;
        }

        public void WriteRandomInstance(List<KnapsackItem> dst)
        {
            // Density of selected items for this call: Next(10, 100) gives 10 to 99, so each item
            // is chosen with probability treshold/100; a draw of 40 selects about 40% of the
            // items.
            int treshold = _random.Next(10, 100);
            for (int i = 0; i < dst.Count; i++)
            {
                var randomSelection = _random.Next(0, 100) < treshold;
                // Replaces an item only when its flag changes. Unchanged items keep their
                // identity, and a changed one becomes a fresh copy rather than an edit to an
                // object that may also sit in Items.
                if (dst[i].Selected != randomSelection)
                {
                    dst[i] = dst[i].Copy(randomSelection);
                }
            }
        }

        /// <summary>
        /// The scale argument is ignored. Each item flips with probability 1/length, so a call
        /// averages one flip: with 20 items, each flips when Next(0, 20) returns 0. A call can
        /// still flip none or several.
        /// </summary>
        public void WriteNeighbourInstance(List<KnapsackItem> dst, double scale)
        {
            int length = dst.Count;
            for (int i = 0; i < length; i++)
            {
                int chance = _random.Next(0, length);
                if (chance == 0)
                {
                    dst[i] = dst[i].Copy(!dst[i].Selected);
                }
            }
        }

        /// <summary>
        /// Takes the first dimmensions items by reference, without copying; a dimmensions larger
        /// than Items.Count makes the indexer throw.
        /// </summary>
        public List<KnapsackItem> GetInitialInstance(int dimmensions)
        {
            List<KnapsackItem> dst = new List<KnapsackItem>();

            for (int i = 0; i < dimmensions; i++)
            {
                dst.Add(Items[i]);
            }
            return dst;
        }

        /// <summary>
        /// Copies the flags into dst as new item objects, so later edits to dst never alias src;
        /// dst must already hold at least src.Count entries.
        /// </summary>
        public void WriteTo(List<KnapsackItem> src, List<KnapsackItem> dst)
        {
            for (int i = 0; i < src.Count; i++)
            {
                dst[i] = src[i].Copy(src[i].Selected);
            }
        }

        /// <summary>
        /// Unlike the other writers this clears Selected in place, which also changes every list
        /// holding the same item objects.
        /// </summary>
        public void WriteDefaultInstance(List<KnapsackItem> options)
        {
            foreach (KnapsackItem item in options)
            {
                item.Selected = false;
            }
        }

        /// <summary>
        /// Maps a 0/1 vector onto Items by position: each 1 marks Items[i] Selected and adds it,
        /// while each 0 leaves that item's flag as it was. For [1,0,1] it returns items 0 and 2,
        /// and input must not be longer than Items.
        /// </summary>
        public List<KnapsackItem> GetItemsByPermutation(List<int> input)
        {
            List<KnapsackItem> selectedItems = new List<KnapsackItem>();
            for (int i = 0; i < input.Count; i++)
            {
                if (input[i] == 1)
                {
                    Items[i].Selected = true;
                    selectedItems.Add(Items[i]);
                }
            }
            return selectedItems;
        }

        /// <summary>
        /// The same mapping for an int[] vector.
        /// </summary>
        public List<KnapsackItem> GetItemsByPermutation(int[] input)
        {
            List<KnapsackItem> selectedItems = new List<KnapsackItem>();
            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == 1)
                {
                    Items[i].Selected = true;
                    selectedItems.Add(Items[i]);
                }
            }
            return selectedItems;
        }
    }

    /// <summary>
    /// Produces real-valued vectors bounded by [Min, Max]: random instances are uniform, and
    /// neighbours are Gaussian steps clamped to the bounds.
    /// </summary>
    public class DoubleInstanceGenerator : IInstanceGenerator<double>
    {
        public double Min { get; set; }
        public double Max { get; set; }
        protected double NeighbourhoodPercentage { get; set; }
        private RandomDoubleGenerator _random = new RandomDoubleGenerator();

        public DoubleInstanceGenerator(double min, double max, double neighbourhoodPercentage)
        {
            _random = new RandomDoubleGenerator();
            Min = min;
            Max = max;
            NeighbourhoodPercentage = neighbourhoodPercentage;
        }

        /// <summary>
        /// Draws each coordinate uniformly from [Min, Max) and keeps the list length, so dst must
        /// already be sized.
        /// </summary>
        public void WriteRandomInstance(List<double> dst)
        {
            int length = dst.Count;
            for (int i = 0; i < length; i++)
            {
                dst[i] = _random.Generate(Min, Max);
            }
        }

        public void WriteNeighbourInstance(List<double> dst, double scale)
        {
            int length = dst.Count;
            // The standard deviation is half the neighbourhood fraction of the range, times scale:
            // with range 10, percentage 0.1 and scale 1 it is 10 * 0.1 / 2 * 1 = 0.5.
            double stdScale = (Max - Min) * NeighbourhoodPercentage / 2 * scale;
            for (int i = 0; i < length; i++)
            {
                double val = _random.GenerateGausian(dst[i], stdScale);
                // Clamps each perturbed coordinate, so a step past a bound lands exactly on Min or
                // Max.
                dst[i] = Math.Max(Min, Math.Min(Max, val));
            }
        }

        /// <summary>
        /// Fills the list with 0, 1, ..., n-1, which are not clamped to [Min, Max]; RandomSearch
        /// overwrites them with a random instance before each evaluation.
        /// </summary>
        public List<double> GetInitialInstance(int dimmensions)
        {
            List<double> dst = new List<double>();
            for (int i = 0; i < dimmensions; i++)
            {
                dst.Add(i);
            }
            return dst;
        }

        /// <summary>
        /// Copies element by element; dst must have at least src.Count entries.
        /// </summary>
        public void WriteTo(List<double> src, List<double> dst)
        {
            for (int i = 0; i < src.Count; i++)
            {
                dst[i] = src[i];
            }
        }

        /// <summary>
        /// Resets every coordinate to 0 without changing the list length.
        /// </summary>
        public void WriteDefaultInstance(List<double> options)
        {
            for (int i = 0; i < options.Count; i++)
            {
                options[i] = 0;
            }
        }

        /// <summary>
        /// Real vectors have no 0/1 item mapping, so both overloads throw NotSupportedException
        /// unless a subclass overrides them.
        /// </summary>
        public virtual List<double> GetItemsByPermutation(List<int> input)
        {
            throw new NotSupportedException();
        }

        public virtual List<double> GetItemsByPermutation(int[] input)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Key/value holder; Validate uses Key as a number of ones and Value as how many enumerated
    /// vectors had that many ones.
    /// </summary>
    public class Pair
    {
        public int Key { get; set; }
        public int Value { get; set; }

        public Pair(int key, int value)
        {
            Key = key;
            Value = value;
        }
    }

    /// <summary>
    /// Enumerates every 0/1 vector of length dimmensions by decoding a counter from 0 to 2^n - 1
    /// into binary, with the most significant bit at index 0.
    /// </summary>
    public class BruteForceGenerator2
    {
        protected int _counter = 0;
        protected int _optionsCount = 0;
        protected int _dimmensions = 0;

        public BruteForceGenerator2(int dimmensions)
        {
            _dimmensions = dimmensions;
            // The 2^n count is computed once; as an int it holds only dimmensions up to 30.
            _optionsCount = ComputeOptionsCount(dimmensions); 
        }

        /// <summary>
        /// Returns a new array per call and null once all 2^n vectors have been produced.
        /// </summary>
        public int[] GetNext()
        {
            if (_counter < _optionsCount)
            {
                int[] dst = new int[_dimmensions];
                WriteCombination(dst, _counter);
                _counter++;
                return dst;
            }
            return null;
        }

        /// <summary>
        /// Writes the next vector into the caller's array and returns false when the enumeration is
        /// exhausted; dst needs at least dimmensions entries.
        /// </summary>
        public bool WriteNext(int[] dst)
        {
            if (_counter < _optionsCount)
            {
                WriteCombination(dst, _counter);
                _counter++;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decodes by subtracting halving thresholds. For n = 3 and counter 5: threshold 4 ≤ 5
        /// gives 1 and leaves 1, threshold 2 &gt; 1 gives 0, threshold 1 ≤ 1 gives 1, so the result
        /// is [1,0,1].
        /// </summary>
        private void WriteCombination(int[] dst, int counter)
        {
            int treshold = _optionsCount / 2;
            for (int i = 0; i < _dimmensions; i++)
            {
                if (treshold <= counter) //1
                {
                    dst[i] = 1;
                    counter -= treshold;
                    treshold /= 2;
                }
                else
                {
                    dst[i] = 0;
                    treshold /= 2;
                }
            }
        }

        private int ComputeOptionsCount(int dimmensions)
        {
            return (int)Math.Pow(2, dimmensions);
        }

        /// <summary>
        /// Runs a BruteForceGenerator over all vectors and counts them by their number of ones,
        /// then checks each count against C(n, k); for n = 3 the counts must be 1, 3, 3, 1.
        /// </summary>
        public static bool Validate(int dimmension)
        {
            BruteForceGenerator generator = new BruteForceGenerator(dimmension);
            int[] options = new int[dimmension];
            bool hasNext = true;
            List<Pair> metadata = new List<Pair>();
            for (int i = 0; i <= dimmension; i++)
            {
                metadata.Add(new Pair(i, 0));
            }

            while (hasNext)
            {
                hasNext = generator.WriteNext(options);
                if (hasNext) metadata[options.Sum()].Value++;
            }
            foreach (Pair pair in metadata)
            {
                if (pair.Value != BruteForceGenerator.ComputeCombinationsCount(dimmension, pair.Key)) return false;
            }
            return true;
        }

        /// <summary>
        /// Iterative factorial that returns 1 for any val ≤ 0: 4 gives 4 * 3 * 2 = 24. The int
        /// result only holds values up to 12!.
        /// </summary>
        public static int Factorial(int val)
        {
            if(val <= 0)
            {
                return 1;
            }
            int result = val;
            while((val-=1) > 1)
            {
                result *= val;
            }
            return result;
        }

        /// <summary>
        /// Multiplies n down to max(k, n-k)+1 and divides by min(k, n-k)!: for n = 5, k = 2 that is
        /// 5 * 4 / 2! = 10. k = 0 or k = n gives 1.
        /// </summary>
        public static int ComputeCombinationsCount(int n, int k)
        {
            int nominator = 1;
            int newN = n - k;
            int denominator = 1;
            if(newN > k)
            {
                denominator = Factorial(k);
                k = newN;
            }
            else
            {
                denominator = Factorial(newN);
            }
            while (n > k)
            {
                nominator *= n;
                n--;
            }
            return nominator / denominator;
        }
    }

    /// <summary>
    /// The same enumeration as BruteForceGenerator2, done as an incrementing binary counter in
    /// _bits with the least significant bit at index 0. Counts are ulong here.
    /// </summary>
    public class BruteForceGenerator
    {
        protected int[] _bits;
        protected ulong _counter = 0;
        protected ulong _optionsCount = 0;
        protected int _dimmensions = 0;
        /// <summary>
        /// Number of low positions the counter has reached. Only these positions are incremented,
        /// and the count grows by one each time a carry spills past them.
        /// </summary>
        protected int _oneBits = 0;
        /// <summary>
        /// Makes the first call emit the all-zero vector instead of incrementing.
        /// </summary>
        protected bool _firstItem = true;

        public BruteForceGenerator(int dimmensions)
        {
            _dimmensions = dimmensions;
            _optionsCount = ComputeOptionsCount(dimmensions);
            _bits = new int[_dimmensions];
        }

        /// <summary>
        /// Returns a new array (a copy of the internal counter) per call and null after 2^n
        /// vectors.
        /// </summary>
        public int[] GetNext()
        {
            if (_counter < _optionsCount)
            {
                int[] dst = new int[_dimmensions];
                WriteCombination(dst);
                return dst;
            }
            return null;
        }

        /// <summary>
        /// dst must hold at least dimmensions entries, because Array.Copy copies that many.
        /// </summary>
        public bool WriteNext(int[] dst)
        {
            if (_counter < _optionsCount)
            {
                WriteCombination(dst);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds one to the counter before copying it out; for n = 3 the calls produce [0,0,0],
        /// [1,0,0], [0,1,0], [1,1,0], [0,0,1], and so on up to [1,1,1].
        /// </summary>
        private void WriteCombination(int[] dst)
        {
            int carry = 1;
            for (int pos = 0; pos < _oneBits; pos++)
            {
                _bits[pos] = _bits[pos] + carry;
                // carry becomes 1 only when a position went from 1 to 2, and the modulo then
                // resets that position to 0.
                carry = Math.Max(0, _bits[pos] - 1);
                _bits[pos] = _bits[pos] % 2;
            }
            // A leftover carry means every used position rolled over to 0, so the next higher
            // position is set and joins the counter. Since the count stops at 2^n, this never goes
            // past the last index.
            if (!_firstItem &&carry == 1)
            {
                _bits[_oneBits] = 1;
                _oneBits++;
            }

            _firstItem = false;
            Array.Copy(_bits, dst, _dimmensions);
            _counter++;
        }

        private ulong ComputeOptionsCount(int dimmensions)
        {
            // Exact as ulong for dimmensions up to 63.
            return (ulong)Math.Pow(2, dimmensions);
        }

        /// <summary>
        /// Same check as BruteForceGenerator2.Validate, against this class's own combination count.
        /// </summary>
        public static bool Validate(int dimmension)
        {
            BruteForceGenerator generator = new BruteForceGenerator(dimmension);
            int[] options = new int[dimmension];
            bool hasNext = true;
            List<Pair> metadata = new List<Pair>();
            for (int i = 0; i <= dimmension; i++)
            {
                metadata.Add(new Pair(i, 0));
            }

            while (hasNext)
            {
                hasNext = generator.WriteNext(options);
                if (hasNext) metadata[options.Sum()].Value++;
            }
            foreach (Pair pair in metadata)
            {
                if (pair.Value != ComputeCombinationsCount(dimmension, pair.Key)) return false;
            }
            return true;
        }

        /// <summary>
        /// Same iterative factorial: 5 gives 5 * 4 * 3 * 2 = 120, and val ≤ 0 gives 1.
        /// </summary>
        public static int Factorial(int val)
        {
            if (val <= 0)
            {
                return 1;
            }
            int result = val;
            while ((val -= 1) > 1)
            {
                result *= val;
            }
            return result;
        }

        /// <summary>
        /// Same algorithm as BruteForceGenerator2's: for n = 4, k = 2 neither side is larger, so 2!
        /// divides 4 * 3, which gives 6.
        /// </summary>
        public static int ComputeCombinationsCount(int n, int k)
        {
            int nominator = 1;
            int newN = n - k;
            int denominator = 1;
            if (newN > k)
            {
                denominator = Factorial(k);
                k = newN;
            }
            else
            {
                denominator = Factorial(newN);
            }
            while (n > k)
            {
                nominator *= n;
                n--;
            }
            return nominator / denominator;
        }
    }

    /// <summary>
    /// Histogram bucket with From/To bounds and a Count of values.
    /// </summary>
    public class Interval
    {
        public double From { get; set; }
        public double To { get; set; }
        public double Count { get; set; }

        public Interval() { }
        public Interval(double from, double to)
        {
            From = from;
            To = to;
            Count = 0;
        }

        /// <summary>
        /// Keeps the bounds but starts Count at 0 again, because the two-argument constructor sets
        /// it.
        /// </summary>
        public Interval Copy()
        {
            return new Interval(From, To);
        }

        public double Length()
        {
            return To - From;
        }
    }

    /// <summary>
    /// Runs the knapsack solvers on a given Knapsack; each call replaces the stored knapsack and
    /// solver, and the dimension is the number of items.
    /// </summary>
    public class KnapsackBenchmark
    {
        private Knapsack Knapsack;
        private SimulatedAnnealing<KnapsackItem> SimulatedAnnealing;
        private BruteForceSearch<KnapsackItem> BruteForceSearch;
        private FunctionSolution<KnapsackItem> FunctionSolution;

        private int _iterations = 10000;
        private int _dimmension = 0;
        private double _minTemp = 0.001;
        private double _maxTemp = 400;
        private double _coolingRatio = 0.97;
        private int _scaleVersion = 1;

        public KnapsackBenchmark()
        {
        }

        /// <summary>
        /// Makes 30 simulated-annealing runs with a budget of 10000 times the item count, e.g. 20
        /// items give 200000 iterations per run.
        /// </summary>
        public IEnumerable<IFunctionSolution> KnapsackSA(Knapsack knapsack)
        {
            _dimmension = knapsack.Items.Count;
            Knapsack = knapsack;
            SimulatedAnnealing = new SimulatedAnnealing<KnapsackItem>(Knapsack, 0, 0, 0, _dimmension);
            FunctionSolution = new FunctionSolution<KnapsackItem>();
            SimulatedAnnealing<KnapsackItem> simulatedAnnealing = SimulatedAnnealing;
            simulatedAnnealing.SetParameters(_minTemp, _maxTemp, _coolingRatio, _scaleVersion);

            List<FunctionSolution<KnapsackItem>> results = new List<FunctionSolution<KnapsackItem>>();
            for (int i = 0; i < 30; i++)
            {
                FunctionSolution<KnapsackItem> functionSolution = simulatedAnnealing.Solve(new FunctionSolution<KnapsackItem>(), _iterations * _dimmension);
                results.Add(functionSolution);
            }
            return results;
        }

        public IEnumerable<IFunctionSolution> KnapsackBruteForce(Knapsack knapsack)
        {

            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();

            stopwatch.Reset();
            stopwatch.Start();
            _dimmension = knapsack.Items.Count;
            Knapsack = knapsack;
            BruteForceSearch = new BruteForceSearch<KnapsackItem>(Knapsack, _dimmension);
            FunctionSolution = new FunctionSolution<KnapsackItem>();
            BruteForceSearch<KnapsackItem> bruteForceSearch = BruteForceSearch;

            List<FunctionSolution<KnapsackItem>> results = new List<FunctionSolution<KnapsackItem>>();
            // Makes a single exhaustive run; the iteration argument is 0 because BruteForceSearch
            // ignores it and evaluates all 2^n selections.
            FunctionSolution<KnapsackItem> functionSolution = bruteForceSearch.Solve(new FunctionSolution<KnapsackItem>(), 0);
            results.Add(functionSolution);
            stopwatch.Stop();
            int totalWeight = functionSolution.BestInstance.Sum((x) => x.Weight);

            return results;
        }

    }

    /// <summary>
    /// Item data plus a Selected flag. Copy lets generators change the flag without touching an
    /// instance that other lists share.
    /// </summary>
    public class KnapsackItem
    {
        public int Id { get; set; }
        public int Weight { get; set; }
        public int Price { get; set; }
        public bool Selected { get; set; }

        public KnapsackItem(int id, int weight, int price)
        {
            Id = id;
            Weight = weight;
            Price = price;
            Selected = false;
        }

        /// <summary>
        /// Returns a new object with the same Id, Weight and Price and the given flag.
        /// </summary>
        public KnapsackItem Copy(bool selected)
        {
            return new KnapsackItem(Id, Weight, Price)
            {
                Selected = selected
            };
        }
    }

    public class KnapsackInstance
    {
        public List<KnapsackItem> Items { get; set; }
        public int Price { get; set; }
        public KnapsackInstance()
        {
        }
    }

    public class KnapsackItemsGenerator
    {
        private Random _random = new Random();

        /// <summary>
        /// Item ids follow the list position 0 to itemsCount-1, which matches the positional
        /// indexing in GetItemsByPermutation.
        /// </summary>
        public List<KnapsackItem> Generate(int minWeight, int maxWeight, int minPrice, int maxPrice, int itemsCount)
        {
            List<KnapsackItem> items = new List<KnapsackItem>();
            for (int i = 0; i < itemsCount; i++)
            {
                items.Add(GenerateRandomKnapsackItem(i, minWeight, maxWeight, minPrice, maxPrice));
            }

            return items;
        }

        public KnapsackItem GenerateRandomKnapsackItem(int id, int minWeight, int maxWeight, int minPrice, int maxPrice)
        {
            // Random.Next excludes its upper bound, so weight lies in [minWeight, maxWeight - 1].
            // Equal bounds give that value, and min > max throws ArgumentOutOfRangeException.
            int weight = _random.Next(minWeight, maxWeight);
            int price = _random.Next(minPrice, maxPrice);
            return new KnapsackItem(id, weight, price);
        }
    }

    public static class Quantitation
    {
        /// <summary>
        /// Splits the range [min, max] of the values into equal-width classes and counts the values
        /// in each class. An empty list throws, because Min() does.
        /// </summary>
        public static List<Interval> Quantize(List<double> values, int classes)
        {
            double min = values.Min();
            double max = values.Max();
            double intervalSize = (max - min) / classes;
            List<Interval> intervals = new List<Interval>();

            double currentValue = min;
            for (int i = 0; i < classes; i++)
            {
                intervals.Add(new Interval() { From = currentValue, To = currentValue + intervalSize, Count = 0});
                currentValue += intervalSize;
            }
            double length = max - min;
            foreach (double val in values)
            {
                // Bucket index with the maximum clamped into the last class. For min 0, max 10 and
                // 5 classes, 3.9 gives floor(1.95) = 1, and 10 gives floor(5) = 5, which is
                // clamped to 4.
                int index = Math.Min((int)Math.Floor((val - min) / length * classes), classes - 1);
                intervals[index].Count += 1;
            }
            return intervals;
        }
    }
}

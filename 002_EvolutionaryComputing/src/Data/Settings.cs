/*
 * Holds process-wide static settings for benchmark runs of particle swarm solvers, and builds the
 * objects a run needs from them. Paths, the bench set, dimensions, and iteration and thread counts
 * are plain static members that callers may change at any time. The factory methods read whatever
 * values are current when they are called. GetAllFunctions chooses the benchmark functions,
 * GetAllSolvers builds the solver line-up with an evaluation budget of FesRatio times dimensions,
 * and the path helpers pick the EVO or CEC folder. GetAndCreateComparisonDirectory keeps a counter
 * in Config.json so each export gets a new numbered folder.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Helpers;
using EvolutionaryComputing.Data.Results.Data;
using EvolutionaryComputing.Data.Solvers.ARPSO;
using EvolutionaryComputing.Data.Solvers.ParamsPSO;
using EvolutionaryComputing.Data.Solvers.PSOPC;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Solvers;
using EvolutionaryComputing.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EvolutionaryComputing.Data
{
    public partial class Settings
    {
        /// <summary>
        /// None of these paths gets a value here, so they must be assigned before the path helpers
        /// or the directory helpers run; a null path makes the directory calls throw.
        /// </summary>
        public static string InputDataPath { get; set; }
        public static string BasePath { get; set; }
        public static string ChartsPathEVO { get; set; }
        public static string ChartsPathCEC { get; set; }
        public static string GraphsPathEVO { get; set; }
        public static string GraphsPathCEC { get; set; }
        public static string CppGraphsPath { get; set; }
        public static string ComparisonsPathEVO { get; set; }
        public static string ComparisonsPathCEC { get; set; }
        public static string ProjectPath { get; set; }
        public static string AlgorithmsResultsDirName { get; set; }
        public static string TopAlgResultsDirName { get; set; }

        /// <summary>
        /// Comma-separated names of the solvers that the Friedman tables compare the others with.
        /// </summary>
        public static string ReferentialSolverName { get; set; } = "PSO";

        /// <summary>
        /// Which stored results (under ProjectPath\AlgorithmsResultsDirName) an export of new
        /// results adds for comparison.
        /// </summary>
        public static bool IncludeTopAlgData { get; set; }
        public static bool IncludePSOData { get; set; }
        public static bool IncludePSOVData { get; set; }
        public static bool IncludePSOVDData { get; set; }

        /// <summary>
        /// Read only when BenchSetType is CEC and FunctionsCount is Single, to pick one CEC
        /// function by name.
        /// </summary>
        public static string? SelectedFunctionName { get; set; }

        public static FunctionsCountMode FunctionsCount { get; set; } = FunctionsCountMode.All;
        public static ExecutionType ExecutionType { get; set; } = ExecutionType.Bench;
        public static BenchSetType BenchSetType { get; set; } = BenchSetType.EVO;


        /// <summary>
        /// Search-space bounds given to every solver built below; GetScalingKoef and
        /// MapToFunctionBounds treat this range as the source range that gets mapped onto a
        /// function's own range.
        /// </summary>
        public static double BoundingMin = -100;
        public static double BoundingMax = 100;
        public static int Iterations = 30;
        public static int ThreadsCount = 32;
        public static int StaticticMeasuresIterations = 1;
        public static int StaticticMeasuresThreadsCount = 3;
        /// <summary>
        /// Evaluation budget per dimension: each solver gets FesRatio * dimensions evaluations,
        /// e.g. 10 dimensions give 100000.
        /// </summary>
        public static int FesRatio = 10000;

        public static int[] DimmensionsList = new int[2] { 10, 30 };

        public static ParticleType ParticleType = ParticleType.Big;

        public static int ConvergationGraphSize = 1000;

        public static bool DoScaling = true;

        /// <summary>
        /// Ratio of the function's range to the search range, e.g. funcMin -5 and funcMax 5 give 10
        /// / 200 = 0.05. Equal bounds divide by zero, which for doubles yields infinity or NaN
        /// rather than an exception.
        /// </summary>
        public static double GetScalingKoef(double funcMin, double funcMax)
        {
            double oldRange = Settings.BoundingMax - Settings.BoundingMin;

            double newRange = funcMax - funcMin;

            return newRange / oldRange;
        }

        public static bool SaveJson = true;
        public static bool SaveStatisticsJson = true;

        public static string GetComparisonsPath(BenchSetType benchSetType) => benchSetType == BenchSetType.EVO ? ComparisonsPathEVO : ComparisonsPathCEC;

        public static string GetChartsPath(BenchSetType benchSetType) => benchSetType == BenchSetType.EVO ? ChartsPathEVO : ChartsPathCEC;

        public static string GetGraphsPath(BenchSetType benchSetType) => benchSetType == BenchSetType.EVO ? GraphsPathEVO : GraphsPathCEC;

        public static string GetCppGraphsPath() => Settings.CppGraphsPath;

        /// <summary>
        /// Wraps one dimension count in a list, so the folder level becomes e.g. "10D" instead of
        /// "10,30D".
        /// </summary>
        public static string GetAndCreateComparisonDirectory(BenchSetType benchSetType, int dimmensions) => GetAndCreateComparisonDirectory(benchSetType, new List<int>() { dimmensions });

        public static string GetAndCreateComparisonDirectory(BenchSetType benchSetType, IEnumerable<int> dimmensions)
        {
            var basepath = GetComparisonsPath(benchSetType);
            Directory.CreateDirectory(basepath);
            // With no Config.json yet, the counter starts at 0, so the first export lands in
            // File1.
            var config = new ExportConfig { ReportIndex = 0, ResultsIndex = 0 };
            if (File.Exists(Path.Combine(basepath, "Config.json")))
            {
                config = JsonConvert.DeserializeObject<ExportConfig>(File.ReadAllText(Path.Combine(basepath, "Config.json")));
            }

            // Incremented before the path is built, so every call gets the next number;
            // ReportIndex is read and written back unchanged.
            config.ResultsIndex++;

            // Builds e.g. basepath\Bench\10,30D\BelowAvaragePbestValueUpdate\File3 from the enum
            // names of ExecutionType and PerformanceMesureType and the joined dimension list.
            var path = Path.Combine(basepath,
                $"{Settings.ExecutionType}",
                string.Join(",", dimmensions) + "D",
                $"{Settings.PerformanceMesureType}",
                $"File{config.ResultsIndex}");

            // Saves the advanced counter over the old file, so the next call moves on even if this
            // folder is never used.
            File.WriteAllText(Path.Combine(basepath, "Config.json"), JsonConvert.SerializeObject(config));

            Directory.CreateDirectory(path);

            return path;
        }

        /// <summary>
        /// Maps each coordinate of input from the search bounds into the function's bounds by
        /// calling ValueMapper with BoundingMin, funcMin and scalingKoef. The result is written
        /// into tempVector, which is returned as the same instance, so no new vector is allocated.
        /// tempVector needs at least as many values as input.
        /// </summary>
        public static VectorXD MapToFunctionBounds(IVectorXD input, double scalingKoef, double funcMin, VectorXD tempVector)
        {
            int i = 0;
            foreach (var item in input.Values)
            {
                tempVector.Values[i] = ValueMapper.MapToMinMax(item, Settings.BoundingMin, funcMin, scalingKoef);

                i++;
            }

            return tempVector;
        }

        /// <summary>
        /// Passed to every solver built here and also used as a folder level in comparison paths.
        /// </summary>
        public static ParticlePerformanceMesureType PerformanceMesureType = ParticlePerformanceMesureType.BelowAvaragePbestValueUpdate;


        /// <summary>
        /// For EVO the full function set is returned whatever the dimensions or count mode. For CEC
        /// the functions are loaded for the given dimension, and Single mode yields a collection
        /// holding only the function named by SelectedFunctionName.
        /// </summary>
        public static IEnumerable<ICecFunction> GetAllFunctions(int dimmensions)
        {
            var dataLoader = new DataLoader();

            if (Settings.BenchSetType == BenchSetType.EVO)
            {
                return Settings.FunctionsCount == FunctionsCountMode.All ?
                    FunctionCreatorEvo.GetAllFunctions() :
                    FunctionCreatorEvo.GetAllFunctions();
            }
            else
            {
                return Settings.FunctionsCount switch
                {
                    FunctionsCountMode.Single => FunctionCreatorCec.GetFunctionByNameAsCollection(dataLoader, dimmensions, Settings.SelectedFunctionName),
                    _ => FunctionCreatorCec.GetAllFunctions(dataLoader, dimmensions),
                };
            }
        }

        /// <summary>
        /// Delegates to GetSomeVariants, so only those five solvers are compared.
        /// </summary>
        public static List<ISolver> GetAllSolvers(int dimmensions)
        {

            return GetSomeVariants(dimmensions);
        }

        private static List<ISolver> GetSomeVariants(int dimmensions)
        {
            // Five solvers in a fixed order. All use PSOFlag.PBest, the same budget and bounds,
            // and the current PerformanceMesureType.
            List<ISolver> solvers = new List<ISolver>()
            {
                new PSOSolver(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new PSOPC3(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new PSOPC2(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new PSOPC5(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new SPSOSolver(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType)
            };

            return solvers;
        }

        private static List<ISolver> GetAllVariantOfPSOPC(int dimmensions)
        {
            // Four solvers built with PSOFlag.None, one plain PSOSolver and three PSOPC variants.
            List<ISolver> solvers = new List<ISolver>()
            {
                new PSOSolver(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
                new PSOPC1(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
                new PSOPC2(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
                new PSOPC4(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType)
            };

            return solvers;
        }

        private static List<ISolver> GetAllVariantOfC1C2PSO(int dimmensions)
        {
            // The grid gives 8 × 8 × 3 = 192 C1C2PSO solvers using PSOFlag.PBest, plus the one
            // baseline PSOSolver with PSOFlag.None, for 193 solvers in all.
            var C1AsInPaper = new List<double> { 0.05, 0.1, 0.3, 0.72, 1.5, 1.8, 2.5, 4 };
            var C2AsInPaper = new List<double> { 0.05, 0.1, 0.3, 0.72, 1.5, 1.8, 2.5, 4 };
            var inertiaWeightAsInPaper = new List<double> { 0.5, 0.75, 0.9 };
            List<ISolver> solvers = new List<ISolver>()
            {
                new PSOSolver(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
            };

            foreach (var C1 in C1AsInPaper)
            {
                foreach (var C2 in C2AsInPaper)
                {
                    foreach (var w in inertiaWeightAsInPaper)
                    {
                        solvers.Add(new C1C2PSO(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, C1, C2, w, PerformanceMesureType));
                    }
                }
            }

            return solvers;
        }

        /// <summary>
        /// Always looks the name up in the CEC set for the given dimension, whatever BenchSetType
        /// is set to.
        /// </summary>
        public static IFunction GetFunctionByName(int dimmensions, string functionName)
        {
            var dataLoader = new DataLoader();
            return FunctionCreatorCec.GetFunctionByName(dataLoader, dimmensions, functionName);
        }
    }
}

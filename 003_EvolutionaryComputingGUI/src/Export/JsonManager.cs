/*
 * Writes benchmark comparison results as a JSON summary plus, when Settings.SaveStatisticsJson is
 * on, a zip of per-function iteration statistics, and reads them back. Saving writes the summary
 * first, then one zip entry for each function of each solver of each dimension result, named by
 * those three positions. Loading reads the summary, then fills each solver's missing statistics
 * from the zip by the same positions, so the order of dimension results and solvers must not
 * change between save and load. A missing summary or zip is returned as an unsuccessful MyResult
 * rather than thrown.
 */
using System.IO.Compression;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Data.Results;
using EvolutionaryComputing.Data.Results.Data;
using EvolutionaryComputing.Data.Results.Stats;
using Newtonsoft.Json;

namespace EvolutionaryComputing.GUI.Export
{
    public class JsonManager
    {
        /// <summary>
        /// Each entry is named from the base name and the dimension, solver and function positions,
        /// so base "RunAllD" with dimension 1, solver 2 and function 0 gives "RunAllD_1_2_0.json".
        /// Those positions are the only link the loader has between an entry and its slot.
        /// </summary>
        private void SaveStatisticsToZip(ZipArchive zipArchive, IEnumerable<DimmensionResult> solutions, string fileNameBase)
        {
            for (int iDim = 0; iDim < solutions.Count(); iDim++)
            {
                var solution = solutions.ElementAt(iDim);
                for (int iSolv = 0; iSolv < solution.SolverResults.Length; iSolv++)
                {
                    var solverResult = solution.SolverResults[iSolv];

                    // Results loaded without their statistics have none to save.
                    for (int iFunc = 0; iFunc < (solverResult.IterationStats?.Length ?? 0); iFunc++)
                    {
                        var funcStats = solverResult.IterationStats[iFunc];

                        var statFileName = $"{fileNameBase}_{iDim}_{iSolv}_{iFunc}.json";
                        var zipArchiveEntry = zipArchive.CreateEntry(statFileName, CompressionLevel.Fastest);
                        // Disposing the writer flushes it into the entry before the next entry is
                        // created, which matters because a ZipArchive in create mode allows only
                        // one open entry at a time.
                        using (Stream zipStream = zipArchiveEntry.Open())
                        using (StreamWriter sw = new StreamWriter(zipStream))
                        {
                            sw.Write(JsonConvert.SerializeObject(funcStats));
                        }
                    }
                }
            }
        }

        private void SaveStatisticsToZip(IEnumerable<DimmensionResult> solutions, string path, string fileName)
        {
            // A zip already there is replaced, as the summary beside it is, so the two stay from
            // the same save.
            using (FileStream fs = new FileStream(Path.Combine(path, fileName + ".zip"), FileMode.Create))
            using (var zipArchive = new ZipArchive(fs, ZipArchiveMode.Create, true))
            {
                SaveStatisticsToZip(zipArchive, solutions, fileName);
            }
        }

        /// <summary>
        /// The name is fixed, so each save for the same bench set and dimensions replaces the
        /// previous summary and zip in that comparison directory.
        /// </summary>
        public void SaveResultsToJSON(IEnumerable<DimmensionResult> solutions, BenchSetType benchSetType)
        {
            var comparisonDirectory = Settings.GetAndCreateComparisonDirectory(benchSetType, solutions.Select(x => x.Dimmensions));
            var fileName = $"RunAllD";
            File.WriteAllText(Path.Combine(comparisonDirectory, fileName + ".json"), JsonHelper.SerializeExceptIterationStats(solutions));
            if (Settings.SaveStatisticsJson)
            {
                SaveStatisticsToZip(solutions, comparisonDirectory, fileName);
            }
        }

        public void SaveResultsToJSON(IEnumerable<DimmensionResult> solutions, string filePath, string fileName)
        {
            // Only the directory of filePath is used and the name comes from fileName, so filePath
            // "results/a.json" with fileName "b" writes results/b.json and, if enabled,
            // results/b.zip.
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(filePath), fileName + ".json"), JsonHelper.SerializeExceptIterationStats(solutions));
            if (Settings.SaveStatisticsJson)
            {
                SaveStatisticsToZip(solutions, Path.GetDirectoryName(filePath), fileName);
            }
        }

        /// <summary>
        /// Writes the same per-function statistics as loose files in path instead of zip entries,
        /// using the same naming scheme.
        /// </summary>
        private void SaveStatistics(IEnumerable<DimmensionResult> solutions, BenchSetType benchSetType, string path, string fileName)
        {
            for (int iDim = 0; iDim < solutions.Count(); iDim++)
            {
                var solution = solutions.ElementAt(iDim);
                for (int iSolv = 0; iSolv < solution.SolverResults.Length; iSolv++)
                {
                    var solverResult = solution.SolverResults[iSolv];

                    for (int iFunc = 0; iFunc < solverResult.IterationStats.Length; iFunc++)
                    {
                        var funcStats = solverResult.IterationStats[iFunc];
                        File.WriteAllText(Path.Combine(path, $"{fileName}_{iDim}_{iSolv}_{iFunc}.json"), funcStats.ToJSON());
                    }
                }
            }
        }

        /// <summary>
        /// fileName is combined with the summary's directory exactly as given, with no ".zip"
        /// appended, unlike saving. When loadSolverResults is false the zip is neither checked nor
        /// read.
        /// </summary>
        public MyResult<IEnumerable<DimmensionResult>> LoadDimmensionSolutionsFromJson(string filePath, string fileName, bool loadSolverResults = true)
        {
            if (!File.Exists(filePath))
            {
                return new MyResult<IEnumerable<DimmensionResult>>()
                {
                    Success = false,
                    Message = "Soubor neexistuje: " + filePath
                };
            }
            // Statistics are asked for, but the summary was saved without its zip.
            var zipPath = loadSolverResults ? Path.Combine(Path.GetDirectoryName(filePath), fileName) : null;
            if (loadSolverResults && !File.Exists(zipPath))
            {
                return new MyResult<IEnumerable<DimmensionResult>>()
                {
                    Success = false,
                    Message = "Soubor neexistuje: " + zipPath
                };
            }
            // Both files are checked before anything is read, so a missing zip returns failure
            // without parsing the summary.
            List<DimmensionResult> solutions = JsonConvert.DeserializeObject<List<DimmensionResult>>(File.ReadAllText(filePath));
            if (loadSolverResults)
            {
                var stopWatch = new System.Diagnostics.Stopwatch();
                stopWatch.Start();

                LoadSolverResultsFromZip(solutions, Path.GetDirectoryName(filePath), fileName);

                stopWatch.Stop();
                TimeSpan ts = stopWatch.Elapsed;
            }



            return new MyResult<IEnumerable<DimmensionResult>>()
            {
                Success = true,
                Object = solutions
            };
        }

        /// <summary>
        /// Fills statistics from the loose files SaveStatistics writes, reading one file per
        /// function name for each solver whose statistics are null.
        /// </summary>
        private void LoadSolverResults(List<DimmensionResult> solutions, BenchSetType benchSetType, string path, string fileName)
        {
            for (int iDim = 0; iDim < solutions.Count(); iDim++)
            {
                var solution = solutions.ElementAt(iDim);
                for (int iSolv = 0; iSolv < solution.SolverResults.Length; iSolv++)
                {
                    var solverResult = solution.SolverResults[iSolv];

                    if (solverResult.IterationStats == null)
                    {
                        solverResult.IterationStats = new IterationStats[solverResult.FunctionNames.Length];
                        for (int iFunc = 0; iFunc < solverResult.FunctionNames.Length; iFunc++)
                        {
                            var funcStatsPath = Path.Combine(path, $"{fileName}_{iDim}_{iSolv}_{iFunc}.json");
                            solverResult.IterationStats[iFunc] = JsonConvert.DeserializeObject<IterationStats>(File.ReadAllText(funcStatsPath));
                        }
                    }
                }
            }
        }


        private void LoadSolverResultsFromZip(List<DimmensionResult> solutions, string path, string fileName)
        {
            var zipFileName = Path.GetFileNameWithoutExtension(fileName);
            // The archive leaves the stream open, and the outer using closes the file once reading
            // is done.
            using (FileStream fs = new FileStream(Path.Combine(path, fileName), FileMode.Open))
            using (var zipArchive = new ZipArchive(fs, ZipArchiveMode.Read, true))
            {
                for (int iDim = 0; iDim < solutions.Count(); iDim++)
                {
                    var solution = solutions.ElementAt(iDim);
                    for (int iSolv = 0; iSolv < solution.SolverResults.Length; iSolv++)
                    {
                        var solverResult = solution.SolverResults[iSolv];

                        // Only null statistics are loaded, so a solver that already carries them
                        // keeps them. The array is sized by FunctionNames, so the zip needs one
                        // entry per function name for each solver.
                        if (solverResult.IterationStats == null)
                        {
                            solverResult.IterationStats = new IterationStats[solverResult.FunctionNames.Length];
                            for (int iFunc = 0; iFunc < solverResult.FunctionNames.Length; iFunc++)
                            {
                                var entrySuffix = $"_{iDim}_{iSolv}_{iFunc}.json";
                                // Entries are matched by their position suffix alone, so the zip's
                                // base name need not equal fileName; for positions 1, 2 and 0, an
                                // entry named "RunAllD_1_2_0.json" matches.
                                var zipFunctionEntry = zipArchive.Entries.FirstOrDefault(e => e.Name.EndsWith(entrySuffix));
                                using (var reader = new StreamReader(zipFunctionEntry.Open()))
                                {
                                    solverResult.IterationStats[iFunc] = JsonConvert.DeserializeObject<IterationStats>(reader.ReadToEnd());
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

/*
 * Loads benchmark results, which are solver results grouped by dimension. They come from three
 * sources: JsonManager files, a C++ solver's JSON, or a space-separated text table. It can append
 * stored top-algorithm and PSO-family results, then hands the data to the PDF/LaTeX, chart and
 * graph exporters kept in fields. Most public load-and-export methods follow one path: load,
 * return the failed result unchanged on failure, otherwise call one exporter and report success.
 * ExtendData reads global Settings flags and reloads extra files for each dimension, changing the
 * DimmensionResult objects it is given. The bench set type is read from Settings once, in the
 * constructor, so later changes to Settings.BenchSetType don't reach an existing instance.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Results;
using EvolutionaryComputing.Data.Results.Data;
using EvolutionaryComputing.Data.Results.Stats;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Results;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace EvolutionaryComputing.GUI.Export
{
    /// <summary>
    /// Implements IExportManager by delegating to four helper managers created in the constructor;
    /// apart from them it keeps only the cached bench set type and the LaTeX base file name.
    /// </summary>
    public class ExportManager : IExportManager
    {
        private BenchSetType _benchSetType;
        /// <summary>
        /// Base file name handed to the PDF exporter by the JSON-based comparison exports;
        /// LoadTxtAndExportDimmensionResult uses the source file's own name instead.
        /// </summary>
        private string TexFileName = "RunAllD";
        private PdfExportManager _pdfExportManager;
        private ChartExportManager _chartExportManager;
        private GraphExportManager _graphExportManager;
        private JsonManager _jsonManager;
        public ExportManager()
        {
            _benchSetType = Settings.BenchSetType;
            _chartExportManager = new ChartExportManager();
            _pdfExportManager = new PdfExportManager();
            _graphExportManager = new GraphExportManager();
            _jsonManager = new JsonManager();
        }
        /// <summary>
        /// Reads stored top-algorithm results for one dimension from
        /// ProjectPath/AlgorithmsResultsDirName/TopAlgResultsDirName; for 10 that is 10D.json with
        /// solution name 10D.zip. Solver results are never requested here. Only the load result's
        /// Object is returned.
        /// </summary>
        private IEnumerable<DimmensionResult> LoadTopAlgData(int dimmensions)
        {
            var jsonSrcPath = Path.Combine(Settings.ProjectPath, Settings.AlgorithmsResultsDirName, Settings.TopAlgResultsDirName, $"{dimmensions}D.json");
            var solutionName = $"{dimmensions}D.zip";
            var result = _jsonManager.LoadDimmensionSolutionsFromJson(jsonSrcPath, solutionName, false);
            return result.Object;
        }
        /// <summary>
        /// Same layout as LoadTopAlgData but under the fixed PSO directory, and the caller chooses
        /// whether solver results are loaded; LoadPSOVData and LoadPSOVDData differ only in the
        /// directory name.
        /// </summary>
        private IEnumerable<DimmensionResult> LoadPSOData(int dimmensions, bool loadSolverResults)
        {
            var jsonSrcPath = Path.Combine(Settings.ProjectPath, Settings.AlgorithmsResultsDirName, "PSO", $"{dimmensions}D.json");
            var solutionName = $"{dimmensions}D.zip";
            var result = _jsonManager.LoadDimmensionSolutionsFromJson(jsonSrcPath, solutionName, loadSolverResults);
            return result.Object;
        }
        private IEnumerable<DimmensionResult> LoadPSOVData(int dimmensions, bool loadSolverResults)
        {
            var jsonSrcPath = Path.Combine(Settings.ProjectPath, Settings.AlgorithmsResultsDirName, "PSOV", $"{dimmensions}D.json");
            var solutionName = $"{dimmensions}D.zip";
            var result = _jsonManager.LoadDimmensionSolutionsFromJson(jsonSrcPath, solutionName, loadSolverResults);
            return result.Object;
        }
        private IEnumerable<DimmensionResult> LoadPSOVDData(int dimmensions, bool loadSolverResults)
        {
            var jsonSrcPath = Path.Combine(Settings.ProjectPath, Settings.AlgorithmsResultsDirName, "PSOVD", $"{dimmensions}D.json");
            var solutionName = $"{dimmensions}D.zip";
            var result = _jsonManager.LoadDimmensionSolutionsFromJson(jsonSrcPath, solutionName, loadSolverResults);
            return result.Object;
        }
        /// <summary>
        /// Načte data z filePath a extrahuje algoritmy se želanými názvy 
        /// vrátí až po zapsání 
        /// </summary>
        public MyResult<bool> LoadDataAndExtractSelectedAlgoritmResult(string filePath, string algoritmNames, bool includeSolverData)
        {
            // The solution name is the JSON file's base name plus .zip, so results/20D.json gives
            // 20D.zip.
            var solutionName = Path.GetFileNameWithoutExtension(filePath) + ".zip";
            var result = _jsonManager.LoadDimmensionSolutionsFromJson(filePath, solutionName, includeSolverData);
            if (!result.Success)
                return new MyResult<bool> { Success = false, Message = result.Message };
            var dimmensionResults = result.Object.ToList();
            // Names are split on ',' without trimming, so "A, B" yields " B" with a leading space,
            // and only exact SolverName matches are kept.
            var names = algoritmNames.Split(',');
            for (int i = 0; i < dimmensionResults.Count; i++)
            {
                // Keeps only the named solvers in their original order; a dimension with no match
                // ends up with an empty array.
                dimmensionResults[i].SolverResults = dimmensionResults[i].SolverResults.Where(x => names.Contains(x.SolverName)).ToArray();
            }
            // A failed load returns its message above; otherwise the result is Success.
            _jsonManager.SaveResultsToJSON(dimmensionResults, filePath, algoritmNames);
            return new MyResult<bool> { Success = true };
        }
        /// <summary>
        /// Returns the input as a list. When any Include* setting is on, each dimension gets the
        /// solver results of the enabled extra sets appended, in the order top algorithms, PSO,
        /// PSOV, PSOVD. Items are changed in place, so the caller's objects see the longer arrays.
        /// Example: a 10D entry with solvers [A, B] and only IncludePSOData on becomes [A, B, then
        /// the solvers from PSO/10D.json].
        /// </summary>
        private List<DimmensionResult> ExtendData(IEnumerable<DimmensionResult> dimmensionResults, bool loadSolverResults)
        {
            var resultList = dimmensionResults.ToList();
            if ((Settings.IncludeTopAlgData || Settings.IncludePSOData || Settings.IncludePSOVData) || Settings.IncludePSOVDData)
            {
                foreach (var item in resultList)
                {
                    // The Concat chain below is lazy and is only materialized by the ToArray at
                    // the end of the loop body.
                    IEnumerable<SolverResult> solvers = item.SolverResults;
                    if (Settings.IncludeTopAlgData)
                    {
                        var topAlgData = LoadTopAlgData(item.Dimmensions);
                        // Only the first dimension entry of the loaded file is used; any further
                        // entries in it are ignored.
                        solvers = solvers.Concat(topAlgData.FirstOrDefault().SolverResults);
                    }
                    if (Settings.IncludePSOData)
                    {
                        var psoData = LoadPSOData(item.Dimmensions, loadSolverResults);
                        solvers = solvers.Concat(psoData.FirstOrDefault().SolverResults);
                    }
                    if (Settings.IncludePSOVData)
                    {
                        var psovData = LoadPSOVData(item.Dimmensions, loadSolverResults);
                        solvers = solvers.Concat(psovData.FirstOrDefault().SolverResults);
                    }
                    if (Settings.IncludePSOVDData)
                    {
                        var psovdData = LoadPSOVDData(item.Dimmensions, loadSolverResults);
                        solvers = solvers.Concat(psovdData.FirstOrDefault().SolverResults);
                    }
                    item.SolverResults = solvers.ToArray();
                }
            }
            return resultList;
        }
        /// <summary>
        /// Extends the data with solver results loaded and exports a comparison table using
        /// by-dimension directories. It optionally saves JSON, then draws charts and five graph
        /// kinds. Charts and graphs get the dimmensionResults argument. When that enumerable yields
        /// the same objects on each pass, they already carry the appended solvers, because
        /// ExtendData changed them in place.
        /// </summary>
        public void ExportComparisonResultsAndParticleCharts(IEnumerable<DimmensionResult> dimmensionResults, BenchType benchType)
        {
            var extended = ExtendData(dimmensionResults, true);
            _pdfExportManager.ExportComparisonResults(null, TexFileName, ComparisonDirectoryMode.ByDimmension, extended);
            if (Settings.SaveJson)
            {
                _jsonManager.SaveResultsToJSON(extended, _benchSetType);
            }
            _chartExportManager.ExportCharts(dimmensionResults);
            _graphExportManager.ExportGraphs(dimmensionResults, false, GraphType.Best);
            _graphExportManager.ExportGraphs(dimmensionResults, false, GraphType.Last);
            _graphExportManager.ExportGraphs(dimmensionResults, false, GraphType.Average);
            _graphExportManager.ExportGraphs(dimmensionResults, false, GraphType.Median);
            _graphExportManager.ExportGraphs(dimmensionResults, false, GraphType.Worst);
            // Particle statistics are exported only for custom bench runs.
            if (benchType == BenchType.Custom)
            {
                _graphExportManager.ExportParticleStats(dimmensionResults);
            }
        }
        public void SaveBarCharts(string dirPath, IEnumerable<IFunctionSolution> solutions, int iOffset)
        {
            _chartExportManager.SaveBarCharts(dirPath, solutions, iOffset);
        }

        /// <summary>
        /// Loads with solver results but extends without reloading them for the extra sets; the
        /// table goes to a directory chosen by the source file (ByFile mode). The success result
        /// carries no Object.
        /// </summary>
        public MyResult<IEnumerable<DimmensionResult>> LoadJsonAndExportComparisonLatex(string filePath)
        {
            string zipPath = Path.GetFileNameWithoutExtension(filePath) + ".zip";
            var result = _jsonManager.LoadDimmensionSolutionsFromJson(filePath, zipPath, true);
            if (!result.Success)
                return result;
            var extended = ExtendData(result.Object, false);
            _pdfExportManager.ExportComparisonResults(filePath, TexFileName, ComparisonDirectoryMode.ByFile, extended);
            return new MyResult<IEnumerable<DimmensionResult>> { Success = true };
        }
        /// <summary>
        /// Draws charts straight from the loaded file, with no extra data sets appended.
        /// </summary>
        public MyResult<IEnumerable<DimmensionResult>> LoadJsonAndExportCharts(string filePath)
        {
            string zipPath = Path.GetFileNameWithoutExtension(filePath) + ".zip";
            var result = _jsonManager.LoadDimmensionSolutionsFromJson(filePath, zipPath, true);
            if (!result.Success)
                return result;

            _chartExportManager.ExportCharts(result.Object);
            return new MyResult<IEnumerable<DimmensionResult>> { Success = true };
        }
        /// <summary>
        /// Draws one graph type from the loaded file, with no extra data sets appended; plotAvarage
        /// is passed through to the graph exporter.
        /// </summary>
        public MyResult<IEnumerable<DimmensionResult>> LoadJsonAndExportGraphs(string filePath, bool plotAvarage, GraphType graphType)
        {
            string zipPath = Path.GetFileNameWithoutExtension(filePath) + ".zip";
            var result = _jsonManager.LoadDimmensionSolutionsFromJson(filePath, zipPath, true);
            if (!result.Success)
                return result;

            _graphExportManager.ExportGraphs(result.Object, plotAvarage, graphType);
            return new MyResult<IEnumerable<DimmensionResult>> { Success = true };
        }
        /// <summary>
        /// Reads the C++ solver's JSON format instead of the JsonManager one and always draws the
        /// Convergation graph type.
        /// </summary>
        public MyResult<IEnumerable<DimmensionResult>> LoadJsonAndExportCppConvergationGraphs(bool plotAvarage, string srcPath)
        {
            var result = LoadSolutionsFromCppJson(srcPath);
            if (!result.Success)
                return result;

            _graphExportManager.ExportGraphs(result.Object, plotAvarage, GraphType.Convergation);
            return new MyResult<IEnumerable<DimmensionResult>> { Success = true };
        }
        /// <summary>
        /// Loads every file in dirPath whose name ends with ".json", case-sensitively and without
        /// subfolders, merging entries of the same dimension across files. The first failing file
        /// aborts the whole run, so nothing is exported. The PDF exporter gets a temp.txt path
        /// inside dirPath with Custom mode. Unlike the other loaders, the success result carries
        /// the extended data.
        /// </summary>
        public MyResult<IEnumerable<DimmensionResult>> LoadAllDataFromDirAndExportTex(string dirPath)
        {
            var dimmensionResultList = new List<DimmensionResult>();
            var paths = Directory.GetFiles(dirPath);
            foreach (var path in paths.Where(x => x.EndsWith(".json")))
            {
                // No zip name is passed; a failed load returns its own result.
                var result = _jsonManager.LoadDimmensionSolutionsFromJson(path, null, false);
                if (!result.Success)
                    return result;
                MergeDimmensionResults(dimmensionResultList, result.Object.ToList());
            }
            var extended = ExtendData(dimmensionResultList, false);
            _pdfExportManager.ExportComparisonResults(Path.Combine(dirPath, "temp.txt"), TexFileName, ComparisonDirectoryMode.Custom, extended);
            return new MyResult<IEnumerable<DimmensionResult>> { Success = true , Object = extended};
        }
        /// <summary>
        /// Merges each source entry into the first dst entry with the same Dimmensions via
        /// DimmensionResult.Merge, or appends the source object itself when none exists. Example:
        /// dst holds 10D, src holds 10D and 20D, so 10D is merged and 20D appended. Duplicates
        /// already in dst are left as they are.
        /// </summary>
        public void MergeDimmensionResults(List<DimmensionResult> dst, List<DimmensionResult> src)
        {
            for (int i = 0; i < src.Count; i++)
            {
                var first = dst.FirstOrDefault(x => x.Dimmensions == src[i].Dimmensions);
                if (first != null)
                {
                    DimmensionResult.Merge(first, src[i]);
                }
                else
                {
                    dst.Add(src[i]);
                }
            }
        }

        /// <summary>
        /// Parses the text table, writes a LaTeX comparison named after the source file, then
        /// writes a JSON copy beside it via JsonHelper.SerializeExceptIterationStats. For example
        /// results/30D.txt also produces results/30D.json. A parse failure is returned before
        /// anything is written.
        /// </summary>
        public MyResult<IEnumerable<DimmensionResult>> LoadTxtAndExportDimmensionResult(string srcPath)
        {
            var dimmensionResult = LoadTxtAndParseDimmensionResult(srcPath);

            if (!dimmensionResult.Success)
                return dimmensionResult;

            var fileName = Path.GetFileNameWithoutExtension(srcPath);
            _pdfExportManager.ExportComparisonResults(srcPath, fileName, ComparisonDirectoryMode.Custom, dimmensionResult.Object);
            var dir = Path.GetDirectoryName(srcPath);
            File.WriteAllText(Path.Combine(dir, fileName + ".json"), JsonHelper.SerializeExceptIterationStats(dimmensionResult.Object));
            return dimmensionResult;
        }
        /// <summary>
        /// Expects a name like 30D.txt: the dimension is the base name with every 'D' removed, so
        /// int.Parse throws for names such as run30D.txt. Only one DimmensionResult is built,
        /// holding one SolverResult per header name.
        /// </summary>
        public MyResult<IEnumerable<DimmensionResult>> LoadTxtAndParseDimmensionResult(string srcPath)
        {
            if (!File.Exists(srcPath))
            {
                return new MyResult<IEnumerable<DimmensionResult>> { Success = false, Message = @$"Soubor neexistuje: {srcPath}" };
            }

            var text = File.ReadAllText(srcPath);
            var returnList = new List<DimmensionResult>();
            var lines = text.Replace("\r", "").Split('\n');
            // The header's first space-separated token is skipped; the remaining tokens are the
            // solver names in column order.
            var names = lines[0].Split(' ').Skip(1).ToArray();

            int solverCount = names.Count();
            int iterationsCount = lines.Skip(1).Count();
            var dimmensions = int.Parse(Path.GetFileNameWithoutExtension(srcPath).Replace("D", ""));

            var dimmensionResult = new DimmensionResult(names.Count(), dimmensions);
            // Builds 29 iteration names, "1" followed by "3" through "30", and gives the same list
            // to every SolverResult.
            List<string> iterationNames = new List<string> { "1" };
            for (int i = 3; i <= 30; i++)
            {
                iterationNames.Add(i.ToString());
            }
            for (int i = 0; i < solverCount; i++)
            {
                dimmensionResult.SolverResults[i] = new SolverResult(names[i], names[i], iterationNames, dimmensions);
            }

            int iterationIndex = 0;
            // Each later line is one iteration row. An empty line, such as one left by a final
            // newline, has no cells after the skipped token: it writes nothing but still advances
            // iterationIndex.
            foreach (var item in lines.Skip(1))
            {
                // Each data line is split on single spaces and its first token skipped, like the
                // header; cells[i] goes to solver i by position.
                var cells = item.Split(' ').Skip(1).ToArray();
                for (int i = 0; i < cells.Length; i++)
                {
                    // An iteration entry is created on first use with a single PopulationStats, so
                    // only its MinValue has to be filled.
                    if (dimmensionResult.SolverResults[i].IterationStats[iterationIndex] == null)
                    {
                        dimmensionResult.SolverResults[i].IterationStats[iterationIndex] = new IterationStats() { PopulationStats = new PopulationStats[1] { new PopulationStats() } };
                    }
                    // A cell "1.5±0.2" sets MinValue and the average minimum to 1.5 and the
                    // standard deviation to 0.2.
                    dimmensionResult.SolverResults[i].IterationStats[iterationIndex].PopulationStats[0].MinValue = ParseValue(cells[i]);
                    dimmensionResult.SolverResults[i].AvarageMinimums[iterationIndex] = ParseValue(cells[i]);
                    dimmensionResult.SolverResults[i].StdDevs[iterationIndex] = ParseStdDev(cells[i]);
                }
                iterationIndex++;
            }
            returnList.Add(dimmensionResult);

            return new MyResult<IEnumerable<DimmensionResult>> { Success = true, Object = returnList };
        }
        /// <summary>
        /// Takes the part before '±'; a cell without '±' is parsed whole, and a non-numeric part
        /// throws FormatException.
        /// </summary>
        public double ParseValue(string txt)
        {
            var parts = txt.Split('±');
            // Values use the form "mean±stddev" with '.' or ',' as the decimal separator. ',' becomes
            // '.' and the Unicode minus '−' becomes '-' before parsing in the invariant culture.
            return double.Parse(parts[0].Replace(',', '.').Replace('−', '-'), System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Takes the part after '±'; a cell without '±' has no second part, so indexing throws
        /// IndexOutOfRangeException.
        /// </summary>
        public double ParseStdDev(string txt)
        {
            var parts = txt.Split('±');
            return double.Parse(parts[1].Replace(',', '.').Replace('−', '-'), System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Ranks one dimension's solvers, builds a single LaTeX table and writes it to the bench
        /// set's comparison directory for that dimension, which is created if needed. The
        /// local-time suffix -yyyy-MM-dd--HH-mm-ss keeps saves made in different seconds from
        /// overwriting each other.
        /// </summary>
        public void SaveComparisonResults(DimmensionResult solutions)
        {
            PdfCreator pdfCreator = new PdfCreator();
            var table = pdfCreator.GetPdfTable(RankedDimmensionResult.Create(solutions));
            PdfResult2 pdfResult = PdfResult2.Create(new List<IPdfTable> { table });
            var dir = Settings.GetAndCreateComparisonDirectory(_benchSetType, solutions.Dimmensions);
            var fileName = $"Run{solutions.Dimmensions}D";
            File.WriteAllText(Path.Combine(dir, fileName + DateTime.Now.ToString("-yyyy-MM-dd--HH-mm-ss") + ".tex"), pdfResult.GetText());
        }
        /// <summary>
        /// Deserializes a list of ExtendedSolutionMatrix with Json.NET and turns each one into one
        /// DimmensionResult, in file order. A missing file gives a failed result with the path in
        /// its message.
        /// </summary>
        private MyResult<IEnumerable<DimmensionResult>> LoadSolutionsFromCppJson(string path)
        {
            if (!File.Exists(path))
            {
                return new MyResult<IEnumerable<DimmensionResult>> { Success = false, Message = @$"Soubor neexistuje: {path}" };
            }

            var text = File.ReadAllText(path);
            var matrices = JsonConvert.DeserializeObject<List<ExtendedSolutionMatrix>>(text);

            List<DimmensionResult> dimmensionResults = new List<DimmensionResult>();
            foreach (var item in matrices)
            {
                dimmensionResults.Add(item.ToDimmensionResult());
            }

            return new MyResult<IEnumerable<DimmensionResult>> { Success = true , Object = dimmensionResults};
            
        }
        /// <summary>
        /// Renders through the graph exporter into a new bitmap of the given size; PlotToGraphics
        /// below draws onto a Graphics owned by the caller instead.
        /// </summary>
        public Bitmap PlotToBitmap(int width, int height, IEnumerable<IFunctionSolution> solutions, bool plotAvarage, GraphType graphType)
        {
            return _graphExportManager.PlotToBitmap(width, height, solutions, plotAvarage, graphType);
        }
        public void PlotToGraphics(Graphics g, int width, int height, IEnumerable<IFunctionSolution> solutions, bool plotAvarage, GraphType graphType)
        {
            _graphExportManager.PlotToGraphics(g, width, height, solutions, plotAvarage, graphType);
        }
    }
}

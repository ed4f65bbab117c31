/*
 * Calls the window's export jobs directly on ExportManager and checks the files they write. Each
 * test gets its own temporary root named with a fresh GUID. SetUp points the CEC comparison, chart
 * and graph folders into that root and sets up a small CEC benchmark: Zakharov only, 10
 * dimensions, 2 runs, FesRatio 100 and 2 threads. TearDown restores EVO and all functions, then
 * deletes the root. SaveRun writes a fresh RunXD result as a JSON summary plus a statistics zip
 * for the JSON-based jobs to read. AssertTexHoldsValuesAndRanks checks a table against a result,
 * and two small subclasses expose the protected axis-label helpers.
 */
using System.Drawing;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Results.Data;
using EvolutionaryComputing.GUI.Export;
using EvolutionaryComputing.GUI.Graph;
using EvolutionaryComputing.Utils;
using Newtonsoft.Json;
using NUnit.Framework;

namespace EvolutionaryComputing.UnitTests
{
    /// <summary>
    /// The window's jobs, called on ExportManager as Form1 calls them, on results of small CEC
    /// runs (Zakharov, 10D) that the tests make.
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// A separate folder per test, so output from one test is never counted by another; it is
        /// deleted in TearDown.
        /// </summary>
        private string _root;

        [SetUp]
        public void Setup()
        {
            _root = Path.Combine(Path.GetTempPath(), "ExportTests" + Guid.NewGuid().ToString("N"));
            Settings.InputDataPath = Path.Combine(TestContext.CurrentContext.TestDirectory, "input_data");
            Settings.ComparisonsPathCEC = Path.Combine(_root, "Comparisons");
            Settings.ChartsPathCEC = Path.Combine(_root, "Charts");
            Settings.GraphsPathCEC = Path.Combine(_root, "Graphs");
            Settings.BenchSetType = BenchSetType.CEC;
            // With a single function, AvarageMinimums[0] refers to Zakharov and the graph files
            // are named Zakharov.png.
            Settings.FunctionsCount = FunctionsCountMode.Single;
            Settings.SelectedFunctionName = "Zakharov";
            Settings.DimmensionsList = new[] { 10 };
            Settings.Iterations = 2;
            Settings.FesRatio = 100;
            Settings.ThreadsCount = 2;
        }

        [TearDown]
        public void TearDown()
        {
            Settings.BenchSetType = BenchSetType.EVO;
            Settings.FunctionsCount = FunctionsCountMode.All;
            // Some tests never write anything, so the root may not exist.
            if (Directory.Exists(_root))
                Directory.Delete(_root, true);
        }

        /// <summary>
        /// Saves a small run as the benchmark export does (summary JSON and statistics zip).
        /// </summary>
        private string SaveRun(string fileName, out DimmensionResult result)
        {
            result = new Benchmark().RunXD(10);
            var filePath = Path.Combine(_root, fileName + ".json");
            // Ensures the folder exists before the save writes the summary and its zip.
            Directory.CreateDirectory(_root);
            // Later loads look for the zip under the same base name, beside the JSON (for example
            // 10D.json and 10D.zip).
            new JsonManager().SaveResultsToJSON(new[] { result }, filePath, fileName);
            return filePath;
        }

        private static void AssertTexHoldsValuesAndRanks(string texPath, DimmensionResult result)
        {
            var tex = File.ReadAllText(texPath);
            foreach (var solverResult in result.SolverResults)
            {
                // Each solver must head a two-column group in the table.
                StringAssert.Contains("\\multicolumn{2}{|c|}{" + solverResult.SolverName + "}", tex);
                // The same formatter the export uses, so the average must appear in exactly this
                // text.
                StringAssert.Contains(DoubleUtils.ToLatexString(solverResult.AvarageMinimums[0]), tex);
            }
            // Both the average-rank row and the Friedman text must be present.
            StringAssert.Contains("Průměrný rank", tex);
            StringAssert.Contains("Friedman", tex);
        }

        /// <summary>
        /// Returns 0 for a missing folder instead of throwing; subfolders are searched too.
        /// </summary>
        private int CountFiles(string dir, string pattern) => Directory.Exists(dir) ? Directory.GetFiles(dir, pattern, SearchOption.AllDirectories).Length : 0;

        [Test]
        public void BenchmarkExportsTablesJsonChartsAndGraphs()
        {
            new Benchmark().RunAllInThreads(new ExportManager());

            // Single fails if the table is missing or written more than once anywhere under the
            // comparisons folder.
            var tex = Directory.GetFiles(Settings.ComparisonsPathCEC, "RunAllD.tex", SearchOption.AllDirectories).Single();
            var json = Directory.GetFiles(Settings.ComparisonsPathCEC, "RunAllD.json", SearchOption.AllDirectories).Single();
            Assert.IsTrue(File.Exists(Path.ChangeExtension(json, ".zip")));
            // The JSON holds one DimmensionResult per dimension; with DimmensionsList = {10} there
            // is exactly one.
            var result = JsonConvert.DeserializeObject<List<DimmensionResult>>(File.ReadAllText(json)).Single();
            Assert.AreEqual(5, result.SolverResults.Length);
            AssertTexHoldsValuesAndRanks(tex, result);
            // One PNG per run plus the two averages, for each solver.
            Assert.AreEqual(5 * (4 + 2), CountFiles(Settings.ChartsPathCEC, "*.png"));
            foreach (var graphType in new[] { GraphType.Best, GraphType.Last, GraphType.Average, GraphType.Median, GraphType.Worst })
            {
                // For each graph type, the folders with that name must hold one Zakharov.png per
                // solver in total, 5 in all.
                Assert.AreEqual(5, Directory.GetDirectories(Settings.GraphsPathCEC, graphType.ToString(), SearchOption.AllDirectories)
                    .Sum(x => CountFiles(x, "Zakharov.png")), graphType.ToString());
            }
        }

        [Test]
        public void LatexFromJson()
        {
            var filePath = SaveRun("10D", out var result);
            Assert.IsTrue(new ExportManager().LoadJsonAndExportComparisonLatex(filePath).Success);
            // The table is expected beside the input JSON in the root, not in the comparisons
            // folder.
            AssertTexHoldsValuesAndRanks(Path.Combine(_root, "RunAllD.tex"), result);
        }

        [Test]
        public void ChartsAndGraphsFromJson()
        {
            var filePath = SaveRun("10D", out _);
            var exportManager = new ExportManager();
            Assert.IsTrue(exportManager.LoadJsonAndExportCharts(filePath).Success);
            Assert.AreEqual(5 * (2 + 2), CountFiles(Settings.ChartsPathCEC, "*.png"));

            Assert.IsTrue(exportManager.LoadJsonAndExportGraphs(filePath, true, GraphType.Diversity).Success);
            // With averaging on, the Diversity folders hold one PNG per solver.
            Assert.AreEqual(5, Directory.GetDirectories(Settings.GraphsPathCEC, "Diversity", SearchOption.AllDirectories).Sum(x => CountFiles(x, "*.png")));
        }

        [Test]
        public void ConvergationGraphsFromCppJson()
        {
            Directory.CreateDirectory(_root);
            var filePath = Path.Combine(_root, "cpp.json");
            // A handwritten result: one dimension, function f1, solvers A and B, each with one run
            // of four convergence values.
            File.WriteAllText(filePath, "[{\"Dimmensions\":10,\"FunctionNames\":[\"f1\"],\"SolverNames\":[\"A\",\"B\"],\"Width\":2,\"Height\":1,"
                + "\"AvarageMinimums\":[1.0,2.0],\"IterationStats\":[{\"PopulationStats\":[{\"ConvergationValues\":[5,4,3,1]}]},"
                + "{\"PopulationStats\":[{\"ConvergationValues\":[6,5,4,2]}]}]}]");

            Assert.IsTrue(new ExportManager().LoadJsonAndExportCppConvergationGraphs(false, filePath).Success);
            // One f1.png per solver, 2 in total.
            Assert.AreEqual(2, Directory.GetDirectories(Settings.GraphsPathCEC, "Convergation", SearchOption.AllDirectories).Sum(x => CountFiles(x, "f1.png")));
        }

        /// <summary>
        /// Cells are "mean±std" with '.' or ',' and the Unicode minus, in any culture.
        /// </summary>
        [Test]
        public void TxtToLatexAndJson()
        {
            Directory.CreateDirectory(_root);
            var filePath = Path.Combine(_root, "10D.txt");
            // The first row is the header: a label, then the solver names. Each later row holds a
            // function name and one "mean±std" cell per solver; "−2,5" uses both the Unicode minus
            // and a decimal comma.
            File.WriteAllText(filePath, "F PSO SPSO\nf1 1.5±0.25 −2,5±1\nf3 3±0 4.125±0.5\n");

            var result = new ExportManager().LoadTxtAndExportDimmensionResult(filePath);

            Assert.IsTrue(result.Success);
            // The parsed result is also written as 10D.json next to the text file.
            var loaded = JsonConvert.DeserializeObject<List<DimmensionResult>>(File.ReadAllText(Path.Combine(_root, "10D.json"))).Single();
            Assert.AreEqual(10, loaded.Dimmensions);
            CollectionAssert.AreEqual(new[] { "PSO", "SPSO" }, loaded.SolverResults.Select(x => x.SolverName));
            // Only the first two entries, one per table row, are compared.
            Assert.AreEqual(new[] { 1.5, 3 }, loaded.SolverResults[0].AvarageMinimums.Take(2));
            Assert.AreEqual(new[] { -2.5, 4.125 }, loaded.SolverResults[1].AvarageMinimums.Take(2));
            Assert.AreEqual(new[] { 0.25, 0 }, loaded.SolverResults[0].StdDevs.Take(2));
            StringAssert.Contains(DoubleUtils.ToLatexString(4.125), File.ReadAllText(Path.Combine(_root, "10D.tex")));
        }

        /// <summary>
        /// Two files of one dimension go into one table; a solver in both counts their runs
        /// together, the others are added.
        /// </summary>
        [Test]
        public void MergeFolderIntoOneLatex()
        {
            // Writes a.json and a.zip into the root.
            SaveRun("a", out var first);
            var exportManager = new ExportManager();
            // Writes a second file holding only PSO into the same folder, so the merge sees two
            // files of the same dimension.
            exportManager.LoadDataAndExtractSelectedAlgoritmResult(Path.Combine(_root, "a.json"), "PSO", false);

            var result = exportManager.LoadAllDataFromDirAndExportTex(_root);

            // The merge returns one result per dimension, and only 10D is present.
            var merged = result.Object.Single();
            CollectionAssert.AreEqual(first.SolverResults.Select(x => x.SolverName), merged.SolverResults.Select(x => x.SolverName));
            // PSO's runs from both files are the same runs counted twice, so its mean must equal
            // the original to a relative 1e-9.
            Assert.AreEqual(first.SolverResults[0].AvarageMinimums[0], merged.SolverResults[0].AvarageMinimums[0], 1e-9 * Math.Abs(first.SolverResults[0].AvarageMinimums[0]));
            AssertTexHoldsValuesAndRanks(Path.Combine(_root, "RunAllD.tex"), merged);
        }

        /// <summary>
        /// A second save under the same name replaces both the summary and its statistics.
        /// </summary>
        [Test]
        public void SavingTwiceKeepsSummaryAndStatisticsTogether()
        {
            SaveRun("10D", out _);
            // The second save uses the same name, overwriting 10D.json and 10D.zip.
            var filePath = SaveRun("10D", out var second);

            var loaded = new JsonManager().LoadDimmensionSolutionsFromJson(filePath, "10D.zip").Object.Single();
            Assert.AreEqual(second.SolverResults[0].AvarageMinimums, loaded.SolverResults[0].AvarageMinimums);
            // The per-run minimums come from the zip, so they must match the second run too.
            Assert.AreEqual(second.SolverResults[0].IterationStats[0].PopulationStats.Select(x => x.MinValue),
                loaded.SolverResults[0].IterationStats[0].PopulationStats.Select(x => x.MinValue));
        }

        [Test]
        public void ExtractionKeepsNamedSolvers()
        {
            var filePath = SaveRun("10D", out var result);

            // The names are given in a different order from the result's; the solver data flag is
            // on, so per-run statistics are kept.
            Assert.IsTrue(new ExportManager().LoadDataAndExtractSelectedAlgoritmResult(filePath, "SPSO,PSO", true).Success);

            // The output files are named after the names text as given.
            var extracted = new JsonManager().LoadDimmensionSolutionsFromJson(Path.Combine(_root, "SPSO,PSO.json"), "SPSO,PSO.zip").Object.Single();
            // The extracted solvers keep the result's order, not the order of the names given.
            CollectionAssert.AreEqual(new[] { "PSO", "SPSO" }, extracted.SolverResults.Select(x => x.SolverName));
            // Index 4 of the full result is SPSO, the fifth solver in the benchmark's order.
            Assert.AreEqual(result.SolverResults[4].AvarageMinimums, extracted.SolverResults[1].AvarageMinimums);
            Assert.AreEqual(Settings.Iterations, extracted.SolverResults[1].IterationStats[0].PopulationStats.Length);
        }

        [Test]
        public void MissingInputFileGivesItsMessage()
        {
            var missing = Path.Combine(_root, "missing.json");
            var exportManager = new ExportManager();
            // Each of these loaders must return a failed result that names the missing path,
            // rather than throw.
            foreach (var result in new[] { exportManager.LoadJsonAndExportComparisonLatex(missing), exportManager.LoadTxtAndExportDimmensionResult(missing),
                exportManager.LoadJsonAndExportCppConvergationGraphs(false, missing) })
            {
                Assert.IsFalse(result.Success);
                StringAssert.Contains(missing, result.Message);
            }

            // A summary whose statistics zip is not there, as when statistics saving was off.
            var filePath = SaveRun("10D", out _);
            // Removing the zip leaves a summary whose statistics cannot be loaded.
            File.Delete(Path.Combine(_root, "10D.zip"));
            var noZip = exportManager.LoadJsonAndExportComparisonLatex(filePath);
            Assert.IsFalse(noZip.Success);
            StringAssert.Contains(Path.Combine(_root, "10D.zip"), noZip.Message);
        }

        private class Labels : GraphCreatorBase
        {
            /// <summary>
            /// Exposes the protected GetLabels of GraphCreatorBase.
            /// </summary>
            public string[] Get(int from, int to, int count) => GetLabels(from, to, count);
        }

        private class LabelsWithValue : GraphInfoCreator
        {
            /// <summary>
            /// Exposes the protected GetLabels of GraphInfoCreator, keeping only the numeric value
            /// of each label.
            /// </summary>
            public IEnumerable<double> Get(int from, int to, int anotherValue, int count) => GetLabels(from, to, anotherValue, count).Select(x => x.Value);
        }

        /// <summary>
        /// Axis labels over a range that the label count does not divide end at the range's end.
        /// </summary>
        [Test]
        public void LabelsOverRangeNotDivisibleByCount()
        {
            // With a step of 10 / 4 = 2.5, the expected labels are i × 10 / 4 truncated, for i =
            // 0..4.
            CollectionAssert.AreEqual(new[] { "0", "2", "5", "7", "10" }, new Labels().Get(0, 10, 4));
            // The extra value 3 appears among the same ticks, in order.
            CollectionAssert.AreEqual(new[] { 0, 2, 3, 5, 7, 10 }, new LabelsWithValue().Get(0, 10, 3, 4));
        }

        /// <summary>
        /// The window draws GraphTester's samples through PlotToGraphics; each leaves coloured
        /// line pixels beside the black axes and text.
        /// </summary>
        [Test]
        public void SampleGraphsAreDrawn()
        {
            var samples = new List<IFunctionSolution>();
            var tester = new GraphTester();
            // Samples are collected through List.Add, which takes the place of the window's
            // ShowSample callback.
            tester.Example1(samples.Add);
            tester.Gaus(samples.Add);
            tester.TestCLPc(samples.Add, 50);
            var exportManager = new ExportManager();
            foreach (var sample in samples)
            {
                // The bitmap is wider than the 600 pixels passed as the plot width, leaving room
                // for the labels as the window's panel does.
                using (var bitmap = new Bitmap(800, 400))
                using (var g = Graphics.FromImage(bitmap))
                {
                    exportManager.PlotToGraphics(g, 600, 400, new[] { sample }, false, GraphType.Convergation);
                    int coloured = 0;
                    // Checks every other pixel along each axis, one pixel in four.
                    for (int x = 0; x < bitmap.Width; x += 2)
                        for (int y = 0; y < bitmap.Height; y += 2)
                        {
                            var pixel = bitmap.GetPixel(x, y);
                            // Reddish pixels count as line pixels; black axes and text fail the R
                            // > 150 test.
                            if (pixel.R > 150 && pixel.G < 120)
                                coloured++;
                        }
                    Assert.That(coloured, Is.GreaterThan(20));
                }
                // The bitmap variant must also produce an image for the same arguments.
                Assert.IsNotNull(exportManager.PlotToBitmap(600, 400, new[] { sample }, false, GraphType.Convergation));
            }
        }
    }
}

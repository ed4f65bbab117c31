/*
 * Renders solver benchmark results as PNG charts and writes them into a folder tree built from
 * settings, dimension count, solver name, measure type and graph type. The export methods walk
 * dimensions, solvers and functions and create directories before writing. They then pick a value
 * series per run by graph type, reduce it to the plot width through GraphUtils, and pass it to one
 * shared GraphCreator. Particle statistics and the combined LowCount and CDL views stack several
 * sub-graphs in one image. Those paths set YLabelsCount on the shared plotter, and the value stays
 * for later plots by the same manager.
 */
using EvolutionaryComputing.Data.Data.Stats;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Graph;
using EvolutionaryComputing.Data.Results.Data;
using EvolutionaryComputing.Data.Results.Stats;
using EvolutionaryComputing.GUI.Graph;
using EvolutionaryComputing.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace EvolutionaryComputing.GUI.Export
{


    public class GraphExportManager
    {

        BenchSetType _benchSetType;

        /// <summary>
        /// Default image size for exported charts is 1000 by 500 pixels; particle-stat images keep
        /// the width and use 800 pixels of height, split among their sub-graphs.
        /// </summary>
        int _width = 1000;
        int _height = 500;
        int _particleStatsHeight = 800;

        /// <summary>
        /// One plotter serves every method, so changes to its GraphSettings, such as YLabelsCount,
        /// carry over to later plots.
        /// </summary>
        GraphCreator _plotter = new GraphCreator();

        /// <summary>
        /// IterationsToSkip is dropped from the start of long series in GetDataInfos; ClampRatio is
        /// passed to every clamping call into GraphUtils.
        /// </summary>
        int IterationsToSkip = 50;
        double ClampRatio = 0.85;

        public GraphExportManager()
        {
            _benchSetType = Settings.BenchSetType;
        }

        public void ExportGraphs(IEnumerable<DimmensionResult> solutionsForEachDimmension, bool plotAvarage, GraphType graphType)
        {
            // Each dimension gets its own directory branch, so the same solver and function names
            // can repeat across dimensions without clashing.
            foreach (DimmensionResult dimmensionResult in solutionsForEachDimmension)
            {


                // Solver names keep the order of SolverResults, so index i below selects the same
                // solver in both. The function list comes from the first solver only, and every
                // solver's IterationStats[j] is read by that same function index.
                string[] solverNames = dimmensionResult.SolverResults.Select(x => x.SolverName).ToArray();

                SolverResult firstResult = dimmensionResult.SolverResults[0];
                string[] functionNames = firstResult.FunctionNames;


                // Directories are created before any file is written, since Bitmap.Save needs the
                // target folder to exist.
                CreateGraphDirectories(solverNames, functionNames, dimmensionResult.Dimmensions, graphType);

                for (int i = 0; i < solverNames.Length; i++)
                {
                    string solverDir = GetGraphSolverDir(solverNames[i], dimmensionResult.Dimmensions, graphType);
                    for (int j = 0; j < functionNames.Length; j++)
                    {
                        // Writes one PNG per solver and function, named after the function, into
                        // that solver's graph-type folder.
                        ExportGraph(solverDir, functionNames[j], dimmensionResult.SolverResults[i].IterationStats[j], plotAvarage, graphType);
                    }
                }
            }
        }


        public void ExportParticleStats(IEnumerable<DimmensionResult> solutionsForEachDimmension)
        {
            // Same walk as ExportGraphs, but with the graph type fixed, so CreateGraphDirectories
            // also makes one subfolder per function for the per-particle images.
            GraphType graphType = GraphType.ParticleStats;
            foreach (DimmensionResult dimmensionResult in solutionsForEachDimmension)
            {



                string[] solverNames = dimmensionResult.SolverResults.Select(x => x.SolverName).ToArray();

                SolverResult firstResult = dimmensionResult.SolverResults[0];
                string[] functionNames = firstResult.FunctionNames;


                CreateGraphDirectories(solverNames, functionNames, dimmensionResult.Dimmensions, graphType);

                for (int i = 0; i < solverNames.Length; i++)
                {
                    for (int j = 0; j < functionNames.Length; j++)
                    {


                        IterationStats iterationStats = dimmensionResult.SolverResults[i].IterationStats[j];
                        string functionDir = GetGraphFunctionDir(solverNames[i], functionNames[j], dimmensionResult.Dimmensions, graphType);
                        // Each PopulationStats entry is one run. The break after the particle loop
                        // ends this loop after the first run, so only run 0's particles are
                        // exported, one file per particle.
                        for (int iteraionIdx = 0; iteraionIdx < iterationStats.PopulationStats.Length; iteraionIdx++)
                        {
                            var populationSats = iterationStats.PopulationStats[iteraionIdx];
                            for (int particleIdx = 0; particleIdx < populationSats.ParticleStats.Length; particleIdx++)
                            {
                                ExportParticleStats(functionDir, populationSats.ParticleStats[particleIdx], iteraionIdx, particleIdx);
                            }
                            break;
                        }
                    }
                }
            }
        }


        public void ExportGraph(string solverName, string functionName, int dims, IEnumerable<IFunctionSolution> solutions, bool plotAvarage, GraphType graphType)
        {
            // Wraps the single names in arrays so the directory setup used by the batch export
            // also serves one chart.
            CreateGraphDirectories(new string[] { solverName }, new string[] { functionName }, dims, graphType);
            ExportGraph(GetGraphSolverDir(solverName, dims, graphType), functionName, solutions, plotAvarage, graphType);
        }

        void ExportGraph(string solverDir, string functionName, IEnumerable<IFunctionSolution> solutions, bool plotAvarage, GraphType graphType)
        {
            using Bitmap bitmap = PlotToBitmap(_width, _height, solutions, plotAvarage, graphType);
            string fileName = functionName + ".png";
            // The file is named after the function, so a repeated export overwrites the earlier
            // chart. No solutions give no bitmap and no file.
            bitmap?.Save(Path.Combine(solverDir, fileName), ImageFormat.Png);
        }

        void ExportGraph(string solverDir, string functionName, IterationStats iterationStats, bool plotAvarage, GraphType graphType)
        {
            using Bitmap bitmap = PlotToBitmap(_width, _height, iterationStats, plotAvarage, graphType);
            // The IterationStats overload of PlotToBitmap answers a null or empty series with a
            // blank bitmap of the requested size, so a file is written for that case too.
            string fileName = functionName + ".png";
            bitmap.Save(Path.Combine(solverDir, fileName), ImageFormat.Png);
        }

        void ExportParticleStats(string functionDir, ParticleStats particleStats, int iterationIndex, int particleIndex)
        {
            using Bitmap bitmap = PlotParticleStats(_width, _particleStatsHeight, particleStats);
            // Files are named by particle index alone, such as 0.png and 1.png, inside the
            // function's folder; the iteration index does not enter the name.
            string fileName = particleIndex.ToString() + ".png";
            bitmap.Save(Path.Combine(functionDir, fileName), ImageFormat.Png);
        }

        public Bitmap? PlotToBitmap(int innerWidth, int totalHeight, IEnumerable<IFunctionSolution>? solutions, bool plotAvarage, GraphType graphType)
        {
            // Null or empty input yields null rather than an empty image; ExportGraph then skips
            // the save.
            if (solutions == null || !solutions.Any())
                return null;

            var values = GetValues(solutions, graphType);
            var datas = GetDataInfos(innerWidth, values, plotAvarage, out MinMaxAvarageMinimum mMAMinimum);
            // The axis captions are Czech for iteration and value, and every chart this class
            // draws uses the same pair.
            return _plotter.PlotToBitmap(innerWidth, totalHeight, datas, mMAMinimum, "Iterace", "Hodnota");
        }

        /// <summary>
        /// Turns raw series into plot-ready DataInfo lines and reports the range the axes are
        /// scaled to. All series are taken to be as long as the first, whose length sets the step
        /// and the skip.
        /// </summary>
        private IEnumerable<DataInfo> GetDataInfos(int innerWidth, IEnumerable<double[]> values, bool plotAvarage, out MinMaxAvarageMinimum mMAMinimum)
        {
            IEnumerable<DataInfo> datas = null;
            // For 5000 iterations at 1000 pixels wide, valuesCount exceeds the width, so skip is
            // 50 and GetNStep gives a step of 5.
            int valuesCount = values.FirstOrDefault().Length;
            // Only runs longer than the plot is wide skip their first iterations, so short series
            // such as GraphTester's samples are drawn whole.
            int skip = valuesCount > innerWidth ? IterationsToSkip : 0;
            if (plotAvarage)
            {
                // In averaging mode all runs collapse into one averaged line. Otherwise each run
                // is drawn as its own clamped line. Both modes skip the first iterations.
                DataInfo dataInfo = GraphUtils.GetAvarages(values, GetNStep(innerWidth, valuesCount), skip);
                datas = new List<DataInfo>() { dataInfo };
                mMAMinimum = GraphUtils.GetMinMaxAvarageMin(dataInfo);
            }
            else
            {
                // Each run stays a separate line, clamped with ClampRatio; the range is taken over
                // all lines together so they share one axis.
                datas = GraphUtils.GetDataInfos(values, GetNStep(innerWidth, valuesCount), skip, false, ClampRatio);
                mMAMinimum = GraphUtils.GetMinMaxAvarageMin(datas);
            }
            return datas;
        }

        /// <summary>
        /// Only convergence, diversity and low-count series are read from IFunctionSolution; any
        /// other graph type gives an empty sequence.
        /// </summary>
        private IEnumerable<double[]> GetValues(IEnumerable<IFunctionSolution> solutions, GraphType graphType)
        {
            switch (graphType)
            {
                case GraphType.Convergation:
                    return solutions.Select(x => x.PopulationStats.ConvergationValues);
                case GraphType.Diversity:
                    return solutions.Select(x => x.PopulationStats.DiversityValues);
                case GraphType.LowCount:
                    return solutions.Select(x => x.PopulationStats.LowCount);
                default:
                    return Enumerable.Empty<double[]>();
            }
        }

        /// <summary>
        /// Runs are the entries of PopulationStats. The single-run and average types return a
        /// sequence holding one array, so GetDataInfos draws one line.
        /// </summary>
        private IEnumerable<double[]> GetValues(IterationStats iterationStats, GraphType graphType)
        {
            switch (graphType)
            {
                case GraphType.Convergation:
                    return iterationStats.PopulationStats.Select(x => x.ConvergationValues);
                case GraphType.Diversity:
                    return iterationStats.PopulationStats.Select(x => x.DiversityValues);
                case GraphType.LowCount:
                    return iterationStats.PopulationStats.Select(x => x.LowCount);
                case GraphType.LowCount2:
                    return iterationStats.PopulationStats.Select(x => x.LowCount2);
                // The convergence of one run chosen by its final best value, of the last run, or
                // the mean of all runs.
                case GraphType.Best:
                    return iterationStats.PopulationStats.OrderBy(x => x.MinValue).Take(1).Select(x => x.ConvergationValues);
                // Median sorts runs by MinValue and skips half the count: for 5 runs it skips 2
                // and takes the third smallest; for 4 runs it also skips 2, taking the upper of
                // the two middle runs.
                case GraphType.Median:
                    return iterationStats.PopulationStats.OrderBy(x => x.MinValue).Skip(iterationStats.PopulationStats.Length / 2).Take(1).Select(x => x.ConvergationValues);
                case GraphType.Worst:
                    return iterationStats.PopulationStats.OrderByDescending(x => x.MinValue).Take(1).Select(x => x.ConvergationValues);
                case GraphType.Last:
                    // Skipping Length minus 1 runs leaves only the final one.
                    return iterationStats.PopulationStats.Skip(iterationStats.PopulationStats.Length - 1).Select(x => x.ConvergationValues);
                case GraphType.Average:
                    // Averaging with step 1 and no skip keeps every iteration; the resulting
                    // Values array is wrapped so the caller sees one series.
                    return new[] { GraphUtils.GetAvarages(iterationStats.PopulationStats.Select(x => x.ConvergationValues), 1, 0).Values };
                default:
                    return Enumerable.Empty<double[]>();
            }
        }

        public Bitmap? PlotToBitmap(int innerWidth, int totalHeight, IterationStats? iterationStats, bool plotAvarage, GraphType graphType)
        {
            // The two combined types bypass GetValues and GetDataInfos and stack sub-graphs
            // instead; CDL is drawn at twice the requested height, so 500 becomes 1000.
            if (graphType == GraphType.LowCount_2)
            {
                return ExportLowCountAndLowCount2(innerWidth, totalHeight, iterationStats);
            }
            else if (graphType == GraphType.CDL)
            {
                return ExportConvergationAndDiversityAndLowCount(innerWidth, totalHeight * 2, iterationStats);
            }
            else
            {
                var values = GetValues(iterationStats, graphType);
                // Any run with a null or empty series gives a blank bitmap of the requested size
                // instead of a chart.
                if (values.Any(x => x == null || x.Length == 0))
                    return new Bitmap(innerWidth, totalHeight);
                var datas = GetDataInfos(innerWidth, values, plotAvarage, out MinMaxAvarageMinimum mMAMinimum);
                return _plotter.PlotToBitmap(innerWidth, totalHeight, datas, mMAMinimum, "Iterace", "Hodnota");
            }




        }

        public Bitmap PlotParticleStats(int innerWidth, int totalHeight, ParticleStats particleStats)
        {

            // Only the unlimited statistics are drawn in the particle image.
            UnlimitedParticleStats stats = particleStats.UnlimitedStats;

            // With nine sub-graphs the Y axis gets five labels per band, and the setting stays on
            // the shared plotter afterwards.
            int graphs = 9;
            if (graphs > 3)
            {
                _plotter.GraphSettings.YLabelsCount = 5;
            }
            else
            {
                _plotter.GraphSettings.YLabelsCount = 10;
            }
            // Each of the nine sub-graphs gets an equal integer share of the total height. For
            // example, 800 / 9 gives 88 pixels per band.
            int height = totalHeight / graphs;
            // Each zero entry in NoUpdatesCount is counted as one gBest improvement. That total
            // appears in the first caption and divides the sums in AddAvarageAndMaxLabel.
            int updates = stats.NoUpdatesCount.Count(x => x == 0);
            SubGraphInfo dataNoupdate = GetSubGraphInfo(innerWidth, height, ValueSelectionType.Single, false, 0, stats.NoUpdatesCount, new List<string>() { "Počet ohodnocení bez zlepšení gBest v řadě", $"Celkový počet zlepšení gBest = {updates}" }, false);

            // The four gBest and pBest change series use Max selection with clamping; the
            // distance, speed and IsLow series use averaging without clamping.
            SubGraphInfo gBestValues = GetSubGraphInfo(innerWidth, height, ValueSelectionType.Max, true, 0, stats.GBestValueUpdates, new List<string>() { "Změna hodnoty gBest" }, false);
            SubGraphInfo gBestPosition = GetSubGraphInfo(innerWidth, height, ValueSelectionType.Max, true, 0, stats.GBestPositionUpdates, new List<string>() { "Změna pozice gBest" }, false);
            SubGraphInfo pBestValues = GetSubGraphInfo(innerWidth, height, ValueSelectionType.Max, true, 0, stats.PBestValueUpdates, new List<string>() { "Změna hodnoty pBest" }, false);
            SubGraphInfo pBestPosition = GetSubGraphInfo(innerWidth, height, ValueSelectionType.Max, true, 0, stats.PBestPositionUpdates, new List<string>() { "Změna pozice pBest" }, false);
            // Centroid and gBest distances share one band as series 0 and series 1.
            SubGraphInfo cdInfo = GetSubGraphInfo(innerWidth, height, ValueSelectionType.Avarage, false, 0, stats.CenterDistances, stats.GBestDistances, new List<string>() { "Vzdálenost od těžiště" }, new List<string>() { "Vzdálenost od gBest" }, false);
            SubGraphInfo speedValues = GetSubGraphInfo(innerWidth, height, ValueSelectionType.Avarage, false, 0, stats.SpeedValues, new List<string>() { "Rychlost" }, false);
            // The same speed series is drawn a second time with its first 200 iterations skipped.
            SubGraphInfo speedValues2 = GetSubGraphInfo(innerWidth, height, ValueSelectionType.Avarage, false, 200, stats.SpeedValues, new List<string>() { "Rychlost" }, false);
            SubGraphInfo isLow = GetSubGraphInfo(innerWidth, height, ValueSelectionType.Avarage, false, 0, stats.IsLow, new List<string>() { "Je nevýkonná" }, false);

            // Max and average captions go only on the change and speed bands, not on the
            // no-update, distance or IsLow bands.
            AddAvarageAndMaxLabel(gBestValues, updates);
            AddAvarageAndMaxLabel(gBestPosition, updates);
            AddAvarageAndMaxLabel(pBestValues, updates);
            AddAvarageAndMaxLabel(pBestPosition, updates);
            AddAvarageAndMaxLabel(speedValues, updates);
            AddAvarageAndMaxLabel(speedValues2, updates);

            return _plotter.PlotToBitmap(innerWidth, totalHeight, new List<SubGraphInfo>()
            {
                dataNoupdate,
                gBestValues, gBestPosition, pBestValues, pBestPosition,
                cdInfo,
                speedValues,
                speedValues2,
                isLow
            }, "Iterace", "Hodnota");

        }

        /// <summary>
        /// Adds two captions per series, tied to it by index i: the maximum with the series sum in
        /// brackets, and the average with the sum divided by updatesCount in brackets. For a sum of
        /// 12 and 4 updates, the bracketed value is 3.
        /// </summary>
        private void AddAvarageAndMaxLabel(SubGraphInfo subGraphInfo, int updatesCount)
        {
            int i = 0;
            foreach (DataInfo dInfo in subGraphInfo.DataInfos)
            {
                string maxLabel = $"Maximum = {DoubleUtils.ToGraphString(dInfo.OriginalDataMax)}  ({DoubleUtils.ToGraphString(dInfo.OriginalDataSum)})";
                GraphCaption maxCaption = new GraphCaption(i, maxLabel, true);
                string avarageLabel = $"Průměr = {DoubleUtils.ToGraphString(dInfo.OriginalDataAvarage)} ({DoubleUtils.ToGraphString(dInfo.OriginalDataSum / updatesCount)})";
                GraphCaption avarageCaption = new GraphCaption(i, avarageLabel, true);

                subGraphInfo.Labels.Add(maxCaption);
                subGraphInfo.Labels.Add(avarageCaption);
                i++;
            }
        }

        /// <summary>
        /// Gathers the smallest minimum, the largest maximum and the mean minima and maxima over
        /// all series, then adds only the flagged captions in the order total max, average max,
        /// average min, total min. All captions use series index 0. With no series, count is 0, so
        /// the averages become NaN from 0/0 and totalMin stays at double.MaxValue.
        /// </summary>
        private void AddAvarageAndMaxLabel(SubGraphInfo subGraphInfo, bool addAvarageMin, bool addAvarageMax, bool addTotalMin, bool addTotalMax)
        {
            int i = 0;
            double totalMin = double.MaxValue;
            double totalMax = double.MinValue;
            double avarageMax = 0;
            double avarageMin = 0;
            int count = 0;
            foreach (DataInfo dInfo in subGraphInfo.DataInfos)
            {
                totalMin = Math.Min(totalMin, dInfo.OriginalDataMin);
                totalMax = Math.Max(totalMax, dInfo.OriginalDataMax);
                avarageMin += dInfo.OriginalDataMin;
                avarageMax += dInfo.OriginalDataMax;
                count++;
            }

            GraphCaption totalMaxCaption = new GraphCaption(i, "Absolutní maximum = " + DoubleUtils.ToGraphString(totalMax), false);

            GraphCaption avarageMaxCaption = new GraphCaption(i, "Průměrné maximum = " + DoubleUtils.ToGraphString(avarageMax / count), false);
            GraphCaption avarageMinCaption = new GraphCaption(i, "Průměrné minimum = " + DoubleUtils.ToGraphString(avarageMin / count), false);

            GraphCaption totalMinCaption = new GraphCaption(i, "Absolutní minimum = " + DoubleUtils.ToGraphString(totalMin), false);

            if (addTotalMax)
                subGraphInfo.Labels.Add(totalMaxCaption);

            if (addAvarageMax)
                subGraphInfo.Labels.Add(avarageMaxCaption);


            if (addAvarageMin)
                subGraphInfo.Labels.Add(avarageMinCaption);

            if (addTotalMin)
                subGraphInfo.Labels.Add(totalMinCaption);


            i++;
        }

        /// <summary>
        /// Single-series form: every caption is tied to series 0.
        /// </summary>
        private SubGraphInfo GetSubGraphInfo(int innerWidth, int totalHeight, ValueSelectionType valueSelectionType, bool doClamping, int skip, double[] a, List<string> aLabels, bool dynamicColor)
        {
            var labels = new List<GraphCaption>();
            foreach (string label in aLabels)
            {
                labels.Add(new GraphCaption(0, label, true));
            }

            return GetSubGraphInfo(innerWidth, totalHeight, valueSelectionType, doClamping, skip, new List<double[]>() { a }, labels, dynamicColor);
        }

        /// <summary>
        /// Two-series form: captions from aLabels attach to series 0 and those from bLabels to
        /// series 1.
        /// </summary>
        private SubGraphInfo GetSubGraphInfo(int innerWidth, int totalHeight, ValueSelectionType valueSelectionType, bool doClamping, int skip, double[] a, double[] b, List<string> aLabels, List<string> bLabels, bool dynamicColor)
        {
            var labels = new List<GraphCaption>();
            foreach (string label in aLabels)
            {
                labels.Add(new GraphCaption(0, label, true));
            }
            foreach (string label in bLabels)
            {
                labels.Add(new GraphCaption(1, label, true));
            }

            return GetSubGraphInfo(innerWidth, totalHeight, valueSelectionType, doClamping, skip, new List<double[]>() { a, b }, labels, dynamicColor);
        }

        /// <summary>
        /// Reduces each series, computes one range over all of them, then builds the band's axis
        /// layout at the given band height from the shared plotter settings.
        /// </summary>
        private SubGraphInfo GetSubGraphInfo(int innerWidth, int totalHeight, ValueSelectionType valueSelectionType, bool doClamping, int skip, List<double[]> values, List<GraphCaption> labels, bool dynamicColor)
        {
            IEnumerable<DataInfo> dataInfos = ReduceValues(innerWidth, values, valueSelectionType, doClamping, skip);
            SubGraphInfo subGraphInfo = new SubGraphInfo(dataInfos, GraphUtils.GetMinMaxAvarageMin(dataInfos), labels, dynamicColor);
            subGraphInfo.GraphInfo = new GraphInfoCreator().Create(innerWidth, totalHeight, "Iterace", "Hodnota", _plotter.GraphSettings, subGraphInfo.MinMaxAvarageMinimum);
            return subGraphInfo;
        }

        private IEnumerable<DataInfo> ReduceValues(int innerWidth, IEnumerable<double[]> values, ValueSelectionType valueSelectionType, bool doClamping, int skip)
        {
            List<DataInfo> reducedValues = new List<DataInfo>();
            foreach (var vals in values)
            {
                reducedValues.Add(ReduceValues(innerWidth, vals, valueSelectionType, doClamping, skip));
            }
            return reducedValues;
        }

        /// <summary>
        /// Each series gets its own step from its own length. The selection type chooses among
        /// GraphUtils' averaging, maxing and single-value reducers, and doClamping switches to the
        /// clamping variant with ClampRatio.
        /// </summary>
        private DataInfo ReduceValues(int innerWidth, double[] values, ValueSelectionType valueSelectionType, bool doClamping, int skip)
        {
            int nStep = GetNStep(innerWidth, values.Count());
            if (valueSelectionType == ValueSelectionType.Avarage)
            {
                return doClamping ? GraphUtils.MakeAvaragingAndClamping(values, nStep, skip, ClampRatio) : GraphUtils.MakeAvaraging(values, nStep, skip);
            }
            else if (valueSelectionType == ValueSelectionType.Max)
            {
                return doClamping ? GraphUtils.MakeMaxingAndClamping(values, nStep, skip, ClampRatio) : GraphUtils.MakeMaxing(values, nStep, skip);
            }
            else
                return doClamping ? GraphUtils.MakeSingleAndClamping(values, nStep, skip, ClampRatio) : GraphUtils.MakeSingle(values, nStep, skip);
        }

        /// <summary>
        /// Integer division of length by width, never below 1: 5000 values over 1000 pixels give 5,
        /// 1999 give 1, and 300 give 0, which is raised to 1.
        /// </summary>
        private int GetNStep(int innerWidth, int valuesCount)
        {

            int nStep = Math.Max(1, valuesCount / innerWidth);
            if (nStep > 1 && nStep < 2)
            {
                nStep = 1;
            }
            return nStep;
        }

        private double GetScale(int innerWidth, int valuesCount)
        {
            return 1;
        }
        /// <summary>
        /// Draws what PlotToBitmap draws onto g, from its top left corner; width is the plot's inner
        /// width.
        /// </summary>
        public void PlotToGraphics(Graphics g, int width, int height, IEnumerable<IFunctionSolution> solutions, bool plotAvarage, GraphType graphType)
        {
            if (solutions == null || !solutions.Any())
                return;

            // Empty input leaves g untouched, where the bitmap path returns null.
            var datas = GetDataInfos(width, GetValues(solutions, graphType), plotAvarage, out MinMaxAvarageMinimum mMAMinimum);
            var graphInfo = new GraphInfoCreator().Create(g, width, height, "Iterace", "Hodnota", _plotter.GraphSettings, mMAMinimum);
            // The background is filled first, sized to the layout's expected width and height, and
            // the plot is drawn over it.
            g.FillRectangle(_plotter.GraphSettings.BackGroundColor, 0, 0, graphInfo.ExpectedWidth, graphInfo.ExpectedHeight);
            _plotter.PlotToGraphics(g, datas, graphInfo, mMAMinimum);
        }






        /// <summary>
        /// Solver folders are made for every graph type, and function subfolders only for
        /// ParticleStats, whose images are stored per function.
        /// </summary>
        public void CreateGraphDirectories(IEnumerable<string> solverNames, IEnumerable<string> functionNames, int dimmensions, GraphType graphType)
        {
            foreach (var solverName in solverNames)
            {
                string solverDir = CreateAndGetGraphSolverDir(solverName, dimmensions, graphType);
                if (graphType == GraphType.ParticleStats)
                {
                    foreach (var functionName in functionNames)
                    {
                        CreateAndGetGraphFunctionDir(solverName, functionName, dimmensions, graphType);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the folder if absent and returns its path; CreateDirectory also creates any
        /// missing parent folders.
        /// </summary>
        private string CreateAndGetGraphSolverDir(string solverName, int dimmensions, GraphType graphType)
        {
            string dir = GetGraphSolverDir(solverName, dimmensions, graphType);
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            return dir;
        }

        private string CreateAndGetGraphFunctionDir(string solverName, string functionName, int dimmensions, GraphType graphType)
        {
            string dir = GetGraphFunctionDir(solverName, functionName, dimmensions, graphType);
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            return dir;
        }


        /// <summary>
        /// Folders nest as graphs root for the bench set, execution type, dimension count with a D
        /// suffix, solver, performance measure and graph type; 30 dimensions give 30D. A null
        /// solver becomes an empty string, which Path.Combine omits, so that level disappears.
        /// </summary>
        public string GetGraphSolverDir(string solverName, int dimmensions, GraphType graphType)
        {
            string basePath = GetBasePath();
            return Path.Combine(basePath, Settings.ExecutionType.ToString(), $"{dimmensions}D", solverName ?? "", Settings.PerformanceMesureType.ToString(), graphType.ToString());
        }

        /// <summary>
        /// Same path as GetGraphSolverDir with the function name appended as the last folder.
        /// </summary>
        public string GetGraphFunctionDir(string solverName, string functionName, int dimmensions, GraphType graphType)
        {
            string basePath = GetBasePath();
            return Path.Combine(basePath, Settings.ExecutionType.ToString(), $"{dimmensions}D", solverName ?? "", Settings.PerformanceMesureType.ToString(), graphType.ToString(), functionName);
        }

        /// <summary>
        /// Reads Settings.BenchSetType on each call, so a change in settings redirects later
        /// exports.
        /// </summary>
        private string GetBasePath()
        {
            return Settings.GetGraphsPath(Settings.BenchSetType);
        }

        /// <summary>
        /// Two bands, LowCount then LowCount2, each with one line per run; if any run lacks either
        /// series, a blank bitmap of the requested size is returned.
        /// </summary>
        public Bitmap ExportLowCountAndLowCount2(int innerWidth, int totalHeight, IterationStats iterationStats)
        {
            var lowCountValues = GetValues(iterationStats, GraphType.LowCount).ToList();
            if (lowCountValues.Any(x => x == null || x.Length == 0))
                return new Bitmap(innerWidth, totalHeight);
            var lowCount2Values = GetValues(iterationStats, GraphType.LowCount2).ToList();
            if (lowCount2Values.Any(x => x == null || x.Length == 0))
                return new Bitmap(innerWidth, totalHeight);
            // The height is divided by 6 while two bands are drawn: 500 / 6 gives 83 pixels per
            // band.
            int graphs = 6;
            if (graphs > 3)
            {
                _plotter.GraphSettings.YLabelsCount = 5;
            }
            else
            {
                _plotter.GraphSettings.YLabelsCount = 10;
            }
            int height = totalHeight / graphs;

            // Series pass through the single-value reducer without clamping, and the caption is
            // tied to series 0.
            SubGraphInfo lowCount = GetSubGraphInfo(innerWidth, height, ValueSelectionType.Single, false, 0, lowCountValues, new List<GraphCaption>() { new GraphCaption(0, "LowCount", false) }, false);
            SubGraphInfo lowCount2 = GetSubGraphInfo(innerWidth, height, ValueSelectionType.Single, false, 0, lowCount2Values, new List<GraphCaption>() { new GraphCaption(0, "LowCount2", false) }, false);
            return _plotter.PlotToBitmap(innerWidth, totalHeight, new List<SubGraphInfo>()
            {
                lowCount,
                lowCount2,
            }, "Iterace", "Hodnota");
        }

        /// <summary>
        /// Three bands of convergence, diversity and low-count series, each with one line per run.
        /// A run missing any of the three series gives a blank bitmap.
        /// </summary>
        public Bitmap ExportConvergationAndDiversityAndLowCount(int innerWidth, int totalHeight, IterationStats iterationStats)
        {
            var convergationValues = GetValues(iterationStats, GraphType.Convergation).ToList();
            if (convergationValues.Any(x => x == null || x.Length == 0))
                return new Bitmap(innerWidth, totalHeight);

            var diversityValues = GetValues(iterationStats, GraphType.Diversity).ToList();
            if (diversityValues.Any(x => x == null || x.Length == 0))
                return new Bitmap(innerWidth, totalHeight);

            var lowCountValues = GetValues(iterationStats, GraphType.LowCount).ToList();
            if (lowCountValues.Any(x => x == null || x.Length == 0))
                return new Bitmap(innerWidth, totalHeight);
            int graphs = 6;
            if (graphs > 3)
            {
                _plotter.GraphSettings.YLabelsCount = 5;
            }
            else
            {
                _plotter.GraphSettings.YLabelsCount = 10;
            }
            // PlotToBitmap passes a doubled height, so 500 becomes 1000 and each band gets 1000 /
            // 6 = 166 pixels.
            int height = totalHeight / graphs;

            SubGraphInfo convergation = GetSubGraphInfo(innerWidth, height, ValueSelectionType.Single, false, 0, convergationValues, new List<GraphCaption>() { new GraphCaption(0, "Konvergenční hodnoty", false) }, false);
            SubGraphInfo diveristy = GetSubGraphInfo(innerWidth, height, ValueSelectionType.Single, false, 0, diversityValues, new List<GraphCaption>() { new GraphCaption(0, "Diverzita", false) }, false);
            SubGraphInfo lowCount = GetSubGraphInfo(innerWidth, height, ValueSelectionType.Single, false, 0, lowCountValues, new List<GraphCaption>() { new GraphCaption(0, "Počet nevýkonných částic", false) }, false);



            // Convergence gets the average and absolute minima, diversity gets the average maximum
            // and minimum, and the low-count band gets no extra captions.
            AddAvarageAndMaxLabel(convergation, true, false, true, false);
            AddAvarageAndMaxLabel(diveristy, true, true, false, false);
            AddAvarageAndMaxLabel(lowCount, false, false, false, false);

            return _plotter.PlotToBitmap(innerWidth, totalHeight, new List<SubGraphInfo>()
            {
                convergation,
                diveristy,
                lowCount
            }, "Iterace", "Hodnota");
        }
    }
}

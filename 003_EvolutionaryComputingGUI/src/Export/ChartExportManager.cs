/*
 * Turns benchmark results into PNG bar charts on disk, with one folder per solver and dimension
 * count and a subfolder per function inside it. ExportCharts walks each DimmensionResult and
 * creates the whole folder tree first. Then, for every solver/function pair, it turns the
 * iteration stats into ChartPopulation arrays of per-particle no-update counts. For each pair it
 * writes one numbered image per population and two averaged images. All images share the bitmap
 * size, image format and ChartCreator held in fields, and the charts root folder comes from
 * Settings for the current bench set type.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Results.Data;
using EvolutionaryComputing.Data.Results.Stats;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace EvolutionaryComputing.GUI.Export
{
    public class ChartExportManager
    {
        private BenchSetType _benchSetType;

        /// <summary>
        /// Pixel size of every saved chart; each SaveBarCharts call allocates a fresh bitmap of
        /// this size per image.
        /// </summary>
        private int _width = 900;
        private int _height = 300;

        /// <summary>
        /// One ChartCreator is reused for every image this manager draws.
        /// </summary>
        private ChartCreator _chartCreator = new();

        /// <summary>
        /// Passed to Bitmap.Save only; file names get a ".png" extension independently, so changing
        /// this field alone does not change the extension.
        /// </summary>
        ImageFormat imageFormat = ImageFormat.Png;

        /// <summary>
        /// Tvorba grafu
        /// </summary>
        public ChartExportManager()
        {
            _benchSetType = Settings.BenchSetType;
        }

        public void ExportCharts(IEnumerable<DimmensionResult> dimmensionResults)
        {
            foreach (var dimResult in dimmensionResults)
            {
                // solverNames is a lazy LINQ query over SolverResults; it is enumerated inside
                // CreateChartDirectories.
                var solverNames = dimResult.SolverResults.Select(x => x.SolverName);
                // Function names come from the first solver only, so every solver is expected to
                // hold results for the same functions in the same order; an empty SolverResults
                // array throws IndexOutOfRangeException here.
                var firstResult = dimResult.SolverResults[0];
                var functionNames = firstResult.FunctionNames;

                // Folders are created before any image is saved, since Bitmap.Save needs the
                // target directory to exist.
                CreateChartDirectories(solverNames, functionNames, dimResult.Dimmensions);


                for (int i = 0; i < dimResult.SolverResults.Length; i++)
                {
                    var solverDir = GetChartSolverDir(dimResult.SolverResults[i].SolverName, dimResult.Dimmensions);
                    for (int j = 0; j < functionNames.Length; j++)
                    {
                        var functionDir = GetChartFunctionDir(solverDir, functionNames[j]);
                        // Offset 0 names the population images 1.png, 2.png and so on; j and i go
                        // in as functionIndex and solverIndex, in that order.
                        SaveBarCharts(functionDir, dimResult, j, i, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one ChartPopulation per solution, each holding that solution's particles as (max
        /// no-update count, average no-update count) pairs sorted ascending by the max at index 0;
        /// an empty sequence throws at ElementAt(0).
        /// </summary>
        private ChartPopulation[] GetChartParticles(IEnumerable<IFunctionSolution> solutions)
        {
            int populationCount = solutions.Count();
            int particleCount = solutions.ElementAt(0).PopulationStats.ParticleStats.Length;

            var chartParticles = new ChartPopulation[populationCount];

            int currI = 0;
            foreach (var solution in solutions) //chci abz v grafu bylo jednotlivce
            {
                var particles = solution.PopulationStats
                    .ParticleStats
                    .Select(x => new ChartParticle(x.OverallStats.MaxNoUpdateCount, x.OverallStats.AvarageNoUpdateCount))
                    .OrderBy(x => x.Values[0])
                    .ToArray();
                chartParticles[currI] = new ChartPopulation(particles);
                currI++;
            }

            return chartParticles;
        }

        /// <summary>
        /// Same conversion as the overload above, but the populations come from
        /// IterationStats[functionIndex] of the solver at solverIndex.
        /// </summary>
        private ChartPopulation[] GetChartParticles(DimmensionResult dimmensionResult, int functionIndex, int solverIndex)
        {
            var iterationStats = dimmensionResult.SolverResults[solverIndex].IterationStats[functionIndex];
            int populationCount = iterationStats.PopulationStats.Length;
            int particleCount = iterationStats.PopulationStats[0].ParticleStats.Length;

            var chartParticles = new ChartPopulation[populationCount];

            int currI = 0;
            foreach (var population in iterationStats.PopulationStats) //chci abz v grafu bylo jednotlivce
            {
                var particles = population.ParticleStats
                    .Select(x => new ChartParticle(x.OverallStats.MaxNoUpdateCount, x.OverallStats.AvarageNoUpdateCount))
                    .OrderBy(x => x.Values[0])
                    .ToArray();
                chartParticles[currI] = new ChartPopulation(particles);
                currI++;
            }

            return chartParticles;
        }

        /// <summary>
        /// Builds one averaged population: slot i holds the mean, across all populations, of
        /// Values[valueIndex] at slot i. Slots are paired by position, so the result depends on how
        /// each population was ordered beforehand, and every population needs at least as many
        /// particles as the first.
        /// </summary>
        private ChartPopulation GetAvarageOfParticles(ChartPopulation[] chartPopulations, int valueIndex)
        {
            var populationSize = chartPopulations[0].Particles.Length;

            var avargeIterationChartpopulation = new ChartParticle[populationSize];

            for (int i = 0; i < populationSize; i++)
            {
                // Each averaged particle is built from a single value, the mean for that slot.
                avargeIterationChartpopulation[i] =
                    new ChartParticle(GetAvarage(chartPopulations, valueIndex, i)
                    );
            }
            return new ChartPopulation(avargeIterationChartpopulation);
        }

        /// <summary>
        /// Mean of one value at one particle position over all populations, e.g. values 4, 6 and 8
        /// give 18 / 3 = 6; an empty array gives 0.0 / 0 = NaN.
        /// </summary>
        private double GetAvarage(ChartPopulation[] chartPopulations, int valueIndex, int particleIndex)
        {
            double sum = 0;
            for (int i = 0; i < chartPopulations.Length; i++)
            {
                sum += chartPopulations[i].Particles[particleIndex].Values[valueIndex];
            }

            return sum / chartPopulations.Length;
        }

        /// <summary>
        /// Entry point for IFunctionSolution input; it writes only the numbered images, with no
        /// averaged charts.
        /// </summary>
        public void SaveBarCharts(string dirPath, IEnumerable<IFunctionSolution> solutions, int iOffset)
        {
            SaveBarCharts(dirPath, GetChartParticles(solutions), iOffset);
        }

        public void SaveBarCharts(string dirPath, DimmensionResult dimmensionResult, int functionIndex, int solverIndex, int iOffset)
        {
            var chartPopulation = GetChartParticles(dimmensionResult, functionIndex, solverIndex);

            // Numbered images are written first, while each population is still in the max-value
            // order set by GetChartParticles.
            SaveBarCharts(dirPath, chartPopulation, iOffset);

            // Each population is ordered by the average value (index 1) before averaging, because
            // GetAvarageOfParticles pairs particles by position.
            OrderBy(chartPopulation, 1);
            var avgAvg = GetAvarageOfParticles(chartPopulation, 1);
            SaveBarCharts(dirPath, avgAvg, "avgAvg");

            // Ordered by the max value (index 0) again before the avgMax chart is built.
            OrderBy(chartPopulation, 0);
            var avgMax = GetAvarageOfParticles(chartPopulation, 0);
            SaveBarCharts(dirPath, avgMax, "avgMax");
        }

        /// <summary>
        /// Calls ChartPopulation.OrderBy on every element of the given array; no new array is
        /// created.
        /// </summary>
        public void OrderBy(ChartPopulation[] populations, int valueIndex)
        {
            for (int i = 0; i < populations.Length; i++)
            {
                populations[i].OrderBy(valueIndex);
            }
        }

        private void SaveBarCharts(string dirPath, ChartPopulation[] chartPopulations, int iOffset)
        {

            // Numbering starts at iOffset + 1, so offset 0 gives 1.png and offset 5 gives 6.png.
            int i = iOffset + 1;
            foreach (var particles in chartPopulations)
            {
                // The using declaration disposes each bitmap at the end of its loop pass, after
                // Save.
                using var targetImage = new Bitmap(_width, _height, PixelFormat.Format32bppArgb);
                _chartCreator.DrawToBitmap(targetImage, particles.Particles, 11, "Částice", "Iterace");
                var path = Path.Combine(dirPath, $"{i}.png");
                i++;
                targetImage.Save(path, imageFormat);
            }
        }

        /// <summary>
        /// Writes a single chart named fileName + ".png", e.g. "avgMax.png".
        /// </summary>
        private void SaveBarCharts(string dirPath, ChartPopulation chartPopulation, string fileName)
        {
            using var targetImage = new Bitmap(_width, _height, PixelFormat.Format32bppArgb);
            _chartCreator.DrawToBitmap(targetImage, chartPopulation.Particles, 11, "Částice", "Iterace");
            var path = Path.Combine(dirPath, fileName + ".png");
            targetImage.Save(path, imageFormat);
        }

        /// <summary>
        /// Creates the solver-dimension folder and every function folder beneath it; functionNames
        /// is enumerated again for each solver.
        /// </summary>
        public void CreateChartDirectories(IEnumerable<string> solverNames, IEnumerable<string> functionNames, int dimmensions)
        {
            foreach (var solverName in solverNames)
            {
                var solverDir = CreateAndGetChartSolverDir(solverName, dimmensions);
                foreach (var functionName in functionNames)
                {
                    CreateAndGetChartFunctionDir(solverDir, functionName);
                }
            }
        }

        private string CreateAndGetChartSolverDir(string solverName, int dimmensions)
        {
            string chartSolverDir = GetChartSolverDir(solverName, dimmensions);
            // Directory.CreateDirectory also succeeds when the folder already exists, so this
            // check only skips a redundant call.
            if (!Directory.Exists(chartSolverDir)) //bacha je to vytvoření práce pro pc, fileIO sou načítání z disku takže drahý,
                Directory.CreateDirectory(chartSolverDir);
            return chartSolverDir;
        }

        private string CreateAndGetChartFunctionDir(string solverDir, string functionName)
        {
            string chartFunctionDir = GetChartFunctionDir(solverDir, functionName);
            if (!Directory.Exists(chartFunctionDir)) //bacha je to vytvoření práce pro pc, fileIO sou načítání z disku takže drahý,
                Directory.CreateDirectory(chartFunctionDir);
            return chartFunctionDir;
        }

        /// <summary>
        /// Joins the charts root for Settings.BenchSetType with "{solverName}-{dimmensions}D", e.g.
        /// solver "PSO" with 30 dimensions gives "PSO-30D"; creation and saving both build paths
        /// here, so they stay in step.
        /// </summary>
        public string GetChartSolverDir(string solverName, int dimmensions)
        {
            var chartFolder = Settings.GetChartsPath(Settings.BenchSetType);
            return Path.Combine(chartFolder, $"{solverName}-{dimmensions}D");
        }

        public string GetChartFunctionDir(string solverDir, string functionName)
        {
            return Path.Combine(solverDir, functionName);
        }
    }
}

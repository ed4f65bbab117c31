/*
 * Sets up the main window and runs each of its jobs on a pool thread. The constructor fills the
 * pickers from the enums and the inputs from the current static Settings. Each button reads its
 * controls on the UI thread, then passes a closure to RunJob, which awaits it and writes the
 * returned text or the exception message into textBoxMessage. Settings is shared, static state
 * that both RunJob and the benchmark closure write. The sample buttons hand ShowSample to
 * GraphTester as a callback; ShowSample stores the solution and invalidates the panel, whose Paint
 * handler draws it.
 */
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Results;
using EvolutionaryComputing.GUI.Export;
using EvolutionaryComputing.GUI.Graph;

namespace EvolutionaryComputing.GUI
{
    /// <summary>
    /// Main window: runs the benchmark, the exports from result files and the sample graphs.
    /// Long jobs run off the UI thread; their message or exception text is shown below.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// The last solution given to ShowSample. It stays null until a sample button is used, and
        /// is reset to null after a drawing failure, so Paint then draws nothing.
        /// </summary>
        private IFunctionSolution _sample;

        public Form1()
        {
            InitializeComponent();
            comboBoxBenchSet.DataSource = Enum.GetValues(typeof(BenchSetType));
            // ParticleStats is filtered out, so it can never be chosen for the graph export from
            // JSON.
            comboBoxGraphType.DataSource = Enum.GetValues(typeof(GraphType)).Cast<GraphType>().Where(t => t != GraphType.ParticleStats).ToList();
            // The list is shown comma separated, which is the format the benchmark button later
            // splits and parses.
            textBoxDimmensions.Text = string.Join(",", Settings.DimmensionsList);
            numericUpDownIterations.Value = Settings.Iterations;
            numericUpDownFesRatio.Value = Settings.FesRatio;
            numericUpDownThreads.Value = Settings.ThreadsCount;
        }

        /// <summary>
        /// The bench set decides which output folders the job writes to.
        /// </summary>
        private async void RunJob(Func<string> job)
        {
            // Set on the UI thread before the job starts, because reading SelectedItem needs that
            // thread; the cast holds because the combo's source is the enum values.
            Settings.BenchSetType = (BenchSetType)comboBoxBenchSet.SelectedItem;
            textBoxMessage.Text = "Probíhá...";
            try
            {
                // The await returns to the UI thread, so assigning to the text box afterwards is
                // allowed; any exception thrown inside the job is rethrown here and caught below.
                textBoxMessage.Text = await Task.Run(job);
            }
            catch (Exception ex)
            {
                textBoxMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// On success the fixed done text is shown; otherwise the result's own Message.
        /// </summary>
        private static string GetMessage<T>(MyResult<T> result)
        {
            return result.Success ? "Hotovo" : result.Message;
        }

        private void buttonRunBenchmark_Click(object sender, EventArgs e)
        {
            // All control values are captured here, because the closure runs on a pool thread
            // where WinForms controls must not be touched.
            var dimmensions = textBoxDimmensions.Text;
            var iterations = (int)numericUpDownIterations.Value;
            var fesRatio = (int)numericUpDownFesRatio.Value;
            var threads = (int)numericUpDownThreads.Value;
            RunJob(() =>
            {
                // Parsing happens inside the job, so input such as "10,x" throws FormatException
                // and its message is shown; " 10, 30" gives [10, 30]. If parsing fails, none of
                // the four settings change.
                Settings.DimmensionsList = dimmensions.Split(',').Select(x => int.Parse(x.Trim())).ToArray();
                Settings.Iterations = iterations;
                Settings.FesRatio = fesRatio;
                Settings.ThreadsCount = threads;
                // Whatever RunAllInThreads returns is appended to the done text.
                return "Hotovo za " + new Benchmark().RunAllInThreads(new ExportManager());
            });
        }

        private void buttonLatexFromJson_Click(object sender, EventArgs e)
        {
            var filePath = textBoxFilePath.Text;
            RunJob(() => GetMessage(new ExportManager().LoadJsonAndExportComparisonLatex(filePath)));
        }

        private void buttonChartsFromJson_Click(object sender, EventArgs e)
        {
            var filePath = textBoxFilePath.Text;
            RunJob(() => GetMessage(new ExportManager().LoadJsonAndExportCharts(filePath)));
        }

        private void buttonGraphsFromJson_Click(object sender, EventArgs e)
        {
            var filePath = textBoxFilePath.Text;
            var average = checkBoxAverage.Checked;
            var graphType = (GraphType)comboBoxGraphType.SelectedItem;
            RunJob(() => GetMessage(new ExportManager().LoadJsonAndExportGraphs(filePath, average, graphType)));
        }

        private void buttonCppGraphs_Click(object sender, EventArgs e)
        {
            var filePath = textBoxFilePath.Text;
            var average = checkBoxAverage.Checked;
            RunJob(() => GetMessage(new ExportManager().LoadJsonAndExportCppConvergationGraphs(average, filePath)));
        }

        private void buttonTxtToLatex_Click(object sender, EventArgs e)
        {
            var filePath = textBoxFilePath.Text;
            RunJob(() => GetMessage(new ExportManager().LoadTxtAndExportDimmensionResult(filePath)));
        }

        private void buttonMergeDir_Click(object sender, EventArgs e)
        {
            var dirPath = textBoxDirPath.Text;
            RunJob(() => GetMessage(new ExportManager().LoadAllDataFromDirAndExportTex(dirPath)));
        }

        private void buttonExtract_Click(object sender, EventArgs e)
        {
            var filePath = textBoxFilePath.Text;
            var names = textBoxAlgorithmNames.Text;
            var includeSolverData = checkBoxIncludeSolverData.Checked;
            RunJob(() => GetMessage(new ExportManager().LoadDataAndExtractSelectedAlgoritmResult(filePath, names, includeSolverData)));
        }

        private void buttonBrowseFile_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                // A cancelled dialog leaves the path box unchanged; the using block disposes the
                // dialog either way.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    textBoxFilePath.Text = dialog.FileName;
            }
        }

        private void buttonBrowseDir_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    textBoxDirPath.Text = dialog.SelectedPath;
            }
        }

        private void buttonExample1_Click(object sender, EventArgs e)
        {
            new GraphTester().Example1(ShowSample);
        }

        private void buttonGaus_Click(object sender, EventArgs e)
        {
            new GraphTester().Gaus(ShowSample);
        }

        private void buttonCLPc_Click(object sender, EventArgs e)
        {
            // 50 particles, the swarm size of the solvers above 10 dimensions.
            new GraphTester().TestCLPc(ShowSample, 50);
        }

        /// <summary>
        /// Only stores the solution and marks the panel dirty; the drawing happens later in
        /// panelGraph_Paint.
        /// </summary>
        private void ShowSample(IFunctionSolution solution)
        {
            _sample = solution;
            panelGraph.Invalidate();
        }

        private void panelGraph_Paint(object sender, PaintEventArgs e)
        {
            if (_sample == null)
                return;
            try
            {
                // The width passed is the plot's own; the axis labels take about 150 pixels more.
                new ExportManager().PlotToGraphics(e.Graphics, panelGraph.Width - 150, panelGraph.Height, new[] { _sample }, false, GraphType.Convergation);
            }
            catch (Exception ex)
            {
                // Clearing the sample stops the same exception from repeating on every later
                // repaint.
                _sample = null;
                textBoxMessage.Text = ex.Message;
            }
        }
    }
}

/*
 * Entry point of the desktop app. It resolves the project root from the executable's folder,
 * derives the input and output folders beneath it, stores them in the static Settings, then sets
 * up WinForms and runs the main form.
 */
using EvolutionaryComputing.GUI.Graph;

namespace EvolutionaryComputing.GUI;

static class Program
{
    // The project's root, four folders above 003_EvolutionaryComputingGUI/bin/Debug/net48.
    private static string ProjectPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
    /// <summary>
    /// Input data lives in the sibling 002_EvolutionaryComputing project, while all generated files
    /// go under one output folder.
    /// </summary>
    private static string InputDataPath = Path.Combine(ProjectPath, "002_EvolutionaryComputing", "input_data");
    private static string BasePath = Path.Combine(ProjectPath, "output");
    private static string AlgorithmsResultsDirName = "AlgorithmsResults";
    private static string TopAlgResultsDirName = "TopAlgResults";

    /// <summary>
    ///  The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
        // Paths are stored before the form is created, so anything it reads from Settings is
        // already filled in. Charts, graphs and comparisons each get EVO and CEC subfolders.
        Settings.ProjectPath = ProjectPath;
        Settings.InputDataPath = InputDataPath;
        Settings.BasePath = BasePath;
        Settings.AlgorithmsResultsDirName = AlgorithmsResultsDirName;
        Settings.TopAlgResultsDirName = TopAlgResultsDirName;
        Settings.ChartsPathEVO = Path.Combine(BasePath, "Charts", "EVO");
        Settings.ChartsPathCEC = Path.Combine(BasePath, "Charts", "CEC");
        Settings.GraphsPathEVO = Path.Combine(BasePath, "Graphs", "EVO");
        Settings.GraphsPathCEC = Path.Combine(BasePath, "Graphs", "CEC");
        Settings.ComparisonsPathEVO = Path.Combine(BasePath, "Comparisons", "EVO");
        Settings.ComparisonsPathCEC = Path.Combine(BasePath, "Comparisons", "CEC");

        ApplicationConfiguration.Initialize();
        Application.Run(new Form1());

    }    
}

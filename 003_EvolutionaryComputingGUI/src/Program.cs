using EvolutionaryComputing.GUI.Graph;

namespace EvolutionaryComputing.GUI;

static class Program
{
    private static string ProjectPath = @"C:\Users\demo\Desktop\Ntb\Plocha\skola\Diplomka\Thesis";
    private static string InputDataPath = @"C:\Users\demo\Desktop\Ntb\Plocha\skola\Diplomka\Thesis\EvolutionaryComputing\input_data";
    private static string BasePath = @"D:\Evolucni";
    private static string AlgorithmsResultsDirName = "AlgorithmsResults";
    private static string TopAlgResultsDirName = "TopAlgResults";

    /// <summary>
    ///  The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
        // Settings are filled before Application.Run, so they are already set when Form1 is
        // constructed.
        Settings.ProjectPath = ProjectPath;
        Settings.InputDataPath = InputDataPath;
        Settings.BasePath = BasePath;
        Settings.AlgorithmsResultsDirName = AlgorithmsResultsDirName;
        Settings.TopAlgResultsDirName = TopAlgResultsDirName;
        // Chart, graph and comparison folders all sit under BasePath, split into EVO and CEC, e.g.
        // BasePath\Charts\EVO.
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

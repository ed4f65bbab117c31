/*
 * Sets up WinForms visual styles and GDI+ text rendering, and must run before the first window is
 * created.
 */
namespace EvolutionaryComputing.GUI;
internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        Application.EnableVisualStyles();
#pragma warning disable CA1416 // Validate platform compatibility
        Application.SetCompatibleTextRenderingDefault(false);
#pragma warning restore CA1416 // Validate platform compatibility
    }
}

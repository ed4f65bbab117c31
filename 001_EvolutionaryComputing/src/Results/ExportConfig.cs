/*
 * Holds two integer indexes as settable properties and has no behaviour of its own.
 */
namespace EvolutionaryComputing.Results
{
    public class ExportConfig
    {
        public int ReportIndex { get; set; }
        public int ResultsIndex { get; set; }
    }
}

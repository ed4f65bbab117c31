/*
 * Holds two integer indexes, a report index and a results index.
 */
using EvolutionaryComputing.Data.Utils;

namespace EvolutionaryComputing.Data.Results.Data
{
    public class ExportConfig
    {
        public int ReportIndex { get; set; }
        public int ResultsIndex { get; set; }

        public ExportConfig()
        { }
    }
}

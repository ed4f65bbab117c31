/*
 * Two containers whose lists are created empty by their constructors, so callers can add to them
 * at once: JsonResult gathers JsonResultXD entries and JsonRow gathers string cells.
 */
namespace EvolutionaryComputing.Results
{
    using System.Collections.Generic;
    using EvolutionaryComputing.Solvers;

    public class JsonResult
    {
        public List<JsonResultXD> Results { get; set; }

        public JsonResult()
        {
            this.Results = new List<JsonResultXD>();
        }
    }

    public class JsonRow
    {
        public List<string> Row { get; set; }

        public JsonRow()
        {
            this.Row = new List<string>();
        }
    }
}

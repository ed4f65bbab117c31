/*
 * Holds a list of result entries that is created empty on construction, so callers can add entries
 * directly.
 */
using System.Collections.Generic;

namespace EvolutionaryComputing.Results
{
    public class JsonResult
    {
        #region Proeprties

        public List<JsonResultXD> Results { get; set; }

        #endregion Proeprties

        #region Constructors

        public JsonResult()
        {
            Results = new List<JsonResultXD>();
        }

        #endregion Constructors
    }
}

/*
 * Holds one row of string cells whose list is created empty, so callers can append values
 * immediately.
 */
using System.Collections.Generic;

namespace EvolutionaryComputing.Results
{
    public class JsonRow
    {
        #region Proeprties

        public List<string> Row { get; set; }

        #endregion Proeprties

        #region Constructors

        public JsonRow()
        {
            Row = new List<string>();
        }

        #endregion Constructors
    }
}

using System.Collections.Generic;
using EvolutionaryComputing.Solvers;

namespace EvolutionaryComputing.Results
{
    /// <summary>
    /// Rows of one dimension's exported table, created empty so rows can be appended at once.
    /// </summary>
    public class JsonResultXD
    {
        #region Proeprties

        public List<JsonRow> Rows { get; set; }

        #endregion Proeprties

        #region Constructors

        public JsonResultXD()
        {
            Rows = new List<JsonRow>();
        }

        #endregion Constructors

        /// <summary>
        /// The first cell is empty so the solver names line up with the data columns; a null solver
        /// name becomes an empty string.
        /// </summary>
        public JsonResultXD AddHeader(IEnumerable<ISolver> solvers)
        {
            var header = new JsonRow();
            header.Row.Add("");
            foreach (var solver in solvers)
            {
                // A null Name turns into an empty cell, keeping the row length equal to the solver
                // count plus one.
                header.Row.Add(solver.Name ?? "");
            }
            Rows.Add(header);

            return this;
        }
    }
}

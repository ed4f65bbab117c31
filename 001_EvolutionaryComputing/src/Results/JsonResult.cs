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

    public class JsonResultXD
    {
        public List<JsonRow> Rows { get; set; }

        public JsonResultXD()
        {
            this.Rows = new List<JsonRow>();
        }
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
            this.Rows.Add(header);

            return this;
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

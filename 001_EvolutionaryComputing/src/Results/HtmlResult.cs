/*
 * Builds one HTML page as text by appending to a single StringBuilder. The constructor writes the
 * head and opens a container div. Each table is then made of AddTableHeader, one AddRow per
 * function and AddTableFooter, and Finish closes the page before GetText returns it. Nothing
 * enforces this order of calls.
 */
namespace EvolutionaryComputing.Results
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using EvolutionaryComputing.Functions;
    using EvolutionaryComputing.Solvers;

    public class HtmlResult
    {
        private StringBuilder StringBuilder { get; set; }
        public HtmlResult()
        {
            this.StringBuilder = new StringBuilder(@"<html><head>
    <meta charset=""utf-8"" />
    <meta name=""viewport"" content=""width=device-width, initial-scale=1.0"" />
    <title>@ViewData[""Title""] - Knihovna</title>
    <link rel=""stylesheet"" href=""../wwwroot/lib/bootstrap/dist/css/bootstrap.min.css"" />
    <link rel=""stylesheet"" href=""../wwwroot/css/site.css"" asp-append-version=""true"" />
    <link rel=""stylesheet"" href=""../wwwroot/BookStore.styles.css"" asp-append-version=""true"" />
    <link rel=""stylesheet"" href=""../wwwroot/css/font-awwsome/css/all.css"" asp-append-version=""true"" />
</head> <body><div class='container'>");
        }

        public void AddTableHeader(IEnumerable<ISolver> solvers)
        {
            // The header row starts with an empty cell above the function-name column, followed by
            // one cell per solver in enumeration order.
            this.StringBuilder.Append($"<table class='table table-condensed table-bordered'>" +
                $"<tr><th></th>{string.Join("", solvers.Select(x => $"<th>{x.Name}</th>"))}</tr>");
        }

        public void AddTableFooter(IEnumerable<ISolver> solvers)
        {
            this.StringBuilder.Append($"</table>" +
                $"<hr>");
        }
        public void Finish()
        {
            this.StringBuilder.Append("</div></body></html>");
        }

        /// <summary>
        /// Solutions are written in array order, so they line up with the header only when they are
        /// listed in the same solver order.
        /// </summary>
        public void AddRow(IFunction function, string[] solutions)
        {
            this.StringBuilder.Append($"<tr><td>{function.Name}</td>");
            foreach (var solution in solutions)
            {
                this.StringBuilder.Append($"<td>{solution}</td>");
            }
            this.StringBuilder.Append("</tr>");

        }

        public string GetText()
        {
            return this.StringBuilder.ToString();
        }
    }
}

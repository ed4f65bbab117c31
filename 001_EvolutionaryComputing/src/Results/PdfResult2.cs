/*
 * Assembles a LaTeX document from table objects, each of which can sit on its own pages with a
 * wider page layout. PdfTable builds up tabular text through its header, row and footer methods
 * and is configured with chainable SetTitle, NoStyleStart and NoStyleEnd calls. PdfResult2.Create
 * then concatenates, for each table, its page-style opening, subsection title, body and page-style
 * closing. GetText wraps the result in the preamble and \end{document}. The page-style opening
 * leaves an \afterpage group open that only a closing part ends, so openings and closings must
 * balance across the table list.
 */
using System.Text;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Results;
using EvolutionaryComputing.Solvers;

namespace EvolutionaryComputing.Results
{
    public class PdfResult2
    {
        private StringBuilder StringBuilder { get; set; }

        public PdfResult2()
        {
            StringBuilder = new StringBuilder("");
        }

        public static PdfResult2 Create(List<IPdfTable> tables)
        {
            // For each table the order is style start, title, body, style end. A table that skips
            // its end relies on a later table's end to close the group.
            return new PdfResult2() { StringBuilder = new StringBuilder(string.Join("\r\n", tables.Select(x => x.GetPageStyleStart() + x.GetTitle() + x.GetInnerText() + x.GetPageStyleEnd()))) };
        }

        public string GetText()
        {
            return GetPrefix() + "\r\n" + StringBuilder.ToString() + "\r\n" + GetSuffix();
        }

        private static string GetPrefix()
        {
            return @"\documentclass[11pt]{article}
\usepackage{lingmacros}
\usepackage{amsmath}
\usepackage{tree-dvips}
\usepackage{graphicx}
%\usepackage[a4paper, total={6in, 8in}]{geometry}
\usepackage[a4paper, total={6in, 8in}]{geometry}
\usepackage{afterpage}
\newcommand\Tstrut{\rule{0pt}{2.6ex}}       % ""top"" strut
\newcommand\Bstrut{\rule[-0.9ex]{0pt}{0pt}} % ""bottom"" strut
\newcommand{\TBstrut}{\Tstrut\Bstrut} % top&bottom struts
\graphicspath{ {./Obrazky/} }
\newcommand{\mypar}[1]{\par{#1}\vspace{5mm}\\}

%\setlength\parindent{0pt}
%\setlength\hoffset{5px}
\begin{document}";
        }

        private static string GetSuffix()
        {
            return @"\end{document}";
        }
    }

    public class PdfTable : IPdfTable
    {
        private StringBuilder StringBuilder { get; set; }
        private bool AddStyleStart { get; set; }
        private bool AddStyleEnd { get; set; }
        private string Title { get; set; }

        public PdfTable()
        {
            StringBuilder = new StringBuilder("");
            AddStyleStart = true;
            AddStyleEnd = true;
        }

        /// <summary>
        /// Returns the same instance so configuration calls can be chained.
        /// </summary>
        public PdfTable SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public PdfTable NoStyleEnd()
        {
            AddStyleEnd = false;
            return this;
        }

        /// <summary>
        /// Using NoStyleEnd on one table and NoStyleStart on the next keeps both tables inside a
        /// single \afterpage block.
        /// </summary>
        public PdfTable NoStyleStart()
        {
            AddStyleStart = false;
            return this;
        }

        public string GetTitle()
        {
            // A null, empty or whitespace title adds no subsection, and the title is written
            // without escaping.
            return string.IsNullOrWhiteSpace(Title) ? "" : "\r\n \\subsection{" + Title + "}";
        }

        public string GetPageStyleStart()
        {
            // Opens \afterpage{ and switches to the 195 by 270 mm layout. Only GetPageStyleEnd
            // closes this brace.
            return AddStyleStart
                        ? "\\afterpage{%\r\n\\newgeometry{\r\n a4paper,\r\n total={195mm,270mm},\r\n left=4mm,\r\n top=20mm,\r\n}\r\n"
                          : "";
        }

        public string GetPageStyleEnd()
        {
            // \restoregeometry returns to the preamble's page layout after \clearpage, and the
            // final brace closes the group that GetPageStyleStart opened.
            return AddStyleEnd
                            ? " \\clearpage\r\n\\restoregeometry\r\n} % end of \\afterpage{...} material \r\n"
                            : "";
        }

        public string GetInnerText()
        {
            return "\r\n" + StringBuilder.ToString() + "\r\n";
        }


        public void AddTableHeader(IEnumerable<ISolver> solvers)
        {
            // Each solver gets two columns, one for the solution and one for its rank, after the
            // function column. For example, 2 solvers give "{ |c | c | c|c | c|  }", which is five
            // columns.
            StringBuilder.Append("\r\n \\begin{center}\r\n\\begin{tabular}{ |c | " + string.Join("|", solvers.Select(x => "c | c")) + "|  } \r\n \\hline \r\n");
            // Each solver name spans its two columns through \multicolumn. This overload writes
            // the names without escaping.
            StringBuilder.Append(" & " + string.Join(" & ", solvers.Select(x => "\\multicolumn{2}{|c|}{" + x.Name + "}")) + "\\\\ \r\n");
        }

        public void AddTableFooter(IEnumerable<ISolver> solvers)
        {
            StringBuilder.Append("\\hline\r\n\\end{tabular}\r\n\\end{center}");
        }

        public void AddRow(int index, IFunction function, string[] solutions, string[] ranks)
        {
            // The index is printed 1-based, so 0 prints as "1/Name".
            StringBuilder.Append($"\\hline\r\n {index + 1}/{function.Name} & ");

            string separator = "";

            // ranks must have at least as many entries as solutions, or ranks[i] throws. The
            // separator starts empty because the first cell already follows the " & " written
            // after the name. Example: solutions [a, b] with ranks [1, 2] give "a & 1 & b & 2".
            for (int i = 0; i < solutions.Length; i++)
            {
                StringBuilder.Append(separator + solutions[i]);
                separator = " & ";
                StringBuilder.Append(separator + ranks[i]);
            }

            StringBuilder.Append($"\\\\ \r\n");
        }

        public void AddRow(List<double> avarageRanks)
        {
            StringBuilder.Append("\\hline\r\n Průměrný rank & ");

            // Each solver gets one right-aligned cell spanning its solution and rank columns. F2
            // follows the current culture, so the decimal separator may be a comma.
            StringBuilder.Append(string.Join(" & ", avarageRanks.Select(x => "\\multicolumn{2}{|r|}{" + x.ToString("F2") + "}")));
            StringBuilder.Append($"\\\\ \r\n");
        }

        /// <summary>
        /// Same layout as the ISolver header, for solvers known only by name.
        /// </summary>
        public void AddTableHeader(IEnumerable<string> solverNames)
        {
            // solverNames is enumerated twice, once for the column spec and once for the names.
            StringBuilder.Append("\r\n \\begin{center}\r\n\\begin{tabular}{ |c | " + string.Join("|", solverNames.Select(x => "c | c")) + "|  } \r\n \\hline \r\n");
            StringBuilder.Append(" & " + string.Join(" & ", solverNames.Select(x => "\\multicolumn{2}{|c|}{" + Escape(x) + "}")) + "\\\\ \r\n");
        }

        /// <summary>
        /// Same layout as the IFunction row, for a function known only by name.
        /// </summary>
        public void AddRow(int index, string functionName, string[] solutions, string[] ranks)
        {
            StringBuilder.Append($"\\hline\r\n {index + 1}/{Escape(functionName)} & ");
            // Produces the same solution-and-rank pairs as the IFunction overload. If ranks is
            // shorter than solutions, ranks[i] throws.
            StringBuilder.Append(string.Join(" & ", solutions.Select((x, i) => x + " & " + ranks[i])));
            StringBuilder.Append($"\\\\ \r\n");
        }

        /// <summary>
        /// Starts a table with one centred column per header cell.
        /// </summary>
        public void AddSimpleTableHeader(IEnumerable<string> columnNames)
        {
            // There is no separate name column here, so the number of columns equals the number of
            // names.
            StringBuilder.Append("\r\n \\begin{center}\r\n\\begin{tabular}{ |" + string.Join("|", columnNames.Select(x => "c")) + "| } \r\n \\hline \r\n");
            // Header cells are written without escaping, unlike in
            // AddTableHeader(IEnumerable<string>).
            StringBuilder.Append(string.Join(" & ", columnNames) + "\\\\ \r\n");
        }

        /// <summary>
        /// One row of a simple table; the cells are written as given.
        /// </summary>
        public void AddSimpleRow(IEnumerable<string> cells)
        {
            StringBuilder.Append("\\hline\r\n " + string.Join(" & ", cells) + "\\\\ \r\n");
        }

        public void AddTableFooter()
        {
            StringBuilder.Append("\\hline\r\n\\end{tabular}\r\n\\end{center}");
        }

        /// <summary>
        /// Escapes the characters of a solver or function name that LaTeX reads as commands.
        /// </summary>
        public static string Escape(string text)
        {
            // The backslash must be replaced first; if it were replaced later, it would also
            // rewrite the backslashes that the other replacements insert. Null becomes an empty
            // string. Example: "a_b%" becomes "a\_b\%".
            return (text ?? "").Replace("\\", "\\textbackslash{}").Replace("_", "\\_").Replace("%", "\\%").Replace("&", "\\&").Replace("#", "\\#").Replace("$", "\\$");
        }
    }
}

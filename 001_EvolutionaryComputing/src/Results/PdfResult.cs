/*
 * Builds LaTeX text for result tables: a tabular whose first column holds function names and whose
 * other columns hold one cell per solver. Callers call AddTableHeader, then AddRow once per
 * function, then AddTableFooter, all of which append to the private builder. GetText wraps the
 * builder's text in a fixed preamble and \end{document}. GetInnerText returns only the body, which
 * lets Create join several results into one.
 */
using System.Text;
using EvolutionaryComputing.Functions;
using EvolutionaryComputing.Solvers;

namespace EvolutionaryComputing.Results
{
    public class PdfResult
    {
        private StringBuilder StringBuilder { get; set; }

        public PdfResult()
        {
            StringBuilder = new StringBuilder("");
        }

        public static PdfResult Create(List<PdfResult> results)
        {
            // The new result holds only the joined bodies; GetText adds the preamble and suffix
            // later.
            return new PdfResult() { StringBuilder = new StringBuilder(string.Join("\r\n", results.Select(x => x.GetInnerText()))) };
        }

        public void AddTableHeader(IEnumerable<ISolver> solvers)
        {
            // One "c" per solver follows the name column. For example, 3 solvers give "{ |c |
            // c|c|c|  }", which is four columns.
            StringBuilder.Append("\r\n \\begin{center}\r\n\\begin{tabular}{ |c | " + string.Join("|", solvers.Select(x => "c")) + "|  } \r\n \\hline \r\n");
            // The leading " & " leaves the corner cell above the function names empty.
            StringBuilder.Append(" & " + string.Join(" & ", solvers.Select(x => x.Name)) + "\\\\ \r\n");
        }

        public void AddTableFooter(IEnumerable<ISolver> solvers)
        {
            StringBuilder.Append("\\hline\r\n\\end{tabular}\r\n\\end{center}");
        }

        public void AddRow(IFunction function, string[] solutions)
        {
            StringBuilder.Append($"\\hline\r\n {function.Name} & ");
            // solutions should hold one entry per solver column, and the cells are written as
            // given.
            StringBuilder.Append(string.Join(" & ", solutions));
            StringBuilder.Append($"\\\\ \r\n");
        }


        public string GetText()
        {
            return GetPrefix() + "\r\n" + StringBuilder.ToString() + "\r\n" + GetSuffix();
        }

        public string GetInnerText()
        {
            return "\r\n" + StringBuilder.ToString() + "\r\n";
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
}

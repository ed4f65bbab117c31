namespace EvolutionaryComputing.Data.Results
{
    /// <summary>
    /// One LaTeX table of an exported comparison: PdfResult2 writes the page style start, the
    /// title, the table and the page style end of each table in order.
    /// </summary>
    public interface IPdfTable
    {
        string GetPageStyleStart();
        string GetTitle();
        string GetInnerText();
        string GetPageStyleEnd();
    }
}

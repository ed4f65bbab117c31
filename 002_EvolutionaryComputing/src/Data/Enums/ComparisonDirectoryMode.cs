namespace EvolutionaryComputing.Data.Enums
{
    /// <summary>
    /// How comparison files are placed: all in one folder, a folder per dimension, beside an input file, or in a custom folder.
    /// </summary>
    public enum ComparisonDirectoryMode
    {
        AllInOne,
        ByDimmension,
        ByFile,
        Custom
    }
}

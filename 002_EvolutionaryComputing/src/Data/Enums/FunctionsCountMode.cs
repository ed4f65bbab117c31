namespace EvolutionaryComputing.Data.Enums
{
    /// <summary>
    /// Which CEC functions a benchmark takes: all of them, or the one named by Settings.SelectedFunctionName.
    /// </summary>
    public enum FunctionsCountMode
    {
        All,
        Single
    }
}

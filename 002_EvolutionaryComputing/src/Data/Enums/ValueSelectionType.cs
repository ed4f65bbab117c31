namespace EvolutionaryComputing.Data.Enums
{
    /// <summary>
    /// How a graph reduces the values that fall on one pixel column.
    /// </summary>
    public enum ValueSelectionType
    {
        Single,
        Avarage,
        Max
    }
}

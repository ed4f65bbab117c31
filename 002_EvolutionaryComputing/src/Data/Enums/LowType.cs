namespace EvolutionaryComputing.Data.Enums
{
    /// <summary>
    /// Why a particle is in its low (underperforming) state.
    /// </summary>
    public enum LowType
    {
        None
    }
}

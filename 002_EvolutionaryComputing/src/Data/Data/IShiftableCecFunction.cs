namespace EvolutionaryComputing.Data.Data
{
    /// <summary>
    /// A CEC function evaluated around its own shift vector Os, where it has its optimum.
    /// </summary>
    public interface IShiftableCecFunction : ICecFunction
    {
        VectorXD Os { get; set; }
    }
}

using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Functions.Selected;

namespace EvolutionaryComputing.Data.Helpers;

/// <summary>
/// Creates the EVO benchmark set: the IEvoFunction classes of Functions/Selected.
/// </summary>
public static class FunctionCreatorEvo
{
    /// <summary>
    /// New instances in FunctionIndex order, so each takes the scaling that Settings has now.
    /// </summary>
    public static IEnumerable<ICecFunction> GetAllFunctions()
    {
        return new List<ICecFunction>
        {
            new Csendes2Func(),
            new CsendesSinFunc(),
            new DeflectedCorrugatedSpringFunc(),
            new Deb01Func(),
            new DixonPrinceFunc(),
            new DropWaveFunc(),
            new GriewankFunc(),
            new MichalewiczFunc(),
            new Mishra07Func(),
            new QingFunc(),
            new RastriginFunc(),
            new RosenbrockFunc(),
            new SalomonFunc(),
            new SchafferFunc(),
            new SchafferAlpineFunc(),
            new SchwefelFunc(),
            new StybliskiTangFunc(),
            new ZakharovFunc(),
            new ZakharovExp2Func(),
        };
    }
}

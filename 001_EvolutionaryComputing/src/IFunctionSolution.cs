/*
 * Describes a solver result: the value history, best vector, Min, Max and iteration count.
 */
using System.Collections.Generic;
using EvolutionaryComputing.Data;

namespace EvolutionaryComputing
{
    public interface IFunctionSolution
    {
        IEnumerable<double> Values { get; set; }
        VectorXD BestInstance { get; set; }
        double Min { get; set; }
        double Max { get; set; }
        int Iteration { get; set; }
    }
}

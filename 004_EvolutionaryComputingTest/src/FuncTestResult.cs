/*
 * Holds one function's name, index and its output at each test point.
 */
namespace EvolutionaryComputing.Test;


public class FuncTestResult
{
    public string FuncName { get; set; }
    public int FuncIndex { get; set; }
    public double[] Values { get; set; }
}

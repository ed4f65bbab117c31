/*
 * Wraps a double array whose length the constructor fixes, all zeros.
 */
namespace EvolutionaryComputing.Data.Results.Data
{
    public class CecStatistics
    {
        public double[] Values { get; set; }

        public CecStatistics(int count)
        {
            Values = new double[count];
        }
    }
}

/*
 * Holds a matrix as a flat double array, read row-major from StartOffset; the array constructor
 * keeps the given array instead of copying it.
 */
namespace EvolutionaryComputing.Data
{ 
    public class Matrix
    {
        public double[] Values;
        public int StartOffset { get; set; }
         
        protected Matrix()
        {

        }

        public Matrix(int size)
        {
            Values = new double[size];  
        }

        public Matrix(double[] values)
        {
            Values = values;
        }
    }
}

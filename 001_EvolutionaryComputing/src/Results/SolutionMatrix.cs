/*
 * Stores a Width-by-Height grid of doubles in one flat row-major array. Example: with Width 3,
 * cell (x = 1, y = 2) is at index 2·3 + 1 = 7.
 */
using EvolutionaryComputing.Data;

namespace EvolutionaryComputing.Results
{
    public class SolutionMatrix
    {
        public double[] Data { get; set; }
        
        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// Leaves Data null until a setter, such as JSON deserialization, fills it.
        /// </summary>
        public SolutionMatrix()
        {
        }

        public SolutionMatrix(int width, int height) 
        {
            Width = width;
            Height = height;
            Data = new double[width * height];
        }

        public void Set(int x, int y, double value)
        { 
            // x must stay below Width; a larger x lands in a later row instead of throwing.
            Data[y * Width + x] = value; 
        }

        public double Get(int x, int y) 
        {
            return Data[y * Width + x]; 
        }
    }

    
}

namespace EvolutionaryComputing.Data.Utils
{
    public static class VectorXDUtils
    {
        /// <summary>
        /// n! for the vector's dimension n, e.g. 6 for a vector of three values; as a double, so
        /// it stays finite up to n = 170.
        /// </summary>
        public static double Factorial(IVectorXD input)
        {
            double result = 1;
            for (int i = 2; i <= input.Values.Length; i++)
            {
                result *= i;
            }
            return result;
        }

        /// <summary>
        /// Product of all the vector's values; 1 for an empty vector.
        /// </summary>
        public static double Product(IVectorXD input)
        {
            double result = 1;
            foreach (var value in input.Values)
            {
                result *= value;
            }
            return result;
        }
    }
}

/*
 * Maps values linearly from the range globalMin..globalMax onto funcMin..funcMax.
 */
namespace EvolutionaryComputing.Utils
{
    public static class ValueMapper
    {
        /// <summary>
        /// Takes a precomputed scale factor so that it can be reused for many values.
        /// </summary>
        public static double MapToMinMax(double value, double globalMin, double funcMin, double koef)
        {
            return (value - globalMin) * koef + funcMin;
        }
        /// <summary>
        /// Computes the scale factor on each call. Example: 5 in 0..10 mapped to -1..1 gives
        /// koef=0.2 and result 0.
        /// </summary>
        public static double MapToMinMaxSlow(double value, double funcMin, double funcMax, double globalMin, double globalMax)
        {
            var h = globalMax - globalMin;

            var koef = (funcMax - funcMin) / h;

            return MapToMinMax(value, globalMin, funcMin, koef);
        }
    }
}

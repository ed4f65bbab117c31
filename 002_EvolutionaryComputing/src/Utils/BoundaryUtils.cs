/*
 * Folds a value that lies outside a closed range back into it by mirroring it at the bounds, as
 * often as needed, and can report whether any mirroring happened.
 */
namespace EvolutionaryComputing.Utils
{
    public class BoundaryUtils
    {
        public static double ReflectIfNecessary(double value, double min, double max, out bool reflection)
        {
            if (value < min)
            {
                reflection = true;
                double d = (min - value) / (max - min);

                // An even count of whole range widths crossed means the last bounce was at min.
                // Example with range 0..10: value -3 gives d=0.3 and returns 3, while -13 gives
                // d=1.3 (odd) and returns 10-3=7.
                if ((int)d % 2 == 0)
                    return min + (min - value) % (max - min);
                else
                    return max - (min - value) % (max - min);
            }
            else if (value > max)
            {
                reflection = true;
                double d = (value - max) / (max - min);

                // Mirror image of the lower case: with range 0..10, 13 returns 7, and 23 gives
                // d=1.3 (odd) and returns 0+3=3.
                if ((int)d % 2 == 0)
                    return max - (value - max) % (max - min);
                else
                    return min + (value - max) % (max - min);
            }
            else
            {
                // Values equal to min or max count as inside and are returned unchanged.
                reflection = false;
                return value;
            }
        }
        public static double ReflectIfNecessary(double value, double min, double max)
        {
            return ReflectIfNecessary(value, min, max, out _);
        }

    }
}

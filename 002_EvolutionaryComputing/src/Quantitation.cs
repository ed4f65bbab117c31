/*
 * Builds a histogram of a list of doubles: equal-width intervals span the smallest to largest
 * value, and each value is counted in the interval its offset from the minimum selects.
 */
using System.Collections.Generic;
using System.Linq;

namespace EvolutionaryComputing
{
    public static class Quantitation
    {
        /// <summary>
        /// Splits [min, max] into equal-width classes and counts the values in each; the maximum
        /// falls into the last class.
        /// </summary>
        public static List<Interval> Quantize(List<double> values, int classes)
        {
            double min = values.Min();
            double max = values.Max();
            double intervalSize = (max - min) / classes;
            List<Interval> intervals = new List<Interval>();
            for (int i = 0; i < classes; i++)
            {
                intervals.Add(new Interval { From = min + i * intervalSize, To = min + (i + 1) * intervalSize });
            }
            foreach (double value in values)
            {
                // A value equal to max would yield index classes, so it is clamped into the last
                // class; equal values give zero width and all count in the first. E.g. range 0..10
                // in 5 classes puts 7 at index 3.
                int index = intervalSize == 0 ? 0 : System.Math.Min((int)((value - min) / intervalSize), classes - 1);
                intervals[index].Count++;
            }
            return intervals;
        }
    }

    public class Interval
    {
        public double From { get; set; }
        public double To { get; set; }
        public double Count { get; set; }
    }
}

/*
 * Compares the rows of a SolutionMatrix by squared Euclidean distance, either between two rows or
 * from the per-column mean that GetAvarageRanks computes. Each query computes one distance per row
 * or per row pair and passes it to a ProcessDifference method. That method keeps a fixed-length
 * list in sorted order, inserting each value in place and letting the last entry fall off. The
 * list is first filled with count sentinel entries, double.MaxValue for the smallest query and 0
 * for the biggest, so it always has exactly count entries. AvarageDifference and ResultDifference
 * are the reusable slots, and WriteTo copies values between them.
 */
namespace EvolutionaryComputing.Results
{
    public class AvarageDifference
    {
        public int RowIndex { get; set; }
        public double Value { get; set; }

        /// <summary>
        /// Copies values into an existing slot instead of sharing the object, so shifting entries
        /// down keeps every slot a separate instance.
        /// </summary>
        public void WriteTo(AvarageDifference dst)
        {
            dst.Value = this.Value;
            dst.RowIndex = this.RowIndex;
        }
    }

    public class ResultDifference
    {
        public int AIndex { get; set; }
        public int BIndex { get; set; }
        public double Value { get; set; }

        /// <summary>
        /// Lists the squared per-column terms that add up to Value, each prefixed with " + ".
        /// </summary>
        public string ValueAsString { get; set; }

        public void WriteTo(ResultDifference dst)
        {
            dst.Value = this.Value;
            dst.AIndex = this.AIndex;
            dst.BIndex = this.BIndex;
            dst.ValueAsString = this.ValueAsString;
        }
    }

    public class ResultComparer
    {

        public List<double> GetAvarageRanks(SolutionMatrix solutionMatrix)
        {
            List<double> result = new List<double>();

            int height = solutionMatrix.Height;

            for (int x = 0; x < solutionMatrix.Width; x++)
            {
                double rankSumm = 0;
                for (int yCounter = 0; yCounter < height; yCounter++)
                {
                    rankSumm += solutionMatrix.Get(x, yCounter);
                }

                // A matrix with Height 0 gives NaN for every column. Example: a column holding 1,
                // 2 and 3 averages to 2.
                result.Add(rankSumm / height);
            }

            return result;
        }

        public List<AvarageDifference> GetSmallestDifferencesFromAvarageRank(SolutionMatrix solutionMatrix, int count)
        {
            List<double> avarageRank = GetAvarageRanks(solutionMatrix);
            List<AvarageDifference> result = new List<AvarageDifference>();
            for (int i = 0; i < count; i++)
            {
                // Sentinels stay in the list when there are fewer rows than count. They keep
                // RowIndex 0, which no real row gets because row numbers are stored 1-based.
                result.Add(new AvarageDifference() { Value = double.MaxValue });
            }

            int height = solutionMatrix.Height;
            for (int yCounter = 0; yCounter < height; yCounter++)
            {
                double diff = GetDifference(solutionMatrix, yCounter, avarageRank);
                ProcessDifferenceAsMin(solutionMatrix, result, yCounter, diff);
            }

            return result;
        }

        public List<AvarageDifference> GetBiggestDifferencesFromAvarageRank(SolutionMatrix solutionMatrix, int count)
        {
            List<double> avarageRank = GetAvarageRanks(solutionMatrix);
            List<AvarageDifference> result = new List<AvarageDifference>();
            for (int i = 0; i < count; i++)
            {
                // Starting at 0 lets any row enter, because a value equal to a sentinel is
                // inserted ahead of it.
                result.Add(new AvarageDifference() { Value = 0 });
            }

            int height = solutionMatrix.Height;
            for (int yCounter = 0; yCounter < height; yCounter++)
            {
                double diff = GetDifference(solutionMatrix, yCounter, avarageRank);
                ProcessDifferenceAsMax(solutionMatrix, result, yCounter, diff);
            }

            return result;
        }

        public List<ResultDifference> GetBiggestDifferences(SolutionMatrix solutionMatrix, int count)
        {
            List<ResultDifference> result = new List<ResultDifference>();
            for (int i = 0; i < count; i++)
            {
                result.Add(new ResultDifference() { Value = 0 });
            }

            int height = solutionMatrix.Height;
            // Visits each unordered pair once, height·(height−1)/2 pairs in all, and never
            // compares a row with itself.
            for (int yCounter = 0; yCounter < height - 1; yCounter++)
            {
                for (int yCounterInner = yCounter + 1; yCounterInner < height; yCounterInner++)
                {
                    double diff = GetDifference(solutionMatrix, yCounter, yCounterInner);
                    ProcessDifferenceAsMax(solutionMatrix, result, yCounter, yCounterInner, diff);
                }
            }

            return result;
        }

        /// <summary>
        /// Squared Euclidean distance between two rows. For example, rows (1, 3) and (2, 1) give 1
        /// + 4 = 5.
        /// </summary>
        private double GetDifference(SolutionMatrix solutionMatrix, int rowI, int rowJ)
        {
            double difference = 0;
            for (int x = 0; x < solutionMatrix.Width; x++)
            {
                double difference2 = solutionMatrix.Get(x, rowI) - solutionMatrix.Get(x, rowJ);
                difference += (difference2 * difference2);
            }

            return difference;
        }

        private double GetDifference(SolutionMatrix solutionMatrix, int rowI, List<double> avarageRanks)
        {
            double difference = 0;
            for (int x = 0; x < solutionMatrix.Width; x++)
            {
                double difference2 = solutionMatrix.Get(x, rowI) - avarageRanks[x];
                difference += (difference2 * difference2);
            }

            return difference;
        }

        private string GetDifferenceAsString(SolutionMatrix solutionMatrix, int rowI, int rowJ)
        {
            string result = "";
            for (int x = 0; x < solutionMatrix.Width; x++)
            {
                double difference2 = solutionMatrix.Get(x, rowI) - solutionMatrix.Get(x, rowJ);
                // Numbers use the current culture's formatting. For the rows above the result is "
                // + 1 + 4".
                result = result + " + " + (difference2 * difference2).ToString();
            }

            return result;
        }

        private void ProcessDifferenceAsMax(SolutionMatrix solutionMatrix, List<ResultDifference> dst, int rowI, int rowJ, double diff)
        {
            int dstCount = dst.Count;
            int index = GetIndexOfAsMax(dst, diff);
            // An index equal to the count means every kept entry is strictly bigger, so diff is
            // discarded. With a count of 0 the method always returns here.
            if (index > dstCount - 1) return;

            // Moves entries from index onward down one slot, working from the end so nothing is
            // overwritten before it is copied. The last entry falls off.
            for (int i = dstCount - 2; i >= index; i--)
            {
                dst[i].WriteTo(dst[i + 1]);
            }

            dst[index].Value = diff;
            // Row numbers are stored 1-based.
            dst[index].AIndex = rowI + 1;
            dst[index].BIndex = rowJ + 1;
            dst[index].ValueAsString = GetDifferenceAsString(solutionMatrix, rowI, rowJ);
        }

        private void ProcessDifferenceAsMax(SolutionMatrix solutionMatrix, List<AvarageDifference> dst, int rowI, double diff)
        {
            int dstCount = dst.Count;
            int index = GetIndexOfAsMax(dst, diff);
            if (index > dstCount - 1) return;

            for (int i = dstCount - 2; i >= index; i--)
            {
                dst[i].WriteTo(dst[i + 1]);
            }

            dst[index].Value = diff;
            dst[index].RowIndex = rowI + 1;
        }

        private void ProcessDifferenceAsMin(SolutionMatrix solutionMatrix, List<AvarageDifference> dst, int rowI, double diff)
        {
            int dstCount = dst.Count;
            int index = GetIndexOfAsMin(dst, diff);
            if (index > dstCount - 1) return;

            for (int i = dstCount - 2; i >= index; i--)
            {
                dst[i].WriteTo(dst[i + 1]);
            }

            dst[index].Value = diff;
            dst[index].RowIndex = rowI + 1;
        }

        /// <summary>
        /// The list is kept in descending order, so scanning from the end finds the last entry
        /// strictly greater than diff and the new value goes right after it. A value equal to
        /// existing entries goes ahead of them. Example with count 2 holding [5, 3]: diff 4 stops
        /// at 5 and returns 1, which gives [5, 4] and drops 3.
        /// </summary>
        private int GetIndexOfAsMax(List<ResultDifference> dst, double diff)
        {
            int dstCount = dst.Count;
            for (int i = dstCount - 1; i >= 0; i--)
            {
                if (dst[i].Value > diff)
                {
                    return i + 1;
                }
            }

            return 0;
        }

        private int GetIndexOfAsMax(List<AvarageDifference> dst, double diff)
        {
            int dstCount = dst.Count;
            for (int i = dstCount - 1; i >= 0; i--)
            {
                if (dst[i].Value > diff)
                {
                    return i + 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Mirror of GetIndexOfAsMax for an ascending list: the new value goes right after the last
        /// entry strictly smaller than it.
        /// </summary>
        private int GetIndexOfAsMin(List<AvarageDifference> dst, double diff)
        {
            int dstCount = dst.Count;
            for (int i = dstCount - 1; i >= 0; i--)
            {
                if (dst[i].Value < diff)
                {
                    return i + 1;
                }
            }

            return 0;
        }
    }
}

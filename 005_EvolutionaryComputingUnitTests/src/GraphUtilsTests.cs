/*
 * Checks the graph helpers on small series whose expected values can be traced by hand: step
 * averaging after skipped leading points, maxing over steps with spike clamping, and the scale
 * read from one or several runs.
 */
using EvolutionaryComputing.Data.Graph;
using NUnit.Framework;

namespace EvolutionaryComputing.UnitTests
{
    public class GraphUtilsTests
    {
        [Test]
        public void AveragingDropsSkipAndKeepsShortLastStep()
        {
            // Skipping one point drops the 100, and steps of two give (1+2)/2 = 1.5 and (3+4)/2 =
            // 3.5, while the lone 5 still forms its own step.
            var info = GraphUtils.MakeAvaraging(new double[] { 100, 1, 2, 3, 4, 5 }, 2, 1);
            CollectionAssert.AreEqual(new double[] { 1.5, 3.5, 5 }, info.Values);
            Assert.AreEqual(15, info.OriginalDataSum);
            // The skipped 100 is not counted.
            Assert.AreEqual(5, info.OriginalDataMax);
            Assert.AreEqual(3, info.OriginalDataAvarage);
        }

        [Test]
        public void MaxingAndClampingCapsSpikes()
        {
            // Steps of two take each pair's maximum: (0,0)→0, (0,1)→1, …, (100,0)→100. The 100
            // spike is clamped to 5 in Values but kept in NotClampedValues.
            var info = GraphUtils.MakeMaxingAndClamping(new double[] { 0, 0, 0, 1, 2, 0, 3, 0, 0, 4, 5, 5, 100, 0 }, 2, 0, 0.8);
            CollectionAssert.AreEqual(new double[] { 0, 1, 2, 3, 4, 5, 5 }, info.Values);
            CollectionAssert.AreEqual(new double[] { 0, 1, 2, 3, 4, 5, 100 }, info.NotClampedValues);
            var scale = GraphUtils.GetMinMaxAvarageMin(info);
            Assert.AreEqual(0, scale.Min);
            Assert.AreEqual(5, scale.Max);
            // The scale takes Min and Max from the clamped values, while MaxCount stays at the 14
            // original points, not the 7 steps.
            Assert.AreEqual(14, scale.MaxCount);
        }

        [Test]
        public void ScaleOverRunsAndTheirAverage()
        {
            var runs = new List<double[]> { new double[] { 4, 3, 2, 1 }, new double[] { 8, 7, 6, 5 } };
            var scale = GraphUtils.GetMinMaxAvarageMin(GraphUtils.GetDataInfos(runs, 1, 1, false, 0.85));
            Assert.AreEqual(1, scale.Min);
            // 8 lies in the skipped first iteration.
            Assert.AreEqual(7, scale.Max);
            // After the skip, the runs' minima are 1 and 5, so their average is 3.
            Assert.AreEqual(3, scale.AvarageMinimum);
            // Averaging across runs per iteration gives 6, 5, 4, 3, and steps of two then give 5.5
            // and 3.5.
            CollectionAssert.AreEqual(new double[] { 5.5, 3.5 }, GraphUtils.GetAvarages(runs, 2, 0).Values);
        }
    }
}

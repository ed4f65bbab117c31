/*
 * Checks how values from the search range are mapped into a function's own range, and how values
 * outside a range are mirrored back in. The first two tests build a scaling factor from a target
 * range with Settings.GetScalingKoef and pass it, with Settings.BoundingMin and the range's min,
 * to ValueMapper.MapToMinMax. Their asserted pairs describe a linear map from [-100, 100] onto
 * [min, max]. A parameterised test drives both overloads of BoundaryUtils.ReflectIfNecessary. A
 * source-driven test compares each scaled function's instance Evaluate with its static
 * EvaluateStatic called on points that are already mapped.
 */
using NUnit.Framework;
using EvolutionaryComputing.Utils;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Functions.Other;
using EvolutionaryComputing.Data.Functions.Selected;

namespace EvolutionaryComputing.UnitTests
{
    public class MappingTests
    {
        [SetUp]
        public void Setup()
        {
        }

        [Test]
        public void Test1()
        {
            double min = -35;
            double max = 35;
            // The same min goes to every MapToMinMax call next to this factor, so both must
            // describe one target range.
            double scalingKoef = Settings.GetScalingKoef(min, max);

            var value = ValueMapper.MapToMinMax(-100, Settings.BoundingMin, min, scalingKoef);
            // These are exact comparisons with no tolerance, so the ends and the midpoint must
            // come out as exact doubles.
            Assert.AreEqual(value, -35);
            value = ValueMapper.MapToMinMax(100, Settings.BoundingMin, min, scalingKoef);
            Assert.AreEqual(value, 35);
            value = ValueMapper.MapToMinMax(0, Settings.BoundingMin, min, scalingKoef);
            Assert.AreEqual(value, 0);
        }

        [Test]
        public void Test2()
        {
            double min = -50;
            double max = 50;
            double scalingKoef = Settings.GetScalingKoef(min, max);

            var value = ValueMapper.MapToMinMax(-100, Settings.BoundingMin, min, scalingKoef);
            Assert.AreEqual(value, -50);
            value = ValueMapper.MapToMinMax(100, Settings.BoundingMin, min, scalingKoef);
            Assert.AreEqual(value, 50);
            value = ValueMapper.MapToMinMax(0, Settings.BoundingMin, min, scalingKoef);
            Assert.AreEqual(value, 0);

            // Interior points show the map is linear: a target width of 100 against 200 halves
            // each input, so -50 gives -25 and 25 gives 12.5.
            value = ValueMapper.MapToMinMax(-50, Settings.BoundingMin, min, scalingKoef);
            Assert.AreEqual(value, -25);
            value = ValueMapper.MapToMinMax(50, Settings.BoundingMin, min, scalingKoef);
            Assert.AreEqual(value, 25);

            value = ValueMapper.MapToMinMax(-25, Settings.BoundingMin, min, scalingKoef);
            Assert.AreEqual(value, -12.5);
            value = ValueMapper.MapToMinMax(25, Settings.BoundingMin, min, scalingKoef);
            Assert.AreEqual(value, 12.5);
        }

        /// <summary>
        /// A value past a bound is mirrored at it, and again at the other bound when it lies more
        /// than the range's width beyond: bounds that do not straddle zero, or touch it, too.
        /// </summary>
        [TestCase(0.5, 1, 10, 1.5)]
        [TestCase(-12, 1, 10, 6)]
        [TestCase(-1, 0, 10, 1)]
        [TestCase(-0.5, -10, -1, -1.5)]
        [TestCase(21, 1, 10, 3)]
        [TestCase(1, -10, 0, -1)]
        public void ReflectIfNecessaryMirrorsAtBounds(double value, double min, double max, double expected)
        {
            // Traced for (-12, 1, 10): mirrored at 1 the value becomes 14, which is still 4 past
            // 10, so it is mirrored again to 6. In the same way 21 goes to -1 at 10 and then to 3
            // at 1.
            Assert.AreEqual(expected, BoundaryUtils.ReflectIfNecessary(value, min, max), 1e-12);
            Assert.AreEqual(expected, BoundaryUtils.ReflectIfNecessary(value, min, max, out bool reflection), 1e-12);
            // Every case lies outside its bounds, so the out flag must report a reflection in each
            // one.
            Assert.IsTrue(reflection);
        }

        /// <summary>
        /// Each case pairs a scaled instance Evaluate, the unscaled EvaluateStatic and the point in
        /// the function's own range where the search input should land.
        /// </summary>
        private static IEnumerable<TestCaseData> ScaledFunctions()
        {
            // -50 and 30 lie at 25 % and 65 % of [-100, 100].
            yield return new TestCaseData(new Func<IVectorXD, VectorXD, double>((x, t) => new MichalewiczSinFunc().Evaluate(x, t)),
                new Func<IVectorXD, double>(MichalewiczSinFunc.EvaluateStatic), new[] { 0.25 * Math.PI, 0.65 * Math.PI }).SetArgDisplayNames("MichalewiczSin");
            // -5 and 3 sit at 25 % and 65 % of [-10, 10].
            yield return new TestCaseData(new Func<IVectorXD, VectorXD, double>((x, t) => new SchafferAlpineFunc().Evaluate(x, t)),
                new Func<IVectorXD, double>(SchafferAlpineFunc.EvaluateStatic), new[] { -5d, 3d }).SetArgDisplayNames("SchafferAlpine");
            // -0.5 and 0.3 sit at the same fractions of [-1, 1].
            yield return new TestCaseData(new Func<IVectorXD, VectorXD, double>((x, t) => new CsendesExpFunc().Evaluate(x, t)),
                new Func<IVectorXD, double>(CsendesExpFunc.EvaluateStatic), new[] { -0.5, 0.3 }).SetArgDisplayNames("CsendesExp");
        }

        /// <summary>
        /// With scaling on, a point of the search bounds is scored where it lies in the function's
        /// own bounds.
        /// </summary>
        [TestCaseSource(nameof(ScaledFunctions))]
        public void EvaluateMapsIntoFunctionBounds(Func<IVectorXD, VectorXD, double> evaluate, Func<IVectorXD, double> evaluateStatic, double[] mapped)
        {
            var input = new VectorXD(2) { Values = new double[] { -50, 30 } };

            // A tolerance of 1e-9 absorbs rounding from the mapping before the function is
            // applied.
            Assert.AreEqual(evaluateStatic(new VectorXD(2) { Values = mapped }), evaluate(input, new VectorXD(2)), 1e-9);
        }
    }
}

using NUnit.Framework;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Helpers;

namespace EvolutionaryComputing.UnitTests
{
    /// <summary>
    /// The CEC functions with the data of input_data (copied beside the test assembly) have their
    /// optimum 0 at their own shift vector, as 004's FunctionOptimumTest evaluates them.
    /// </summary>
    public class CecFunctionTests
    {
        private const double Tolerance = 1e-8;
        private const int MaxSubFuncCount = 10;

        [SetUp]
        public void Setup()
        {
            Settings.InputDataPath = Path.Combine(TestContext.CurrentContext.TestDirectory, "input_data");
        }

        [TestCase(10)]
        [TestCase(30)]
        public void OptimumIsAtShiftVector(int dimmensions)
        {
            var functions = FunctionCreatorCec.GetAllFunctions(new DataLoader(), dimmensions).ToList();
            Assert.AreEqual(9, functions.Count);

            foreach (var function in functions)
            {
                var input = new VectorXD(dimmensions);
                function.Os.WriteTo(input);
                input.StartOffset = 0;
                var optimum = Evaluate(function, input, dimmensions);
                Assert.AreEqual(0, optimum, Tolerance, function.Name);

                // One unit away from the shift in every coordinate.
                for (var i = 0; i < dimmensions; i++)
                {
                    input.Values[i] += 1;
                }
                var away = Evaluate(function, input, dimmensions);
                Assert.Greater(away, optimum + Tolerance, function.Name);
            }
        }

        [Test]
        public void GetFunctionByNameFindsFunction()
        {
            var function = FunctionCreatorCec.GetFunctionByName(new DataLoader(), 10, "HF03");
            Assert.AreEqual("HF03", function.Name);
            Assert.AreEqual(13, function.FunctionIndex);
        }

        [Test]
        public void OffsetsCreatorSplitsDimmensions()
        {
            var offsets = new OffsetsObject(MaxSubFuncCount);
            OffsetsCreator.Create(offsets, new[] { 0.2, 0.4, 0.4 }, 10);

            CollectionAssert.AreEqual(new[] { 2, 4, 4 }, offsets.SubDims.Take(3));
            CollectionAssert.AreEqual(new[] { 0, 2, 6 }, offsets.Offsets.Take(3));

            // Every part but the last is rounded up, the last takes the rest: 3, 6, 6, 6, 9.
            OffsetsCreator.Create(offsets, new[] { 0.1, 0.2, 0.2, 0.2, 0.3 }, 30);
            Assert.AreEqual(30, offsets.SubDims.Take(5).Sum());
            for (var i = 1; i < 5; i++)
            {
                Assert.AreEqual(offsets.Offsets[i - 1] + offsets.SubDims[i - 1], offsets.Offsets[i]);
            }
        }

        /// <summary>
        /// Vectors that start at StartOffset 1 of their array: the window of nx values is copied,
        /// measured and scaled, and the value before it is left alone.
        /// </summary>
        [Test]
        public void VectorWindowFromStartOffset()
        {
            var shuffle = new PermutationVector(4) { Values = new[] { 9, 1, 2, 3 }, StartOffset = 1 };
            var shuffleCopy = new VectorXD(4);
            shuffle.WriteTo(shuffleCopy, 3);
            CollectionAssert.AreEqual(new double[] { 0, 1, 2, 3 }, shuffleCopy.Values);

            var vector = new VectorXD(4) { Values = new double[] { 7, 2, 4, 4 }, StartOffset = 1 };
            var vectorCopy = new VectorXD(4);
            vector.WriteTo(vectorCopy, 3);
            CollectionAssert.AreEqual(new double[] { 0, 2, 4, 4 }, vectorCopy.Values);

            Assert.AreEqual(6, vector.VectorSize(3), Tolerance);
            vector.SetLength(3);
            CollectionAssert.AreEqual(new double[] { 7, 1, 2, 2 }, vector.Values);
        }

        private static double Evaluate(ICecFunction function, VectorXD input, int dimmensions)
        {
            return function.Evaluate(input, new VectorXD(dimmensions), new VectorXD(dimmensions), new VectorXD(dimmensions),
                new VectorXD(dimmensions), dimmensions, new OffsetsObject(MaxSubFuncCount),
                new double[MaxSubFuncCount], new double[MaxSubFuncCount], 1, 1);
        }
    }
}

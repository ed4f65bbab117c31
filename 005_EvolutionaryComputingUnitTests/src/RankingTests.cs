/*
 * Checks the statistics used to compare solvers over a set of test functions. Each ranking test
 * fills a DimmensionResult with SolverResult objects, whose per-function values are set through
 * CreateSolverResult. It then asks RankComputer for plain or tie-averaged ranks, or
 * FriedmanRankComputer for a probability. Ranks are read back through RankMatrix.GetRank by
 * function index and solver index, with CheckRanks walking one function's row. A separate test
 * pins MathNet chi-squared quantiles at 95 % for two to five degrees of freedom.
 */
using System.Collections.Generic;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Data.Results;
using EvolutionaryComputing.Data.Results.Data;
using EvolutionaryComputing.Results;
using NUnit.Framework;

using MathNet.Numerics.Distributions;

namespace EvolutionaryComputing.UnitTests
{
    public class RankingTests
    {
        [SetUp]
        public void Setup()
        {
        }
        [Test]
        public void Test0()
        {
            // ChiSquared.InvCDF(df, p) returns the point below which a fraction p of the
            // distribution lies. Its values of about 5.991, 7.815, 9.488 and 11.07 for 2 to 5
            // degrees of freedom fall inside these windows.
            var invCdf = ChiSquared.InvCDF(2, 0.95);
            Assert.That(invCdf, Is.AtLeast(5.99));
            Assert.That(invCdf, Is.AtMost(5.992));

            invCdf = ChiSquared.InvCDF(2, 0.95);
            Assert.That(invCdf, Is.AtLeast(5.99));
            Assert.That(invCdf, Is.AtMost(6));

            invCdf = ChiSquared.InvCDF(3, 0.95);
            Assert.That(invCdf, Is.AtLeast(7.81));
            Assert.That(invCdf, Is.AtMost(7.815));

            invCdf = ChiSquared.InvCDF(4, 0.95);
            Assert.That(invCdf, Is.AtLeast(9.48));
            Assert.That(invCdf, Is.AtMost(9.488));

            invCdf = ChiSquared.InvCDF(5, 0.95);
            Assert.That(invCdf, Is.AtLeast(11));
            Assert.That(invCdf, Is.AtMost(11.1));
        }
        /// <summary>
        /// Stores values[k] as the average minimum of function k, so the values must follow the
        /// order of functionNames.
        /// </summary>
        private SolverResult CreateSolverResult(string solverName, IEnumerable<string> functionNames, double[] values)
        {
            SolverResult result = new SolverResult(solverName, solverName, functionNames, 1);
            int i = 0;
            foreach (var v in values)
            {
                result.SetAvarageMinimum(i, v, 0);
                i++;
            }
            return result;
        }
        [Test]
        public void Test1()
        {
            var names = new List<string>()
            {
                "f1", "f2", "f3", "f4", "f5"
            };
            // Five solver slots are filled in order below, and the expected ranks assume that slot
            // i holds solver i.
            DimmensionResult dimResult = new DimmensionResult(5, 1);
            int index = 0;
            var values = new List<double[]>()
            {
                new double[]{ 1, 2, 3.8, 4.5, 5.3 },
                new double[]{ 1.3, 2.1, 3.7, 4.3, 5.4 },
                new double[]{ 1.1, 2.2, 3.6, 4.2, 5.2 },
                new double[]{ 1.8, 2.3, 3.9, 4.4, 5.5 },
                new double[]{ 1.2, 2.5, 3.4, 4.1, 5.1 }
            };
            dimResult.SolverResults[index++] = CreateSolverResult("1", names, values[0]);
            dimResult.SolverResults[index++] = CreateSolverResult("2", names, values[1]);
            dimResult.SolverResults[index++] = CreateSolverResult("3", names, values[2]);
            dimResult.SolverResults[index++] = CreateSolverResult("4", names, values[3]);
            dimResult.SolverResults[index++] = CreateSolverResult("5", names, values[4]);

            var rankComputer = new RankComputer();
            RankMatrix ranks = rankComputer.GetRanks(dimResult);
            // Rows are functions and columns are solvers, the transpose of values. The
            // lowest value gets rank 1: for f1 the values 1, 1.3, 1.1, 1.8, 1.2 give ranks 1, 4,
            // 2, 5, 3.
            var expectedRanks = new List<double[]>()
            {
                new double[]{ 1, 4, 2, 5, 3},
                new double[]{ 1, 2, 3, 4, 5},
                new double[]{ 4, 3, 2, 5, 1},
                new double[]{ 5, 3, 2, 4, 1},
                new double[]{ 3, 4, 2, 5, 1}
            };
            index = 0;
            // Arguments are evaluated left to right and index++ yields the old value, so the row
            // that is read and the function index that is passed match.
            CheckRanks(ranks, expectedRanks[index], index++);
            CheckRanks(ranks, expectedRanks[index], index++);
            CheckRanks(ranks, expectedRanks[index], index++);
            CheckRanks(ranks, expectedRanks[index], index++);
            CheckRanks(ranks, expectedRanks[index], index++);
        }

        /// <summary>
        /// Compares one function's row solver by solver with exact equality, so averaged ranks must
        /// come out as exact halves.
        /// </summary>
        private void CheckRanks(RankMatrix rankMatrix, double[] expectedRanks, int functionIndex)
        {
            int solverIndex = 0;
            foreach (var expectedRank in expectedRanks)
            {
                Assert.That(rankMatrix.GetRank(functionIndex, solverIndex), Is.EqualTo(expectedRank));
                solverIndex++;
            }
        }

        [Test]
        public void Test2()
        {
            var names = new List<string>()
            {
                "f1", "f2", "f3", "f4", "f5", "f6", "f7", "f8", "f9", "f10"
            };
            // Three solvers over ten functions, with tied values to exercise rank averaging.
            DimmensionResult dimResult = new DimmensionResult(3, 1);
            int index = 0;
            var values = new List<double[]>()
            {
                new double[]{ 4, 6, 3, 4, 3, 2, 2, 7, 6, 5 },
                new double[]{ 5, 6, 8, 7, 7, 8, 4, 6, 4, 5 },
                new double[]{ 2, 4, 4, 3, 2, 2, 1, 4, 3, 2 }
            };

            // The slot index is read before values[index++] runs, so slot i receives values[i].
            dimResult.SolverResults[index] = CreateSolverResult("1", names, values[index++]);
            dimResult.SolverResults[index] = CreateSolverResult("2", names, values[index++]);
            dimResult.SolverResults[index] = CreateSolverResult("2", names, values[index++]);
            var rankComputer = new RankComputer();
            // Tied values share the mean of the ranks they occupy.
            var ranks = rankComputer.GetAvarageRanks(dimResult);


            // f2 has 6, 6, 4: the third solver takes rank 1 and the tied pair splits ranks 2 and 3
            // as 2.5 each. f6 has 2, 8, 2, so its tied pair splits ranks 1 and 2 as 1.5 each.
            var expectedRanks = new List<double[]>()
            {
                new double[]{2, 3, 1},
                new double[]{2.5, 2.5, 1},
                new double[]{1, 3, 2},
                new double[]{2, 3, 1},
                new double[]{2, 3, 1},
                new double[]{1.5, 3, 1.5},
                new double[]{2, 3, 1},
                new double[]{3, 2, 1},
                new double[]{3, 2, 1},
                new double[]{2.5, 2.5, 1},
            };
            int funcIndex = 0;
            CheckRanks(ranks, expectedRanks[funcIndex], funcIndex++);
            CheckRanks(ranks, expectedRanks[funcIndex], funcIndex++);
            CheckRanks(ranks, expectedRanks[funcIndex], funcIndex++);
            CheckRanks(ranks, expectedRanks[funcIndex], funcIndex++);
            CheckRanks(ranks, expectedRanks[funcIndex], funcIndex++);
            CheckRanks(ranks, expectedRanks[funcIndex], funcIndex++);
            CheckRanks(ranks, expectedRanks[funcIndex], funcIndex++);
            CheckRanks(ranks, expectedRanks[funcIndex], funcIndex++);
            CheckRanks(ranks, expectedRanks[funcIndex], funcIndex++);
            CheckRanks(ranks, expectedRanks[funcIndex], funcIndex++);
        }

        [Test]
        public void Test3()
        {
            var names = new List<string>()
            {
                "f1", "f2", "f3", "f4", "f5", "f6", "f7", "f8", "f9", "f10"
            };
            // Same three solvers and values as Test2.
            var dimResult = new DimmensionResult(3, 1);
            int index = 0;
            var values = new List<double[]>()
            {
                new double[]{ 4, 6, 3, 4, 3, 2, 2, 7, 6, 5 },
                new double[]{ 5, 6, 8, 7, 7, 8, 4, 6, 4, 5 },
                new double[]{ 2, 4, 4, 3, 2, 2, 1, 4, 3, 2 }
            };

            dimResult.SolverResults[index] = CreateSolverResult("1", names, values[index++]);
            dimResult.SolverResults[index] = CreateSolverResult("2", names, values[index++]);
            dimResult.SolverResults[index] = CreateSolverResult("2", names, values[index++]);
            var friedman = new FriedmanRankComputer();
            double probability = friedman.GetProbability(dimResult);


            // The rank sums from Test2's expected rows are 21.5, 27 and 11.5. They give
            // 12/(10·3·4)·(21.5² + 27² + 11.5²) − 3·10·4 = 12.35. The chi-squared upper tail at 2
            // degrees of freedom, exp(−12.35/2), is about 0.002081, which lies inside this window.
            Assert.That(probability, Is.AtMost(0.00209));
            Assert.That(probability, Is.AtLeast(0.00208));
        }
    }
}

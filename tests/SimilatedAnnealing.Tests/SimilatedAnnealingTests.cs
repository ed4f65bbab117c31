/*
 * Exercises the annealing and random-search solvers on sphere-like (DeJong), Schwefel and knapsack
 * problems. The benchmark tests check only loose quality bounds, because the solvers are random.
 * Other tests check the recorded value curves: descending for minimisation, ascending for the
 * maximised knapsack. Small probe subclasses expose the protected acceptance probability and
 * working instance. The remaining tests pin the knapsack scoring, neighbour bounds and the
 * brute-force subset generator.
 */
using NUnit.Framework;
using SimilatedAnnealing;
using SimilatedAnnealing.Functions;
using SimilatedAnnealing.Solvers;

namespace SimilatedAnnealing.Tests;

public class SimulatedAnnealingTests
{
    /// <summary>
    /// The best of all runs, so a single bad run cannot fail a bound.
    /// </summary>
    private static double BestMin(IEnumerable<IFunctionSolution> runs) => runs.Min(x => x.Min);

    // Five items, capacity 10: the best pack is items 1, 2 and 3 (weight 10, price 22).
    private static Knapsack SmallKnapsack() => new Knapsack(10, new List<KnapsackItem>
    {
        new KnapsackItem(0, 5, 10), new KnapsackItem(1, 4, 8), new KnapsackItem(2, 3, 7),
        new KnapsackItem(3, 3, 7), new KnapsackItem(4, 6, 9)
    });

    [Test]
    public void BenchmarkSimulatedAnnealingReachesKnownMinima()
    {
        // The argument is the dimension. Schwefel's minimum is about -418.98 per dimension, so the
        // bound asks for 90 % of it in 5 dimensions.
        Assert.That(BestMin(new Benchmark().RunDejong1SA(5)), Is.LessThan(0.01));
        Assert.That(BestMin(new Benchmark().RunDejong2SA(5)), Is.LessThan(1));
        Assert.That(BestMin(new Benchmark().RunSchwefelSA(5)), Is.LessThan(-418.98 * 5 * 0.9));
    }

    [Test]
    public void BenchmarkRandomSearchNeverWorsens()
    {
        var runs = new Benchmark().RunDejong1RS(2);
        // 30 runs, each recording 20000 values.
        Assert.That(runs.Count(), Is.EqualTo(30));
        foreach (var run in runs)
        {
            var values = run.Values.ToArray();
            Assert.That(values.Length, Is.EqualTo(20000));
            // NUnit's ordering allows equal neighbours, so the record is a running best that may
            // stay flat but never rises.
            Assert.That(values, Is.Ordered.Descending);
            Assert.That(run.Min, Is.EqualTo(values.Last()).And.LessThan(0.1));
        }
    }

    [Test]
    public void BenchmarkTestRunsOnItsOwnSolvers()
    {
        // The constructor sets the dimension to 3, which scales the Schwefel bound, here at 80 %.
        var benchmark = new BenchmarkTest(3);
        Assert.That(BestMin(benchmark.RunDejong1SA()), Is.LessThan(0.01));
        Assert.That(BestMin(benchmark.RunSchwefelRS()), Is.LessThan(-418.98 * 3 * 0.8));
    }

    [Test]
    public void KnapsackSimulatedAnnealingMatchesBruteForce()
    {
        var bruteForce = new KnapsackBenchmark().KnapsackBruteForce(SmallKnapsack()).Single();
        // 22 is items 1, 2 and 3. Any other subset within capacity 10 scores less.
        Assert.That(bruteForce.Max, Is.EqualTo(22));

        var annealing = new KnapsackBenchmark().KnapsackSA(SmallKnapsack());
        // Only the best run must reach 22, while each run must keep a rising curve.
        Assert.That(annealing.Max(x => x.Max), Is.EqualTo(22));
        foreach (var run in annealing)
        {
            // Knapsack maximises: the best value is Max and the curve never falls.
            Assert.That(run.Values, Is.Ordered.Ascending);
            Assert.That(run.Max, Is.EqualTo(run.Values.Last()).And.GreaterThanOrEqualTo(run.Min));
        }
    }

    [Test]
    public void BruteForceMarksOnlyTheChosenItems()
    {
        var knapsack = SmallKnapsack();
        // The return value is ignored. Brute force marks Selected on the passed knapsack's own
        // items.
        new KnapsackBenchmark().KnapsackBruteForce(knapsack);
        Assert.That(knapsack.Items.Where(x => x.Selected).Select(x => x.Id), Is.EqualTo(new[] { 1, 2, 3 }));
    }

    [Test]
    public void RandomSearchMaximizesTheKnapsack()
    {
        var knapsack = SmallKnapsack();
        var run = new RandomSearch<KnapsackItem>(knapsack, 5).Solve(new FunctionSolution<KnapsackItem>(), 1000);
        Assert.That(run.Max, Is.EqualTo(22));
        // BestInstance must be the packing that scored 22, not only the value.
        Assert.That(knapsack.Evaluate(run.BestInstance.ToList()), Is.EqualTo(22));
        Assert.That(run.Values, Is.Ordered.Ascending);
    }

    [Test]
    public void SimulatedAnnealingV2AndV3ApproachTheSphereMinimum()
    {
        var v2 = new SimulatedAnnealingV2<double>(new DeJong1(0.1), 3).Solve(new FunctionSolution<double>(), 30000);
        Assert.That(v2.Min, Is.LessThan(1));
        // V2 records exactly one value per step.
        Assert.That(v2.Values.Count(), Is.EqualTo(30000));

        // These arguments give V3 a longer schedule than the two-argument form used below.
        var v3 = new SimulatedAnnealingV3<double>(new DeJong1(0.1), 0.001, 800, 0.95, 3).Solve(new FunctionSolution<double>(), 30000);
        Assert.That(v3.Min, Is.LessThan(0.1));
        Assert.That(v3.Values, Is.Ordered.Descending);
    }

    [Test]
    public void SimulatedAnnealingV3StepsOnABudgetBelowHalfItsLevels()
    {
        // 400 steps over about 880 temperature levels. One run may wander off and never beat its
        // start; all five hardly ever do.
        var runs = Enumerable.Range(0, 5)
            .Select(_ => new SimulatedAnnealingV3<double>(new DeJong1(0.1), 5).Solve(new FunctionSolution<double>(), 400));
        // Min < Max means a run went below its first recorded value. Requiring only one success
        // out of five keeps a rare stall from failing the test.
        Assert.That(runs.Count(x => x.Min < x.Max), Is.GreaterThan(0));
    }

    [Test]
    public void SimulatedAnnealingV2ReportsItsBestRestart()
    {
        // A full restart takes 18750 steps, so a second one gets the last 10 from a random start.
        var deJong1 = new DeJong1(0.1);
        // 18760 = 18750 + 10.
        var run = new SimulatedAnnealingV2<double>(deJong1, 3).Solve(new FunctionSolution<double>(), 18760);
        // Min is the best over both restarts, and BestInstance must evaluate to it.
        Assert.That(deJong1.Evaluate(run.BestInstance.ToList()), Is.EqualTo(run.Min));
        // The second restart's record starts again from its random start after the first one's.
        var values = run.Values.ToArray();
        // Index 18750 is the first step of the second restart.
        Assert.That(values[18750], Is.GreaterThan(values[18749]));
    }

    // Reach the annealing solvers' acceptance rule and working instance.
    private class AnnealingProbe(IFunction<double> f, double minTemp, double maxTemp) : SimulatedAnnealing<double>(f, minTemp, maxTemp, 0.985, 10)
    {
        /// <summary>
        /// Exposes the protected acceptance rule so it can be called with chosen values.
        /// </summary>
        public double Probability(double fx, double fx0, double t) => GetProbability(fx, fx0, t);
        /// <summary>
        /// The working instance after Solve, not the best one.
        /// </summary>
        public List<double> Current => Instance;
    }
    private class AnnealingV2Probe(IFunction<double> f) : SimulatedAnnealingV2<double>(f, 2)
    {
        public double Probability(double fx, double fx0, double t) => GetProbability(fx, fx0, t);
    }
    private class AnnealingV3Probe(IFunction<double> f) : SimulatedAnnealingV3<double>(f, 2)
    {
        public double Probability(double fx, double fx0, double t) => GetProbability(fx, fx0, t);
    }

    [Test]
    public void AnnealingKeepsAWorseMaximumOnlyByChance()
    {
        // Maximisation reverses which difference counts as worse in the acceptance rule.
        var maximized = new DeJong1(0.1) { MinimizationMaximization = MinimizationMaximization.Maximization };
        // Maximizing, 10 after 15 is worse by 5: at T=10 it is kept with exp(-0.5).
        Assert.That(new AnnealingProbe(maximized, 0.001, 600).Probability(10, 15, 10), Is.EqualTo(Math.Exp(-0.5)).Within(1e-12));
        // All three annealing versions must give the same acceptance probability.
        Assert.That(new AnnealingV2Probe(maximized).Probability(10, 15, 10), Is.EqualTo(Math.Exp(-0.5)).Within(1e-12));
        Assert.That(new AnnealingV3Probe(maximized).Probability(10, 15, 10), Is.EqualTo(Math.Exp(-0.5)).Within(1e-12));
        // A better value is always accepted.
        Assert.That(new AnnealingProbe(maximized, 0.001, 600).Probability(15, 10, 10), Is.EqualTo(1));
    }

    [Test]
    public void AnnealingPutsARejectedNeighbourBack()
    {
        // So cold that no worse neighbour is kept, and too short to stall (1000 steps in 10
        // dimensions) and jump back: the working instance ends on the best one.
        var deJong1 = new DeJong1(0.1);
        for (int i = 0; i < 3; i++)
        {
            // At these temperatures, exp(-Δ/T) for any worse neighbour is effectively 0.
            var annealing = new AnnealingProbe(deJong1, 1e-12, 1e-9);
            var run = annealing.Solve(new FunctionSolution<double>(), 500);
            // The working instance ends on the best value only if every rejected neighbour was
            // restored. Three repeats cover different random paths.
            Assert.That(deJong1.Evaluate(annealing.Current), Is.EqualTo(run.Min));
        }
    }

    [Test]
    public void OverweightKnapsackScoresZero()
    {
        var knapsack = SmallKnapsack();
        // All five items weigh 21, over the capacity of 10, so the score is 0 rather than a
        // penalised price.
        var all = knapsack.Items.Select(x => x.Copy(true)).ToList();
        Assert.That(knapsack.Evaluate(all), Is.EqualTo(0));
        Assert.That(knapsack.EvaluateByPermutation(new[] { 1, 1, 1, 1, 1 }), Is.EqualTo(0));
        // A 0/1 vector over item order selects items 1, 2 and 3. Both an array and a list are
        // accepted.
        Assert.That(knapsack.EvaluateByPermutation(new List<int> { 0, 1, 1, 1, 0 }), Is.EqualTo(22));
    }

    [Test]
    public void NeighbourStaysInsideTheBounds()
    {
        var generator = new DoubleInstanceGenerator(-5, 5, 0.1);
        // Values at and next to the bounds start at the edges, where a step could leave the range.
        var instance = new List<double> { -5, 5, 0, 4.9, -4.9 };
        for (int i = 0; i < 1000; i++)
        {
            // The neighbour is written in place, so each round starts from the previous neighbour.
            generator.WriteNeighbourInstance(instance, 10);
            Assert.That(instance, Is.All.InRange(-5.0, 5.0));
        }
    }

    [Test]
    public void BruteForceGeneratorVisitsEverySubsetOnce()
    {
        Assert.That(BruteForceGenerator.Validate(10), Is.True);
        // C(5,2) = 5·4/2 = 10.
        Assert.That(BruteForceGenerator.ComputeCombinationsCount(5, 2), Is.EqualTo(10));
    }
}

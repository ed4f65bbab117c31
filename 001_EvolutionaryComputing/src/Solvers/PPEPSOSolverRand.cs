/*
 * Runs particle swarm optimisation until MaxFes evaluations are spent, pulling each particle
 * toward its personal best and toward the global best as it stood at the start of the generation.
 * Solve initializes, randomizes and evaluates the population, then calls SetNextPopulation with
 * PSOStrategy until the evaluation count reaches MaxFes. PSOStrategy moves one particle, bounds
 * and evaluates it, updates the personal and global bests and tracks stagnation in the shared
 * counter array. A particle that goes more than MaxNoUpdates steps without a new global best gets
 * a fresh random personal best inside the bounds.
 */
using System;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Functions;

namespace EvolutionaryComputing.Solvers;

public class PPEPSOSolverRand : ISolver
{
    protected int Dimmensions { get; set; }
    protected int MaxFes { get; set; }
    protected int PopulationSize { get; set; }
    protected int MaxNoUpdates { get; set; }
    protected IFunction Function { get; set; }
    protected RandomDoubleGenerator RandomDoubleGenerator { get; set; }
    protected RandomIntGenerator RandomIntGenerator { get; set; }

    protected PPEPSOPopulationRand Population { get; set; }

    public string Name { get; } = "PPEPSORand";

    protected double C1 { get; } = 1.49618;
    protected double C2 { get; } = 1.49618;
    protected double W { get; } = 0.7298;

    private VectorXD TempVectorForScaling;

    public PPEPSOSolverRand(
        int dimmensions,
        int maxFes,
        double boundingMin,
        double boundingMax
        )
    {
        Dimmensions = dimmensions;
        TempVectorForScaling = new VectorXD(dimmensions);
        MaxFes = maxFes;
        PopulationSize = GetPopulationSize(dimmensions);

        // A tenth of the generation count. With 30 dimensions (50 particles) and 10000
        // evaluations, that is 200 generations and a limit of 20.
        MaxNoUpdates = CalculateIterationsCount(MaxFes, PopulationSize) / 10;

        RandomIntGenerator = new RandomIntGenerator();
        RandomDoubleGenerator = new RandomDoubleGenerator();

        Population = new PPEPSOPopulationRand(boundingMin, boundingMax, PopulationSize, dimmensions);
    }

    /// <summary>
    /// Population grows in steps with dimension: 10, 20 or 50 particles.
    /// </summary>
    private int GetPopulationSize(int dimmensions)
    {
        if (dimmensions <= 2)
        {
            return 10;
        }
        else if (dimmensions <= 10)
        {
            return 20;
        }
        else
        {
            return 50;
        }
    }

    public FunctionSolution Solve(IFunction function)
    {
        Function = function;
        Population.Init();
        var functionSolution = new FunctionSolution();
        Population.InitializeRandom();

        // The initial evaluation of every particle counts toward the budget.
        int functionEvaluations = Population.EvaluateAndRememberBest(function, TempVectorForScaling);
        functionSolution.Max = Population.BestInstance.Value;

        var maxFe = CalculateIterationsCount(MaxFes, PopulationSize);
        var it = 0;
        // The budget is checked only between generations, so a whole generation runs even when it
        // crosses MaxFes.
        while (functionEvaluations < MaxFes)
        {
            functionEvaluations += Population.SetNextPopulation(PSOStrategy, C1, C2, W);
            it++;
        }

        functionSolution.BestInstance = Population.BestInstance;
        functionSolution.Iteration = functionEvaluations;
        functionSolution.Values = Population.Values;
        functionSolution.Min = Population.BestInstance.Value;

        return functionSolution;
    }

    private int CalculateIterationsCount(
        int maxFes,
        int populationSize
        )
    {
        // Rounds up: 1000 over 20 gives 50, and 1001 over 20 gives 51.
        return (int)Math.Ceiling((double)maxFes / populationSize);
    }

    private bool PSOStrategy(VectorXD xi, VectorXD speed, VectorXD pBest, int[] noUpdates, double c1, double c2, double w, int itemIndex)
    {
        var si = speed.Values;
        var pi = pBest.Values;
        // Particles later in the loop are still pulled toward the generation-start best, not
        // toward improvements made earlier in the same loop.
        var pg = Population.PrevBestInstance.Values;
        var xii = xi.Values;

        var min = Population.InstanceGenerator.Min;
        var max = Population.InstanceGenerator.Max;

        var count = xii.Length;
        for (int i = 0; i < count; i++)
        {
            var r1 = RandomDoubleGenerator.GenerateZeroToOne();
            var r2 = RandomDoubleGenerator.GenerateZeroToOne();

            // The previous velocity is scaled by w and added to pulls toward the personal best and
            // the generation-start global best, with fresh r1 and r2 drawn for each coordinate.
            si[i] = (si[i] * w) + (c1 * r1 * (pi[i] - xii[i])) + (c2 * r2 * (pg[i] - xii[i]));
            xii[i] = EvolutionaryComputing.Utils.BoundaryUtils.ReflectIfNecessary(xii[i] + si[i], min, max);
        }

        xi.Value = Function.Evaluate(xi, TempVectorForScaling);

        if (xi.Value < pBest.Value)
        {
            // The personal best takes the new position before the global check, so a stagnation
            // reset below replaces this improvement.
            xi.WriteTo(pBest);
            if (xi.Value < Population.BestInstance.Value)
            {
                xi.WriteTo(Population.BestInstance);

                // The counter resets only when this particle sets a new global best.
                noUpdates[itemIndex] = 0;
            }
            else
            {
                noUpdates[itemIndex]++;
                if (noUpdates[itemIndex] > MaxNoUpdates)
                {
                    // Only the personal best is redrawn; position and velocity are kept. The
                    // counter is not reset, so each further step without a new global best draws
                    // another random personal best.
                    Population.InstanceGenerator.WriteRandomInstance(pBest);
                }
            }

            return true;
        }

        noUpdates[itemIndex]++;
        if (noUpdates[itemIndex] > MaxNoUpdates)
        {
            Population.InstanceGenerator.WriteRandomInstance(pBest);
        }

        // False means the personal best did not improve; SetNextPopulation does not use the
        // result.
        return false;
    }

}

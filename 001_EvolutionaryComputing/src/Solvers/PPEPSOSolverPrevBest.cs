/*
 * Runs particle swarm optimisation on a function until the evaluation budget is used up. Each
 * particle is pulled toward its personal best and toward the global best as it stood at the start
 * of the generation. Solve resets, randomizes and evaluates the population, then repeatedly calls
 * SetNextPopulation with PSOStrategy, which moves, bounds and evaluates one particle at a time. A
 * particle that goes more than MaxNoUpdates steps without setting a new global best has its
 * personal best replaced by LastUpdatorBestInstance. That vector is the earlier personal best of
 * the particle that most recently set a global best.
 */
using System;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Functions;

namespace EvolutionaryComputing.Solvers;

public class PPEPSOSolverPrevBest : ISolver
{
    protected int Dimmensions { get; set; }
    protected int MaxFes { get; set; }
    protected int PopulationSize { get; set; }
    protected int MaxNoUpdates { get; set; }
    protected IFunction Function { get; set; }
    protected RandomDoubleGenerator RandomDoubleGenerator { get; set; }
    protected RandomIntGenerator RandomIntGenerator { get; set; }

    protected PPEPSOPopulationRand Population { get; set; }

    public string Name { get; } = "PPEPSOPrevBest";

    /// <summary>
    /// C1 and C2 weight the pulls toward the personal and global best, and W scales the previous
    /// velocity.
    /// </summary>
    protected double C1 { get; } = 1.49618;
    protected double C2 { get; } = 1.49618;
    protected double W { get; } = 0.7298;

    /// <summary>
    /// Scratch vector handed to Function.Evaluate, allocated once and reused for every evaluation.
    /// </summary>
    private VectorXD TempVectorForScaling;

    public PPEPSOSolverPrevBest(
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

        // The stagnation limit is a tenth of the generation count. For example, 10000 evaluations
        // with 20 particles give 500 generations and a limit of 50.
        MaxNoUpdates = CalculateIterationsCount(MaxFes, PopulationSize) / 10;

        RandomIntGenerator = new RandomIntGenerator();
        RandomDoubleGenerator = new RandomDoubleGenerator();

        Population = new PPEPSOPopulationRand(boundingMin, boundingMax, PopulationSize, dimmensions);
    }

    /// <summary>
    /// Two or fewer dimensions give 10 particles, 3 to 10 give 20, and anything larger gives 50.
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

        int functionEvaluations = Population.EvaluateAndRememberBest(function, TempVectorForScaling);
        // Max records the best value after the random start, and Min records the best value at the
        // end of the run.
        functionSolution.Max = Population.BestInstance.Value;

        var maxFe = CalculateIterationsCount(MaxFes, PopulationSize);
        var it = 0;
        // Evaluations grow by the population size per generation, so the total can pass MaxFes: a
        // budget of 1010 with 50 particles stops at 1050.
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
        // Ceiling division, so a partial generation counts: 1010 evaluations over 50 particles
        // gives 21.
        return (int)Math.Ceiling((double)maxFes / populationSize);
    }

    private bool PSOStrategy(VectorXD xi, VectorXD speed, VectorXD pBest, int[] noUpdates, double c1, double c2, double w, int itemIndex)
    {
        var si = speed.Values;
        var pi = pBest.Values;
        // The social attractor is the snapshot taken at the start of the generation, not the live
        // BestInstance.
        var pg = Population.PrevBestInstance.Values;
        var xii = xi.Values;

        var min = Population.InstanceGenerator.Min;
        var max = Population.InstanceGenerator.Max;

        var count = xii.Length;
        for (int i = 0; i < count; i++)
        {
            var r1 = RandomDoubleGenerator.GenerateZeroToOne();
            var r2 = RandomDoubleGenerator.GenerateZeroToOne();

            si[i] = (si[i] * w) + (c1 * r1 * (pi[i] - xii[i])) + (c2 * r2 * (pg[i] - xii[i]));
            // The new coordinate is the old one plus the updated velocity, passed through
            // ReflectIfNecessary with the generator's bounds.
            xii[i] = EvolutionaryComputing.Utils.BoundaryUtils.ReflectIfNecessary(xii[i] + si[i], min, max);
        }

        xi.Value = Function.Evaluate(xi, TempVectorForScaling);

        if (xi.Value < pBest.Value)
        {
            if (xi.Value < Population.BestInstance.Value)
            {
                xi.WriteTo(Population.BestInstance);
                // This is stored before pBest is overwritten below, so the saved vector is this
                // particle's previous personal best, not its new position.
                Population.SetLastUpdatorBestInstance(pBest);
                noUpdates[itemIndex] = 0;
            }
            else
            {
                // Improving the personal best without beating the global best still counts as a
                // stagnant step.
                noUpdates[itemIndex]++;
                if (noUpdates[itemIndex] > MaxNoUpdates)
                {
                    // Returning here keeps the reset from being overwritten by the current position.
                    Population.WriteLastUpdatorBestInstanceTo(pBest);
                    return true;
                }
            }

            xi.WriteTo(pBest);
            return true;
        }

        // There was no personal improvement, so the step is counted and, past the limit, the
        // personal best is reset to the stored vector. The return value is true only when the
        // position beat the personal best.
        noUpdates[itemIndex]++;
        if (noUpdates[itemIndex] > MaxNoUpdates)
        {
            Population.WriteLastUpdatorBestInstanceTo(pBest);
        }

        return false;
    }

}

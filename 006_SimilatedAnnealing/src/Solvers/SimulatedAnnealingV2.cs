/*
 * Restarting simulated annealing. The public Solve fixes the schedule, then calls the private
 * Solve repeatedly, each run from a new random start with 30 neighbour steps per temperature
 * level, until the object's Iteration counter reaches the budget; the run with the best value
 * wins. Per-run values live in a SimulatedAnnealingState, while Iteration counts steps across all
 * runs and indexes the shared trace. Metropolis uses the usual acceptance rule with neighbour
 * scale 1 and no return to the best on stagnation.
 */
using SimilatedAnnealing.Functions;

namespace SimilatedAnnealing.Solvers;

public class SimulatedAnnealingV2<T> : ISolver<T>
{
    protected int NeighbourhoodPercentage { get; set; } = 10;
    protected int Dimmension { get; set; }
    protected double MaxTemperature { get; set; } = 600;
    protected double MinTemperature { get; set; } = 0.001;
    protected double FinalTemperature { get; set; }

    protected double CoolingRatio { get; set; } = 0.985;

    protected int MaxIterations { get; set; }
    protected int Iteration { get; set; }
    protected int MetropolisCalls { get; set; } = 15;

    protected IFunction<T> Function { get; set; }
    protected RandomDoubleGenerator RandomDoubleGenerator { get; set; }

    public SimulatedAnnealingV2(IFunction<T> function, int dimmensions)
    {
        Dimmension = dimmensions;
        RandomDoubleGenerator = new RandomDoubleGenerator();
        Function = function;
    }

    public SimulatedAnnealingV2(IFunction<T> function, double minTemp, double maxTemp, double coolingRatio, int dimmensions)
    {
        Dimmension = dimmensions;
        RandomDoubleGenerator = new RandomDoubleGenerator();
        Function = function;
        MinTemperature = minTemp;
        MaxTemperature = maxTemp;
        CoolingRatio = coolingRatio;
    }

    public void SetParameters(double minTemp, double maxTemp, double coolingRatio)
    {
        MinTemperature = minTemp;
        MaxTemperature = maxTemp;
        CoolingRatio = coolingRatio;
    }

    public FunctionSolution<T> Solve(FunctionSolution<T> solutionDst, int iterations)
    {
        // These overwrite any values from the constructor or SetParameters, so every call cools
        // from 300 to 0.001 by 0.98. That is about 625 levels, or 18,750 steps per full run at 30
        // steps each, so a budget of 50,000 gives two full runs and most of a third.
        MinTemperature = 0.001;
        MaxTemperature = 300;
        CoolingRatio = 0.98;
        MaxIterations = iterations;
        Iteration = 0;

        // One state object serves every run. Values is sized to the whole budget, and each run
        // replaces GlobalMin and LocalMin with its own start value before using them.
        var state = new SimulatedAnnealingState<T>()
        {
            Iteration = 0,
            Values = new double[iterations],
            GlobalMin = int.MaxValue,
            LocalMin = int.MaxValue,
            GlobalMinInstance = Function.InstanceGenerator.GetInitialInstance(Dimmension)
        };

        // A single result object is reused across restarts. Fields are copied out of it, and
        // BestInstance into a list of its own, but Values still points to the shared state array.
        var dst = new FunctionSolution<T>();
        // Sentinels that the first run's result replaces, unless its value lies beyond the int
        // range.
        solutionDst.Min = int.MaxValue;
        solutionDst.Max = int.MinValue;
        // Each pass is one full or budget-cut run; the loop ends only through Iteration, which
        // Metropolis advances.
        while (Iteration < MaxIterations)
        {
            var runSolution = Solve(dst, state);
            if (Function.MinimizationMaximization == MinimizationMaximization.Minimization)
            {
                // Strict comparison, so on a tie the earlier run is kept.
                if (runSolution.Min < solutionDst.Min)
                {
                    solutionDst.Min = runSolution.Min;
                    solutionDst.Max = runSolution.Max;
                    // The next run's WriteRandomInstance writes into state.GlobalMinInstance,
                    // which is why the winner's list is copied here.
                    solutionDst.BestInstance = runSolution.BestInstance.ToList();
                    // The array holds the traces of all runs back to back, and each entry is the
                    // running best of its own run, not of all runs.
                    solutionDst.Values = runSolution.Values;
                    // This is the winning run's own step count, not the global one.
                    solutionDst.Iteration = runSolution.Iteration;
                }
            }
            else
            {
                if (runSolution.Max > solutionDst.Max)
                {
                    solutionDst.Min = runSolution.Min;
                    solutionDst.Max = runSolution.Max;
                    solutionDst.BestInstance = runSolution.BestInstance.ToList();
                    solutionDst.Values = runSolution.Values;
                    solutionDst.Iteration = runSolution.Iteration;
                }
            }
        }

        var values = solutionDst.Values.ToArray();
        // The padding starts after the last recorded step of the global Iteration counter, which
        // indexes Values.
        for (var p = Iteration; p < MaxIterations; p++)
        {
            values[p] = solutionDst.Min;
        }

        solutionDst.Values = values;

        return solutionDst;
    }

    /// <summary>
    /// One annealing run: a fresh working list and a random start, also written to
    /// state.GlobalMinInstance, then cooling until MinTemperature or until Metropolis returns 0
    /// because the budget is spent. Min and Max come back as the best and the start value, placed
    /// by direction.
    /// </summary>
    private FunctionSolution<T> Solve(FunctionSolution<T> solutionDst, SimulatedAnnealingState<T> state)
    {
        var instance = Function.InstanceGenerator.GetInitialInstance(Dimmension);
        Function.InstanceGenerator.WriteRandomInstance(state.GlobalMinInstance);
        Function.InstanceGenerator.WriteTo(state.GlobalMinInstance, instance);
        state.GlobalMin = Function.Evaluate(instance);
        var startValue = state.GlobalMin;
        state.LocalMin = state.GlobalMin;
        // Fixed at 30 steps per level, whatever the budget.
        MetropolisCalls = 30;

        var temp = MaxTemperature;
        // Counts only this run's steps, while the object's Iteration keeps counting across runs.
        state.Iteration = 0;
        for (; temp > MinTemperature; temp *= CoolingRatio)
        {
            FinalTemperature = temp;
            temp = Metropolis(instance, temp, state);
        }

        // The best and start values are placed by direction; for maximization state.GlobalMin
        // holds the highest value found.
        solutionDst.Min = Function.MinimizationMaximization == MinimizationMaximization.Minimization ? state.GlobalMin : startValue;
        solutionDst.Max = Function.MinimizationMaximization == MinimizationMaximization.Minimization ? startValue : state.GlobalMin;
        solutionDst.BestInstance = state.GlobalMinInstance;
        solutionDst.Values = state.Values;
        solutionDst.Iteration = state.Iteration;
        return solutionDst;
    }

    private bool IsBetter(double x, double currentBest)
    {
        return Function.MinimizationMaximization == MinimizationMaximization.Minimization ? x < currentBest : x > currentBest;
    }

    /// <summary>
    /// Batch variant: makes MetropolisCalls neighbour moves in a row without judging them, then
    /// judges only the last value. Nothing is written back on rejection, so the moves stay either
    /// way, and each trace entry logs the best as it stood before the batch.
    /// </summary>
    protected double Metropolis2(List<T> instance, double temperature, SimulatedAnnealingState<T> state)
    {
        // If MetropolisCalls is 0, val stays int.MaxValue and is judged as it is.
        double val = int.MaxValue;
        for (var i = 0; i < MetropolisCalls; i++)
        {
            Function.InstanceGenerator.WriteNeighbourInstance(instance, 1);
            val = Function.Evaluate(instance);
            state.Values[Iteration] = state.GlobalMin;
            state.Iteration++;
            Iteration++;
            if (Iteration >= MaxIterations)
            {
                // Uses break rather than return, so the last value is still judged before 0 is
                // returned below.
                break;
            }
        }

        // A value better than GlobalMin becomes the new best; otherwise acceptance may still set
        // LocalMin.
        if (IsBetter(val, state.GlobalMin))
        {
            state.GlobalMin = val;
            Function.InstanceGenerator.WriteTo(instance, state.GlobalMinInstance);
        }
        else
        {
            var probability = GetProbability(val, state.LocalMin, temperature);
            var rand = RandomDoubleGenerator.Generate(0, 1);
            if (rand < probability)
            {
                state.LocalMin = val;
            }
        }

        return (Iteration >= MaxIterations) ? 0 : temperature;
    }


    /// <summary>
    /// Per-step Metropolis rule on the run state: a value better than LocalMin is taken and becomes
    /// the run's best if it also beats GlobalMin; a worse value is taken with probability exp(−Δ/T)
    /// or undone from the saved copy.
    /// </summary>
    protected double Metropolis(List<T> instance, double temperature, SimulatedAnnealingState<T> state)
    {
        for (var i = 0; i < MetropolisCalls; i++)
        {
            // The accepted state, put back when the neighbour is rejected.
            var current = instance.ToList();
            // The neighbour scale is always 1, whatever the temperature.
            Function.InstanceGenerator.WriteNeighbourInstance(instance, 1);
            var val = Function.Evaluate(instance);
            if (IsBetter(val, state.LocalMin))
            {
                state.LocalMin = val;
                if (IsBetter(val, state.GlobalMin))
                {
                    state.GlobalMin = val;
                    Function.InstanceGenerator.WriteTo(instance, state.GlobalMinInstance);
                }
            }
            else
            {
                var probability = GetProbability(val, state.LocalMin, temperature);
                var rand = RandomDoubleGenerator.Generate(0, 1);
                if (rand < probability)
                {
                    state.LocalMin = val;
                }
                else
                {
                    Function.InstanceGenerator.WriteTo(current, instance);
                }
            }

            // Indexed by the global Iteration rather than state.Iteration, so later runs write
            // after earlier ones in the shared array; the budget check below keeps the index
            // inside it.
            state.Values[Iteration] = state.GlobalMin;
            state.Iteration++;
            Iteration++;
            if (Iteration >= MaxIterations)
            {
                // Returning 0 ends this run's cooling loop, and the outer loop then finds
                // Iteration at the budget and stops.
                return 0;
            }
        }

        return temperature;
    }


    /// <summary>
    /// Math.Exp form of the acceptance test. A better value, by the function's direction, gets 1.
    /// </summary>
    protected double GetProbability(double fx, double fx0, double temperature)
    {
        // Example: fx0 = 10 and fx = 12 give exp(−2) ≈ 0.135 at T = 1 and about 0.98 at T = 100,
        // so high temperatures accept almost any worsening.
        if (IsBetter(fx, fx0))
            return 1;

        else
            return Math.Exp(-Math.Abs(fx - fx0) / temperature);
    }

    /// <summary>
    /// Returns 1 for every temperature and version.
    /// </summary>
    private double GetFrac(double temp, int version)
    {
        return 1;
    }

    /// <summary>
    /// Step table that shrinks as it cools: T = 250 gives 0.6 and T = 0.5 gives 0.3.
    /// </summary>
    private double GetFrac1(double temp)
    {
        if (temp > 700)
            return 1;
        if (temp > 500)
            return 0.9;

        if (temp > 300)
            return 0.8;

        if (temp > 100)
            return 0.6;

        if (temp > 50)
            return 0.5;

        if (temp > 1)
            return 0.4;

        if (temp > 0.1)
            return 0.3;

        return 0.2;
    }

    /// <summary>
    /// The same thresholds with a floor of 0.5; T = 250 gives 0.7.
    /// </summary>
    private double GetFrac2(double temp)
    {
        if (temp > 700)
            return 1;
        if (temp > 500)
            return 0.9;

        if (temp > 300)
            return 0.75;

        if (temp > 100)
            return 0.7;

        if (temp > 50)
            return 0.65;

        if (temp > 1)
            return 0.6;

        if (temp > 0.1)
            return 0.55;

        return 0.5;
    }

    /// <summary>
    /// Reversed table that grows as it cools, from 0.5 above 700 to 1 at 0.1 or below; T = 20 gives
    /// 0.8.
    /// </summary>
    private double GetFrac3(double temp)
    {
        if (temp > 700)
            return 0.5;
        if (temp > 500)
            return 0.6;

        if (temp > 300)
            return 0.65;

        if (temp > 100)
            return 0.7;

        if (temp > 50)
            return 0.75;

        if (temp > 1)
            return 0.8;

        if (temp > 0.1)
            return 0.9;

        return 1;
    }
}

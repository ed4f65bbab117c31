/*
 * Single-run simulated annealing with the neighbour scale fixed at 1. Solve draws a random start
 * into GlobalMinInstance, spreads the iteration budget over the cooling levels, and runs
 * Metropolis at each level until MinTemperature or the budget is reached; Values logs the best
 * after each step and is padded to full length. Metropolis keeps the accepted candidate in the
 * working list and jumps back to the best after more than BadInRowLimit steps without a new best.
 * All run state lives on the object and is reset or overwritten at the start of Solve, except
 * Counter.
 */
using SimilatedAnnealing.Functions;

namespace SimilatedAnnealing.Solvers;

public class SimulatedAnnealingV3<T> : ISolver<T>
{
    protected int NeighbourhoodPercentage { get; set; } = 10;
    protected int Dimmensions { get; set; }
    protected double MaxTemperature { get; set; } = 600;
    protected double MinTemperature { get; set; } = 0.001;
    protected double FinalTemperature { get; set; }

    protected double CoolingRatio { get; set; } = 0.985;

    protected double GlobalMin { get; set; }
    protected double LocalMin { get; set; }
    protected int MaxIterations { get; set; }
    protected int Iteration { get; set; }
    protected int MetropolisCalls { get; set; } = 15;

    protected List<T> GlobalMinInstance { get; set; }
    protected List<T> Instance { get; set; }
    protected double[] Values { get; set; }
    protected IFunction<T> Function { get; set; }
    protected RandomDoubleGenerator RandomDoubleGenerator { get; set; }

    /// <summary>
    /// The constructors multiply this by the dimension count, e.g. 100 × 10 = 1000 steps.
    /// </summary>
    protected int BadInRowLimitBase = 100;
    protected int BadInRowLimit = 100;
    protected int BadInRow = 0;
    protected int Counter = 0;

    public SimulatedAnnealingV3(IFunction<T> function, int dimmensions)
    {
        Dimmensions = dimmensions;
        BadInRowLimit = BadInRowLimitBase * dimmensions;
        RandomDoubleGenerator = new RandomDoubleGenerator();
        Function = function;
        GlobalMinInstance = function.InstanceGenerator.GetInitialInstance(dimmensions);
        Instance = function.InstanceGenerator.GetInitialInstance(dimmensions);
    }

    /// <summary>
    /// Every Solve uses these temperatures and derives MetropolisCalls from them.
    /// </summary>
    public SimulatedAnnealingV3(IFunction<T> function, double minTemp, double maxTemp, double coolingRatio, int dimmensions)
    {
        Dimmensions = dimmensions;
        BadInRowLimit = BadInRowLimitBase * dimmensions;
        RandomDoubleGenerator = new RandomDoubleGenerator();
        Function = function;
        GlobalMinInstance = function.InstanceGenerator.GetInitialInstance(dimmensions);
        Instance = function.InstanceGenerator.GetInitialInstance(dimmensions);
        MinTemperature = minTemp;
        MaxTemperature = maxTemp;
        CoolingRatio = coolingRatio;
    }

    /// <summary>
    /// Takes effect on the next Solve; BadInRowLimit and the dimension stay as constructed.
    /// </summary>
    public void SetParameters(double minTemp, double maxTemp, double coolingRatio)
    {
        MinTemperature = minTemp;
        MaxTemperature = maxTemp;
        CoolingRatio = coolingRatio;
    }

    public FunctionSolution<T> Solve(FunctionSolution<T> solutionDst, int iterations)
    {
        Values = new double[iterations];
        MaxIterations = iterations;
        // The working instance list is reused across calls; each run overwrites it first.
        var instance = Instance;

        // The random start goes into the best list first and is then copied to the working list,
        // so GlobalMin, LocalMin and the start value all begin equal.
        Function.InstanceGenerator.WriteRandomInstance(GlobalMinInstance);
        Function.InstanceGenerator.WriteTo(GlobalMinInstance, instance);
        GlobalMin = Function.Evaluate(instance);
        var startValue = GlobalMin;
        Iteration = 0;
        BadInRow = 0;
        LocalMin = GlobalMin;

        // Spreads the budget over all temperature levels. Example: about 877 levels at the
        // defaults; 877 iterations gives 1 call per level. A smaller budget still gets 1 call per
        // level (a zero budget none), and runs out before the cooling ends.
        MetropolisCalls = Math.Max(Math.Min(iterations, 1), (int)Math.Round(iterations / (Math.Log(MinTemperature / MaxTemperature) / Math.Log(CoolingRatio))));


        var temp = MaxTemperature;
        // Temperatures fall geometrically, e.g. 600, 591, 582.1 and so on; no level runs if
        // MaxTemperature is not above MinTemperature.
        for (; temp > MinTemperature; temp *= CoolingRatio)
        {
            FinalTemperature = temp;
            temp = Metropolis(instance, temp);
        }

        // Example at the defaults with 10000 iterations: 11 steps × 881 levels = 9691 are logged,
        // and these 309 entries are padded with the final best.
        for (var p = Iteration; p < MaxIterations; p++)
        {
            Values[p] = GlobalMin;
        }


        // Min and Max hold the best and the start value, placed by direction.
        solutionDst.Min = Function.MinimizationMaximization == MinimizationMaximization.Minimization ? GlobalMin : startValue;
        solutionDst.Max = Function.MinimizationMaximization == MinimizationMaximization.Minimization ? startValue : GlobalMin;
        // This is the solver's own list, and the next Solve writes a new random start into it.
        solutionDst.BestInstance = GlobalMinInstance;
        solutionDst.Values = Values;
        return solutionDst;
    }

    /// <summary>
    /// Strict, so an equal value is not better and goes to the probability path, which gives exp(0)
    /// = 1.
    /// </summary>
    private bool IsBetter(double x, double currentBest)
    {
        return Function.MinimizationMaximization == MinimizationMaximization.Minimization ? x < currentBest : x > currentBest;
    }

    protected double Metropolis(List<T> instance, double temperature)
    {
        for (var i = 0; i < MetropolisCalls; i++)
        {
            // The accepted state, put back when the neighbour is rejected.
            var current = instance.ToList();
            Function.InstanceGenerator.WriteNeighbourInstance(instance, 1);
            var val = Function.Evaluate(instance);

            // Counts steps since the last new global best, from 0 in each Solve call.
            BadInRow += 1;
            Counter += 1;
            // LocalMin is the value of the accepted candidate. Only beating GlobalMin as well
            // clears BadInRow, so local gains alone do not hold off the return to the best.
            if (IsBetter(val, LocalMin))
            {
                LocalMin = val;
                if (IsBetter(val, GlobalMin))
                {
                    GlobalMin = val;
                    Function.InstanceGenerator.WriteTo(instance, GlobalMinInstance);
                    BadInRow = 0;
                }
            }
            else
            {
                // Example: a worsening of 3 at T = 3 passes with exp(−1) ≈ 0.37.
                var probability = GetProbability(val, LocalMin, temperature);
                var rand = RandomDoubleGenerator.Generate(0, 1);
                if (rand < probability)
                {
                    LocalMin = val;
                }
                else
                {
                    Function.InstanceGenerator.WriteTo(current, instance);
                }
            }

            // Once over the limit, BadInRow stays above it until a new global best, so each
            // further step starts again from the best list.
            if (BadInRow > BadInRowLimit)
            {
                Function.InstanceGenerator.WriteTo(GlobalMinInstance, instance);
                LocalMin = GlobalMin;
            }

            // Iteration indexes Values, and the check below returns before it can reach the array
            // length.
            Values[Iteration] = GlobalMin;
            Iteration++;
            if (Iteration >= MaxIterations)
            {
                // Returning 0 ends the cooling loop in Solve, since 0 × CoolingRatio is not above
                // a positive MinTemperature.
                return 0;
            }
        }

        return temperature;
    }


    /// <summary>
    /// exp(-|fx - fx0|/T). The early return of 1 is for a value better by the function's direction.
    /// </summary>
    protected double GetProbability(double fx, double fx0, double temperature)
    {
        if (IsBetter(fx, fx0))
            return 1;

        else
            return Math.Pow(Math.E, -Math.Abs(fx - fx0) / temperature);
    }

    /// <summary>
    /// Returns 1 whatever the arguments.
    /// </summary>
    private double GetFrac(double temp, int version)
    {
        return 1;
    }

    /// <summary>
    /// Bands with strict bounds: T = 600 gives 0.9, T = 60 gives 0.5, and 0.1 or below gives 0.2.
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
    /// Floor of 0.5: T = 400 gives 0.75 and T = 5 gives 0.6.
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
    /// Rises as it cools: 0.5 above 700, 0.8 at T = 20, and 1 at 0.1 or below.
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

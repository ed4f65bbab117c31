/*
 * Single-run simulated annealing over any IFunction. Solve draws a random start, then cools
 * geometrically from MaxTemperature to MinTemperature with MetropolisCalls neighbour steps per
 * level, and stops early once the budget is spent; Values logs the best value after every step.
 * Metropolis keeps the accepted candidate in the working list and the best in GlobalMinInstance,
 * and jumps back to the best after more than BadInRowLimit steps without a new best. ScaleVersion
 * picks how GetFrac turns temperature into the neighbour scale.
 */
using SimilatedAnnealing.Functions;

namespace SimilatedAnnealing.Solvers;

public class SimulatedAnnealing<T> : ISolver<T>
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
    /// The constructors multiply this by the dimension count, so 5 dimensions allow 500 steps
    /// without a new best.
    /// </summary>
    protected int BadInRowLimitBase = 100;
    protected int BadInRowLimit = 100;
    protected int BadInRow = 0;
    protected int Counter = 0;
    /// <summary>
    /// The values 1, 2 and 3 pick a GetFrac table; any other value, including the default 0, gives
    /// scale 1.
    /// </summary>
    protected int ScaleVersion = 0;

    public SimulatedAnnealing(IFunction<T> function, int dimmensions)
    {
        Dimmensions = dimmensions;
        BadInRowLimit = BadInRowLimitBase * dimmensions;
        RandomDoubleGenerator = new RandomDoubleGenerator();
        Function = function;
        GlobalMinInstance = function.InstanceGenerator.GetInitialInstance(dimmensions);
        Instance = function.InstanceGenerator.GetInitialInstance(dimmensions);
    }

    public SimulatedAnnealing(IFunction<T> function, double minTemp, double maxTemp, double coolingRatio, int dimmensions)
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
    /// Takes effect on the next Solve, which recomputes MetropolisCalls from these values;
    /// BadInRowLimit and the dimension stay as constructed.
    /// </summary>
    public void SetParameters(double minTemp, double maxTemp, double coolingRatio, int scaleVersion)
    {
        MinTemperature = minTemp;
        MaxTemperature = maxTemp;
        CoolingRatio = coolingRatio;
        ScaleVersion = scaleVersion;
    }

    public FunctionSolution<T> Solve(FunctionSolution<T> solutionDst, int iterations)
    {
        Values = new double[iterations];
        MaxIterations = iterations;
        var instance = Instance;

        // The random start is written to GlobalMinInstance and then copied to the working list, so
        // GlobalMin, LocalMin and the start value all begin equal.
        Function.InstanceGenerator.WriteRandomInstance(GlobalMinInstance);
        Function.InstanceGenerator.WriteTo(GlobalMinInstance, instance);
        GlobalMin = Function.Evaluate(instance);
        var startValue = GlobalMin;
        Iteration = 0;
        BadInRow = 0;
        LocalMin = GlobalMin;

        // Steps per temperature are chosen so the whole schedule spends about the iteration
        // budget. Example: log(0.001/600)/log(0.985) is about 877 temperature levels, so 10000
        // iterations gives 11 calls per level. A budget below about half the level count still
        // gets 1 call per level (a zero budget none), and runs out before the cooling ends.
        MetropolisCalls = Math.Max(Math.Min(iterations, 1), (int)Math.Round(iterations / (Math.Log(MinTemperature / MaxTemperature) / Math.Log(CoolingRatio))));


        var temp = MaxTemperature;
        // Geometric cooling, e.g. 600, 591, 582.1 and so on. No level runs if MaxTemperature is
        // not above MinTemperature, and with a CoolingRatio of 1 or more the loop ends only when
        // the budget runs out.
        for (; temp > MinTemperature; temp *= CoolingRatio)
        {
            FinalTemperature = temp;
            temp = Metropolis(instance, temp);
        }

        // When cooling finishes before the budget, fills the rest of the trace with the final
        // best.
        for (var p = Iteration; p < MaxIterations; p++)
        {
            Values[p] = GlobalMin;
        }


        // Min and Max hold the best and the start value, placed by direction; GlobalMin only
        // improves on the start, so for minimization Min ≤ Max.
        solutionDst.Min = Function.MinimizationMaximization == MinimizationMaximization.Minimization ? GlobalMin : startValue;
        solutionDst.Max = Function.MinimizationMaximization == MinimizationMaximization.Minimization ? startValue : GlobalMin;
        // This is the solver's own list, and the next Solve writes a new random start into it.
        solutionDst.BestInstance = GlobalMinInstance;
        solutionDst.Values = Values;
        return solutionDst;
    }

    /// <summary>
    /// Strict, so an equal value is not better; ties go to GetProbability, which gives them exp(0)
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
            Function.InstanceGenerator.WriteNeighbourInstance(instance, GetFrac(temperature));
            var val = Function.Evaluate(instance);

            // BadInRow starts from 0 in each Solve call; Counter is never reset, so it counts the
            // steps of all runs.
            BadInRow += 1;
            Counter += 1;
            // LocalMin is the value of the accepted candidate. A move that beats it is taken, and
            // only a move that also beats GlobalMin saves the best and clears BadInRow.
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
                // Example: a worsening of 1 passes with about 0.998 at T = 600 and almost never at
                // T = 0.01.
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

            // BadInRow is not cleared here, so every later step also returns to the best list
            // until a new global best resets the count.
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
    /// Acceptance probability exp(-|fx - fx0|/T). Example: a worsening of 5 at T=10 gives
    /// exp(-0.5), about 0.61. A better value, by the function's direction, gets probability 1.
    /// </summary>
    protected double GetProbability(double fx, double fx0, double temperature)
    {
        if (IsBetter(fx, fx0))
            return 1;

        else
            return Math.Pow(Math.E, -Math.Abs(fx - fx0) / temperature);
    }

    /// <summary>
    /// Maps the temperature to the scale passed to WriteNeighbourInstance.
    /// </summary>
    private double GetFrac(double temp)
    {
        switch (ScaleVersion)
        {
            case 1:
                return GetFrac1(temp);

            case 2:
                return GetFrac2(temp);

            case 3:
                return GetFrac3(temp);

            default:
                return GetFrac0(temp);
        }
    }

    /// <summary>
    /// Linear: with MaxTemperature 600, T = 300 gives 0.5 and T = 0.6 gives 0.001.
    /// </summary>
    private double GetFrac3(double temp)
    {
        return (temp / MaxTemperature);
    }

    /// <summary>
    /// Bands with strict bounds: T = 600 gives 0.9, T = 100 falls to 0.5, T = 10 gives 0.4, and 0.1
    /// or below gives 0.2.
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
    /// The same bands with a floor of 0.5: T = 200 gives 0.7 and T = 10 gives 0.6.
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
    /// Constant 1, used for ScaleVersion 0 and for any value outside 1 to 3.
    /// </summary>
    private double GetFrac0(double temp)
    {
        return 1;
    }
}

/*
 * Runs SOMA on one function with either the AllToOne or the AllToAll strategy, and the strategy
 * also names the solver. Solve evaluates a random population, then calls
 * Population.SetNextPopulation with the chosen migration method until CurrentFes reaches MaxFes.
 * The evaluation count lives in the shared CurrentFes property and is incremented inside AllToOne.
 * DirectionTempVector, TempVector and Function are also set by Solve before any migration runs.
 */
namespace EvolutionaryComputing.Solvers
{
    using System;
    using EvolutionaryComputing.Data;
    using EvolutionaryComputing.Functions;
    using EvolutionaryComputing.Utils;

    public class SomaSolver : ISolver
    {
        public string Name => this.Strategy.ToString();

        protected int Dimmensions { get; set; }
        protected int MaxFes { get; set; }
        protected int CurrentFes { get; set; }
        protected int PopulationSize { get; set; }
        protected IFunction Function { get; set; }
        protected RandomDoubleGenerator RandomDoubleGenerator { get; set; }
        protected RandomIntGenerator RandomIntGenerator { get; set; }
        protected SomaPopulation Population { get; set; }
        /// <summary>
        /// The steps t = 0.11, 0.22, … stay within PathLength 3, so each AllToOne call takes 27
        /// steps and costs 27 evaluations: 0.11·27 = 2.97, and the next step, 3.08, stops the loop.
        /// PRT is the chance that a coordinate moves.
        /// </summary>
        protected double PathLength { get; } = 3;
        protected double StepSize { get; } = 0.11;
        protected double PRT { get; } = 0.7;

        protected SomaStrategy Strategy { get; set; }
        protected VectorXD DirectionTempVector { get; set; }
        protected VectorXD TempVector { get; set; }
        protected VectorXD TempVectorForScaling { get; set; }

        public SomaSolver(SomaStrategy strategy, int dimmensions, int maxFes, double boundingMin, double boundingMax)
        {
            this.Strategy = strategy;
            this.Dimmensions = dimmensions;
            this.TempVectorForScaling = new VectorXD(dimmensions);
            this.MaxFes = maxFes;
            this.PopulationSize = this.GetPopulationSize(dimmensions);
            this.RandomIntGenerator = new RandomIntGenerator();
            this.RandomDoubleGenerator = new RandomDoubleGenerator();

            this.Population = new SomaPopulation(boundingMin, boundingMax, PopulationSize, dimmensions);
        }
        private int GetPopulationSize(int dimmensions)
        {
            if (dimmensions <= 2)
                return 10;
            if (dimmensions <= 10)
                return 20;
            else
                return 50;
        }
        public FunctionSolution Solve(IFunction function)
        {
            this.DirectionTempVector = new VectorXD(Dimmensions);
            this.TempVector = new VectorXD(Dimmensions);
            this.Population.Init();
            // Both methods share one delegate signature; AllToAll ignores its leader argument and
            // migrates toward every vector instead.
            var soma = this.Strategy == SomaStrategy.AllToOne
                ? new Func<VectorXD, VectorXD, VectorXD, VectorXD, VectorXD[], bool>(this.AllToOne)
                : new Func<VectorXD, VectorXD, VectorXD, VectorXD, VectorXD[], bool>(this.AllToAll);
            this.Function = function;
            FunctionSolution functionSolution = new FunctionSolution();

            Population.InitializeRandom();
            this.CurrentFes = Population.EvaluateAndRememberBest(function, this.TempVectorForScaling);
            functionSolution.Max = Population.BestInstance.Value;
            // CurrentFes is checked only after each SetNextPopulation call, so a generation can
            // carry the count past MaxFes.
            while (this.CurrentFes < MaxFes)
            {
                this.Population.SetNextPopulation(soma);
            }

            functionSolution.BestInstance = Population.BestInstance;
            functionSolution.Iteration = this.CurrentFes;
            functionSolution.Values = this.Population.Values;
            functionSolution.Min = Population.BestInstance.Value;

            return functionSolution;
        }

        /// <summary>
        /// Builds a 0/1 mask in which each coordinate is 1 with probability PRT; an all-zero mask
        /// leaves every coordinate at xi's value before reflection.
        /// </summary>
        private void SetPrt(VectorXD prt)
        {
            var prtValues = prt.Values;
            for (int i = 0, max = prtValues.Length; i < max; i++)
            {
                prtValues[i] = this.RandomDoubleGenerator.GenerateZeroToOne() < this.PRT ? 1 : 0;
            }
        }

        private bool AllToAll(VectorXD xi, VectorXD leader, VectorXD pBest, VectorXD prt, VectorXD[] vectors)
        {
            var isPBestChanged = false;
            foreach (var vector in vectors)
            {
                // Uses |= rather than || so that AllToOne runs for every leader even after pBest
                // has improved; only the budget check below stops the loop early.
                isPBestChanged |= this.AllToOne(xi, vector, pBest, prt, vectors);
                if (this.CurrentFes >= this.MaxFes)
                    return isPBestChanged;
            }
            return isPBestChanged;
        }
        private bool AllToOne(VectorXD xi, VectorXD leader, VectorXD pBest, VectorXD prt, VectorXD[] vectors)
        {
            var minBound = this.Population.InstanceGenerator.Min;
            var maxBound = this.Population.InstanceGenerator.Max;
            var xiValues = xi.Values;
            var max = xiValues.Length;
            var isPBestChanged = false;
            // The direction is computed once, and each step scales it by t, so the candidates lie
            // at growing distances along one line.
            VectorXD.Direction(this.DirectionTempVector, leader, xi);
            for (var t = StepSize; t <= PathLength; t += StepSize)
            {
                this.SetPrt(prt);

                for (int i = 0; i < max; i++)
                {
                    // Only masked coordinates move: candidate = xi + prt·direction·t, reflected
                    // into the generator's bounds. xi itself is not changed here.
                    this.TempVector.Values[i] = BoundaryUtils.ReflectIfNecessary(xiValues[i] + prt.Values[i] * this.DirectionTempVector.Values[i] * t, minBound, maxBound);
                }
                this.TempVector.Value = this.Function.Evaluate(this.TempVector, this.TempVectorForScaling);
                this.CurrentFes++;
                // A strict improvement copies the candidate into pBest, so later steps on this
                // path must beat that new value.
                if (TempVector.Value < pBest.Value)
                {
                    TempVector.WriteTo(pBest);
                    isPBestChanged = true;
                }
            }

            return isPBestChanged;
        }
    }
}

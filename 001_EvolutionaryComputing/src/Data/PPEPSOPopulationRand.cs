/*
 * Holds the particle swarm state that a solver drives: positions, personal best positions,
 * velocities and stagnation counters, kept in parallel arrays indexed by particle. The constructor
 * only stores sizes and the bounds generator. Init allocates everything and has to run before
 * InitializeRandom, EvaluateAndRememberBest or SetNextPopulation. Each generation,
 * SetNextPopulation passes one index's entries to the strategy, which changes them in place.
 * Values collects the best value once after the initial evaluation and once after each generation.
 */
using System;
using System.Collections.Generic;

namespace EvolutionaryComputing.Data
{
    public class PPEPSOPopulationRand
    {
        /// <summary>
        /// Per-particle stagnation counters, indexed like Items; Init zeroes them and only the
        /// strategy changes them afterwards.
        /// </summary>
        protected int[] NoUpdates { get; set; }
        protected VectorXD[] Items { get; set; }
        protected VectorXD[] PBests { get; set; }
        protected VectorXD[] Speeds { get; set; }
        public VectorXD PrevBestInstance { get; set; }
        public VectorXD BestInstance { get; set; } // global best
        public VectorXD LastUpdatorBestInstance { get; set; } // last updator best
        public VectorInstanceGenerator InstanceGenerator { get; set; }
        public List<double> Values { get; set; }

        public int PopulationSize { get; set; }
        public int Dimmensions { get; set; }

        public PPEPSOPopulationRand(
            double boundingMin,
            double boundingMax,
            int populationSize,
            int dimmensions
            )
        {
            PopulationSize = populationSize;
            Dimmensions = dimmensions;
            InstanceGenerator = new VectorInstanceGenerator(boundingMin, boundingMax);
        }

        public void Init()
        {
            // Every buffer is recreated here, so Solve can run again on a fresh swarm instead of
            // carrying state over from an earlier run.
            Values = new List<double>();
            LastUpdatorBestInstance = new VectorXD(Dimmensions);
            PrevBestInstance = new VectorXD(Dimmensions);
            BestInstance = new VectorXD(Dimmensions);
            NoUpdates = new int[PopulationSize];
            Items = new VectorXD[PopulationSize];
            PBests = new VectorXD[PopulationSize];
            Speeds = new VectorXD[PopulationSize];
            for (int i = 0; i < Items.Length; i++)
            {
                NoUpdates[i] = 0;
                Items[i] = new VectorXD(Dimmensions);
                PBests[i] = new VectorXD(Dimmensions);
                Speeds[i] = new VectorXD(Dimmensions);
            }
        }

        public void InitializeRandom()
        {
            foreach (var item in Items)
            {
                InstanceGenerator.WriteRandomInstance(item);
            }
        }

        public int EvaluateAndRememberBest(Functions.IFunction function, VectorXD tempVectorForScaling)
        {
            // Starting at double.MaxValue lets the first particle with a lower value become the
            // best, and the strict comparison keeps the earliest particle when values tie.
            double bestValue = double.MaxValue;
            var count = Items.Length;
            for (int i = 0; i < count; i++)
            {
                VectorXD? item = Items[i];
                item.Value = function.Evaluate(item, tempVectorForScaling);
                // The random starting position seeds each particle's personal best.
                item.WriteTo(PBests[i]);

                if (item.Value < bestValue)
                {
                    bestValue = item.Value;
                    item.WriteTo(BestInstance);
                }
            }
            Values.Add(BestInstance.Value);
            // Each particle was evaluated once, so the return value is the number of function
            // evaluations spent.
            return Items.Length;
        }

        public int SetNextPopulation(Func<VectorXD, VectorXD, VectorXD, int[], double, double, double, int, bool> strategy, double c1, double c2, double w)
        {
            // The snapshot is taken before any particle moves, so a strategy reading
            // PrevBestInstance sees the previous generation's best even while BestInstance changes
            // inside the loop.
            BestInstance.WriteTo(PrevBestInstance);
            for (int i = 0; i < Items.Length; i++)
            {
                // The strategy's boolean result is ignored; all of its effects are writes into
                // Items, Speeds, PBests and NoUpdates at index i.
                strategy(Items[i], Speeds[i], PBests[i], NoUpdates, c1, c2, w, i);
            }
            Values.Add(BestInstance.Value);
            return Items.Length;
        }

        public void WriteLastUpdatorBestInstanceTo(VectorXD vectorXD)
        {
            LastUpdatorBestInstance.WriteTo(vectorXD);
        }
        public void SetLastUpdatorBestInstance(VectorXD vectorXD)
        {
            vectorXD.WriteTo(LastUpdatorBestInstance);
        }

    }
}

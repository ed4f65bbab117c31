/*
 * Holds a population of moving vectors in which each member has a position, a speed, a
 * personal-best copy, an integer counter and its own c1 coefficient. Init must run first, then
 * InitializeRandom and EvaluateAndRememberBest, after which SetNextPopulation drives each
 * iteration through a caller-supplied strategy. The evaluation call and the update call each
 * append the current best value to Values.
 */
using System;
using System.Collections.Generic;
using EvolutionaryComputing.Functions;

namespace EvolutionaryComputing.Data
{
    public class PPEPSOPopulation
    {
        /// <summary>
        /// NoUpdates and C1s are indexed like Items. The strategy receives both whole arrays plus
        /// the index, so it can read and change member i's entries.
        /// </summary>
        protected int[] NoUpdates { get; set; }
        protected double[] C1s { get; set; }
        protected VectorXD[] Items { get; set; }
        protected VectorXD[] PBests { get; set; }
        protected VectorXD[] Speeds { get; set; }
        public VectorXD PrevBestInstance { get; set; }
        public VectorXD BestInstance { get; set; }
        public VectorInstanceGenerator InstanceGenerator { get; set; }
        public List<double> Values { get; set; }
        public int PopulationSize { get; set; }
        public int Dimmensions { get; set; }
        public PPEPSOPopulation(double boundingMin, double boundingMax, int populationSize, int dimmensions)
        {
            PopulationSize = populationSize;
            Dimmensions = dimmensions;
            InstanceGenerator = new VectorInstanceGenerator(boundingMin, boundingMax);
        }

        /// <summary>
        /// Resets all per-member state: counters to zero, every c1 to C1Normal, and new
        /// Dimmensions-long vectors for positions, personal bests and speeds.
        /// </summary>
        public void Init(double C1Normal)
        {
            Values = new List<double>();
            PrevBestInstance = new VectorXD(Dimmensions);
            BestInstance = new VectorXD(Dimmensions);
            NoUpdates = new int[PopulationSize];
            C1s = new double[PopulationSize];
            Items = new VectorXD[PopulationSize];
            PBests = new VectorXD[PopulationSize];
            Speeds = new VectorXD[PopulationSize];
            for (int i = 0; i < Items.Length; i++)
            {
                NoUpdates[i] = 0;
                C1s[i] = C1Normal;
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
        /// <summary>
        /// Overwrites every personal best with its freshly scored item, so after this call each
        /// personal best equals its position. BestInstance receives a copy of the lowest-valued
        /// item.
        /// </summary>
        public int EvaluateAndRememberBest(IFunction function, VectorXD tempVectorForScaling)
        {
            double min = double.MaxValue;

            int len = Items.Length;
            for (int i = 0; i < len; i++)
            {
                var item = Items[i];
                item.Value = function.Evaluate(item, tempVectorForScaling);
                item.WriteTo(PBests[i]);
                if (item.Value < min)
                {
                    min = item.Value;
                    item.WriteTo(BestInstance);
                }
            }
            Values.Add(BestInstance.Value);
            return Items.Length;
        }
        /// <summary>
        /// Copies the current best to PrevBestInstance, then calls the strategy once per member.
        /// Each call passes position, speed, personal best, the shared counter and c1 arrays, the
        /// index, and the c2 and w constants. BestInstance is not reassigned here, so the logged
        /// value is whatever it holds after the strategy calls.
        /// </summary>
        public int SetNextPopulation(
            Func<VectorXD, VectorXD, VectorXD, int[], double[], int, double, double, bool> strategy,
            double c2, double w)
        {
            BestInstance.WriteTo(PrevBestInstance);
            for (int i = 0; i < Items.Length; i++)
            {
                strategy(Items[i], Speeds[i], PBests[i], NoUpdates, C1s, i, c2, w);
            }
            Values.Add(BestInstance.Value);
            return Items.Length;
        }
    }
}

/*
 * Holds a population as three parallel arrays of positions, speeds and personal bests, plus a
 * separately stored copy of the best vector. Init allocates everything and must come first.
 * InitializeRandom then fills the positions, EvaluateAndRememberBest scores them, and
 * SetNextPopulation applies a caller-supplied update per member. Each of the last two calls
 * appends the best value to Values and returns how many members it processed.
 */
using System;
using System.Collections.Generic;
using EvolutionaryComputing.Functions;

namespace EvolutionaryComputing.Data
{
    public class PSOPopulation
    {
        /// <summary>
        /// Items, PBests and Speeds are parallel arrays: index i in each belongs to the same
        /// member.
        /// </summary>
        protected VectorXD[] Items { get; set; }
        protected VectorXD[] PBests { get; set; }
        protected VectorXD[] Speeds { get; set; }
        public VectorXD PrevBestInstance { get; set; }
        public VectorXD BestInstance { get; set; }
        public VectorInstanceGenerator InstanceGenerator { get; set; }
        public List<double> Values { get; set; }
        public int PopulationSize { get; set; }
        public int Dimmensions { get; set; }
        public PSOPopulation(double boundingMin, double boundingMax, int populationSize, int dimmensions)
        {
            PopulationSize = populationSize;
            Dimmensions = dimmensions;
            InstanceGenerator = new VectorInstanceGenerator(boundingMin, boundingMax);
        }

        public void Init()
        {
            Values = new List<double>();
            PrevBestInstance = new VectorXD(Dimmensions);
            BestInstance = new VectorXD(Dimmensions);

            Items = new VectorXD[PopulationSize];
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i] = new VectorXD(Dimmensions);
            }
            PBests = new VectorXD[PopulationSize];
            for (int i = 0; i < PBests.Length; i++)
            {
                PBests[i] = new VectorXD(Dimmensions);
            }
            Speeds = new VectorXD[PopulationSize];
            for (int i = 0; i < Speeds.Length; i++)
            {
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
        /// Copies each scored position into its personal best, and copies the lowest-valued one
        /// into BestInstance rather than referencing it. Example: values 4, 1, 3 leave BestInstance
        /// holding the second vector with Value 1.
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
        /// Snapshots the best into PrevBestInstance, then passes each member's position, speed and
        /// personal best, together with c1, c2 and w, to the strategy.
        /// </summary>
        public int SetNextPopulation(Func<VectorXD, VectorXD, VectorXD, double, double, double, bool> strategy, double c1, double c2, double w)
        {
            BestInstance.WriteTo(PrevBestInstance);
            for (int i = 0; i < Items.Length; i++)
            {
                strategy(Items[i], Speeds[i], PBests[i], c1, c2, w);
            }
            Values.Add(BestInstance.Value);
            return Items.Length;
        }
    }
}

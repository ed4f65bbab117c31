/*
 * Holds a Soma population in which each individual has a position, a personal-best vector and a
 * PRT vector, all parallel by index. After Init, InitializeRandom and EvaluateAndRememberBest,
 * each SetNextPopulation call runs a strategy on every individual against a snapshot of the
 * leader. The call then adopts the personal bests as the new positions. BestInstance is kept as a
 * reference into Items rather than a separate copy, so PrevBestInstance is the stable leader the
 * strategy works from.
 */
using System;
using System.Collections.Generic;
using EvolutionaryComputing.Functions;

namespace EvolutionaryComputing.Data
{
    public class SomaPopulation
    {
        protected VectorXD[] Items { get; set; }
        protected VectorXD[] PBests { get; set; }
        protected VectorXD[] PRTs { get; set; }
        public VectorXD PrevBestInstance { get; set; }
        public VectorXD BestInstance { get; set; }
        public VectorInstanceGenerator InstanceGenerator { get; set; }
        public List<double> Values { get; set; }
        public int PopulationSize { get; set; }
        public int Dimmensions { get; set; }
        public SomaPopulation(double boundingMin, double boundingMax, int populationSize, int dimmensions)
        {
            Dimmensions = dimmensions;
            PopulationSize = populationSize;
            InstanceGenerator = new VectorInstanceGenerator(boundingMin, boundingMax);
        }

        public void Init()
        {
            PrevBestInstance = new VectorXD(Dimmensions);
            BestInstance = new VectorXD(Dimmensions);
            Values = new List<double>();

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
            PRTs = new VectorXD[PopulationSize];
            for (int i = 0; i < PRTs.Length; i++)
            {
                PRTs[i] = new VectorXD(Dimmensions);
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
        /// Sets each personal best to its freshly scored item and points BestInstance at the
        /// lowest-valued item itself.
        /// </summary>
        public int EvaluateAndRememberBest(IFunction function, VectorXD tempVectorForScaling)
        {
            double min = double.MaxValue;
            var len = Items.Length;
            for (var i = 0; i < len; i++)
            {
                var item = Items[i];
                item.Value = function.Evaluate(item, tempVectorForScaling);
                item.WriteTo(PBests[i]);
                if (item.Value < min)
                {
                    min = item.Value;
                    BestInstance = item;
                }
            }

            Values.Add(BestInstance.Value);
            return Items.Length;
        }
        public int SetNextPopulation(Func<VectorXD, VectorXD, VectorXD, VectorXD, VectorXD[], bool> strategy)
        {
            // Copying the leader first means every strategy call sees the same leader, even though
            // BestInstance references an item inside the Items array that the strategy also
            // receives.
            BestInstance.WriteTo(PrevBestInstance);
            for (int i = 0; i < Items.Length; i++)
            {
                strategy(Items[i], PrevBestInstance, PBests[i], PRTs[i], Items);
            }

            // Each personal best, including its Value, is copied into the position, so the
            // comparison below uses personal-best values. BestInstance switches only on a strictly
            // lower value. Example: a best of 2.0 with new items scoring 3.0 and 1.5 makes the 1.5
            // item the best.
            for (var i = 0; i < PBests.Length; i++)
            {
                PBests[i].WriteTo(Items[i]);
                if (Items[i].Value < BestInstance.Value)
                {
                    BestInstance = Items[i];
                }
            }
            Values.Add(BestInstance.Value);
            return Items.Length;
        }
    }
}

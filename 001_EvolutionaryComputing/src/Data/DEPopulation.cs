/*
 * Holds a fixed-size DE population as two equal arrays of vectors that are swapped every
 * generation. Callers must run Init first, then InitializeRandom and EvaluateAndRememberBest, and
 * then SetNextPopulation once per generation. Both the evaluation call and the update call append
 * the current best value to Values, so Values becomes a per-call history of best scores.
 */
using System;
using System.Collections.Generic;
using EvolutionaryComputing.Functions;

namespace EvolutionaryComputing.Data
{
    public class DEPopulation
    {
        /// <summary>
        /// Items is the current generation and PrevItems is the second buffer. SetNextPopulation
        /// swaps the two, so neither array is ever reallocated after Init.
        /// </summary>
        protected VectorXD[] Items { get; set; }
        protected VectorXD[] PrevItems { get; set; }
        public VectorXD PrevBestInstance { get; set; }
        public VectorXD BestInstance { get; set; }
        public VectorInstanceGenerator InstanceGenerator { get; set; }
        public List<double> Values { get; set; }
        public int PopulationSize { get; set; }
        public int Dimmensions { get; set; }
        public DEPopulation(double boundingMin, double boundingMax, int populationSize, int dimmensions)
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
            PrevItems = new VectorXD[PopulationSize];
            for (int i = 0; i < PrevItems.Length; i++)
            {
                PrevItems[i] = new VectorXD(Dimmensions);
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
        /// Scores every item and keeps a reference to the lowest-valued one in BestInstance, not a
        /// copy. It returns the number of evaluations. If no value is below double.MaxValue,
        /// BestInstance keeps its previous vector.
        /// </summary>
        public int EvaluateAndRememberBest(IFunction function, VectorXD tempVectorForScaling)
        {
            double min = double.MaxValue;
            foreach (var item in Items)
            {
                item.Value = function.Evaluate(item, tempVectorForScaling);
                if (item.Value < min)
                {
                    min = item.Value;
                    BestInstance = item;
                }
            }

            Values.Add(BestInstance.Value);
            return Items.Length;
        }
        public int SetNextPopulation(Func<VectorXD, int, VectorXD, VectorXD[], bool> strategy)
        {
            // Snapshots the best vector before the strategy runs, because BestInstance points into
            // the population arrays rather than owning its own storage.
            BestInstance.WriteTo(PrevBestInstance);
            (Items, PrevItems) = (PrevItems, Items);
            // After the swap, Items holds the vectors to overwrite and PrevItems holds the last
            // evaluated generation. The strategy gets target Items[i], index i, parent
            // PrevItems[i] and the whole parent array.
            for (int i = 0; i < PrevItems.Length; i++)
            {
                strategy(Items[i], i, PrevItems[i], PrevItems);
            }
            // Logs BestInstance.Value as it stands after the strategy calls and returns the number
            // of calls made.
            Values.Add(BestInstance.Value);
            return PrevItems.Length;
        }
    }
}

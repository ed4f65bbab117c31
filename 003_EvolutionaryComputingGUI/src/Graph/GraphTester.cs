/*
 * Produces sample IFunctionSolution data for checking chart drawing and hands each sample to a
 * save callback supplied by the caller. There are three sources: a fixed eight-value series, a
 * histogram built from 5000 Gaussian samples, and one PSOUtils.GetCLPSOPc value per population
 * index. Each sample sets ConvergationValues, with Min and Max taken from that same series so the
 * chart's value range fits.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Results.Stats;
using EvolutionaryComputing.Data.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvolutionaryComputing.GUI.Graph
{
    public class GraphTester
    {
        public void Example1(Action<IFunctionSolution> saveResultFunc)
        {
            saveResultFunc(GetExample1Data());
        }

        public void Gaus(Action<IFunctionSolution> saveResultFunc)
        {
            saveResultFunc(GetGausData());
        }

        public void TestCLPc(Action<IFunctionSolution> saveResultFunc, int populationSize)
        {
            saveResultFunc(GetCLPcData(populationSize));
        }


        public IFunctionSolution GetExample1Data()
        {
            // Min 0 and Max 20 match the smallest and largest of the fixed values.
            return new FunctionSolution()
            {
                PopulationStats = new PopulationStats()
                {
                    ConvergationValues = new double[] { 10, 5, 10, 20, 0, 10, 5, 10 }
                },
                Max = 20,
                Min = 0
            };
        }

        public IFunctionSolution GetGausData()
        {
            var values = new List<double>();

            // Samples are random and no seed is set here, so the histogram differs from call to
            // call.
            var generator = new RandomDoubleGenerator();
            for (int i = 0; i < 5000; i++)
            {
                values.Add(generator.GenerateGausian(5, 2));
            }


            // Each element returned by Quantize contributes its Count, so the series holds group
            // counts rather than the sampled values.
            var gaus = Quantitation.Quantize(values, 200).Select(x => (double)x.Count).ToArray();

            return new FunctionSolution()
            {
                PopulationStats = new PopulationStats()
                {
                    ConvergationValues = gaus
                },
                Max = gaus.Max(),
                Min = gaus.Min()
            };
        }

        public IFunctionSolution GetCLPcData(int populationSize)
        {
            var data = new double[populationSize];

            for (int i = 0; i < populationSize; i++)
            {
                // One value per index from 0 to populationSize − 1; a populationSize of 0 makes
                // data.Max() below throw InvalidOperationException.
                data[i] = PSOUtils.GetCLPSOPc(i, populationSize);
            }

            return new FunctionSolution()
            {
                PopulationStats = new PopulationStats()
                {
                    ConvergationValues = data
                },
                Max = data.Max(),
                Min = data.Min()
            };
        }
    }
}

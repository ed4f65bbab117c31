/*
 * Holds a particle swarm and records statistics for it at each step. Init sizes the record arrays
 * from the evaluation budget and builds particles of the kind chosen in Settings; InitializeRandom
 * then places them. EvaluateAndRememberBest scores them once, which seeds every personal best and
 * the global best. Each later step calls SetNextPopulation, which applies a caller-supplied
 * strategy to every particle, may rebuild random neighbour sets, and writes convergence, diversity
 * and low-particle counts at the shared record index. The scratch buffers y, z, tmp, tmp2, fit, w
 * and Offsets are passed to every function evaluation instead of being allocated per call.
 */
using System;
using System.Collections.Generic;
using EvolutionaryComputing.Data.Enums;

namespace EvolutionaryComputing.Data.Data.Populations;
public class PSOPopulation : IPSOPopulation
{
    private VectorXD y;
    private VectorXD z;
    private VectorXD tmp;
    private VectorXD tmp2;
    private double[] fit;
    private double[] w;
    private OffsetsObject Offsets;

    private const int Shift = 1;
    private const int Rotate = 1;
    public int MaxIterations;

    private Diversity _diversityDst;

    private double _diagonalSize;

    public IParticle[] Items { get; set; }
    public VectorXD PrevBestInstance { get; set; }
    public VectorXD BestInstance { get; set; }
    public VectorInstanceGenerator InstanceGenerator { get; set; }
    public RandomDoubleGenerator RandomDoubleGenerator { get; set; }
    public RandomIntGenerator RandomIntGenerator { get; set; }

    public double[] ConvergationValues { get; set; }

    public double[] DiversityValues { get; set; }

    public double[] LowCount { get; set; }
    public double MaxDiversity { get; set; }

    public double MinDiversity { get; set; }

    public int PopulationSize { get; set; }

    public int Dimmensions { get; set; }

    public int MaxDiversityFrom { get; set; } = 500;

    private int maxSubFuncCount = 10;

    private int _recordIndex = 0;
    private int LastGBestValueUpdatesCount = 20;
    public int TotalGBestUpdates = 0;

    public PSOPopulation(double boundingMin, double boundingMax, int populationSize, int dimmensions)
    {
        PopulationSize = populationSize;
        Dimmensions = dimmensions;
        InstanceGenerator = new VectorInstanceGenerator(boundingMin, boundingMax);
        RandomDoubleGenerator = new RandomDoubleGenerator();
        RandomIntGenerator = new RandomIntGenerator();
        y = new VectorXD(dimmensions);
        z = new VectorXD(dimmensions);
        tmp = new VectorXD(dimmensions);
        tmp2 = new VectorXD(dimmensions);
        fit = new double[maxSubFuncCount];
        w = new double[maxSubFuncCount];
        Offsets = new OffsetsObject(maxSubFuncCount);
        _diversityDst = new Diversity(dimmensions);
        _diagonalSize = Utils.Statistics.GetDiagonalSize(boundingMin, boundingMax, dimmensions);
    }

    public void Init(int maxFes, double c1, double c2, double w)
    {
        _recordIndex = 0;
        TotalGBestUpdates = 0;
        // Integer division, e.g. 10000 evaluations with 30 particles gives 333 steps. Each record
        // call writes slot _recordIndex, so the record calls together must not exceed MaxIterations.
        MaxIterations = maxFes / PopulationSize;
        ConvergationValues = new double[MaxIterations];
        DiversityValues = new double[MaxIterations];
        LowCount = new double[MaxIterations];

        MinDiversity = double.MaxValue;
        MaxDiversity = double.MinValue;

        PrevBestInstance = new VectorXD(Dimmensions);
        BestInstance = new VectorXD(Dimmensions);
        Items = new IParticle[PopulationSize];

        // Init must run before InitializeRandom or any evaluation, because it creates Items and
        // the record arrays.
        if (Settings.ParticleType == ParticleType.Big)
        {
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i] = new BigParticle(Dimmensions, maxFes, MaxIterations, c1, c2, w, i);
            }
        }
        else
        {
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i] = new SmallParticle(Dimmensions, maxFes, MaxIterations, c1, c2, w, i);
            }
        }
    }

    public void InitializeRandom()
    {
        foreach (IVectorXD item in Items)
        {
            InstanceGenerator.WriteRandomInstance(item);
        }
    }

    /// <returns>Number of evaluations</returns>
    public int EvaluateAndRememberBest(ICecFunction function, Diversity diversity)
    {
        // The global best starts at MaxValue, so the first particle scoring below it is copied
        // into BestInstance, and each later strictly lower score replaces it.
        double bestValue = Double.MaxValue;
        for (int i = 0, cnt = Items.Length; i < cnt; i++)
        {
            var item = Items[i];
            item.Value = function.Evaluate(item, y, z, tmp, tmp2, Dimmensions, Offsets, fit, w, Shift, Rotate);
            // At this first scoring, each personal best starts as the particle's evaluated
            // position.
            item.WriteTo(item.PBest);
            if (item.Value < bestValue)
            {
                bestValue = item.Value;
                item.WriteTo(BestInstance);
            }
        }

        ConvergationValues[this._recordIndex] = BestInstance.Value;
        // The caller measured the diversity of these positions before the evaluation.
        DiversityValues[this._recordIndex] = diversity.DiversityValue;
        LowCount[this._recordIndex] = 0;
        // MaxDiversity is left alone here; only SetNextPopulation updates it, and only after the
        // record index passes MaxDiversityFrom.
        MinDiversity = Math.Min(MinDiversity, diversity.DiversityValue);

        _recordIndex++;

        // Counts one evaluation per particle, for the caller's budget.
        return Items.Length;
    }

    public double Evaluate(ICecFunction function, IVectorXD x)
    {
        return function.Evaluate(x, y, z, tmp, tmp2, Dimmensions, Offsets, fit, w, Shift, Rotate);
    }

    /// <returns>Number of evaluations</returns>
    public int SetNextPopulation(Func<IParticle, int> strategy, bool regenerateNeighbors)
    {
        // Snapshots the global best before the strategy runs, since particle updates may overwrite
        // BestInstance.
        BestInstance.WriteTo(PrevBestInstance);
        int updates = 0;
        int lowCount = 0;
        for (int i = 0; i < Items.Length; i++)
        {
            // The strategy results are OR-ed together. With results 0, 2 and 2 the total is 2 and
            // neighbours are kept. With 1 and 2 it is 3, and with all zeros it is 0, so both of
            // those rebuild neighbours.
            updates |= strategy(Items[i]);
            lowCount += Items[i].Low ? 1 : 0;
        }

        if (regenerateNeighbors && updates != 2)
        {
            ReGenerateNeighbors();
        }

        ConvergationValues[this._recordIndex] = this.BestInstance.Value;
        // Diversity is computed after the strategy has moved the particles, and is scaled by the
        // search-space diagonal.
        Utils.Statistics.GetDiversity(Items, _diversityDst, _diagonalSize);
        DiversityValues[this._recordIndex] = _diversityDst.DiversityValue;
        LowCount[this._recordIndex] = lowCount;
        // The comparison is strict, so with the default of 500 the first record counted toward
        // MaxDiversity is index 501.
        if (this._recordIndex > MaxDiversityFrom)
        {
            MaxDiversity = Math.Max(MaxDiversity, _diversityDst.DiversityValue);
        }
        MinDiversity = Math.Min(MinDiversity, _diversityDst.DiversityValue);

        _recordIndex++;
        return Items.Length;
    }

    public void FinishNoUpdates()
    {
        foreach (var item in Items)
        {
            item.FinishNoUpdates();
        }
    }
    /// <summary>
    /// The particle's hook receives the old global best before xi is copied over it; reversing
    /// these steps would hand it its own position.
    /// </summary>
    public void UpdateGBestValue(UpdateValueData dst, IParticle xi, Diversity diversity, int iteration)
    {
        xi.UpdateGBestValue(dst, BestInstance, diversity, iteration, this.MaxIterations);
        TotalGBestUpdates++;
        xi.WriteTo(BestInstance);
    }

    public void ReGenerateNeighbors()
    {
        // The pool holds every slot number. Each per-particle call removes entries and then
        // restores them, so the pool is complete again before the next particle, though its order
        // changes.
        List<int> indexes = new List<int>(PopulationSize);

        for (int i = 0; i < PopulationSize; i++)
        {
            indexes.Add(i);
        }

        for (int i = 0; i < PopulationSize; i++)
        {
            ReGenerateNeighbors(Items[i], indexes);
        }
    }

    public void ReGenerateNeighbors(IParticle particle, List<int> indexes)
    {
        int OriginalMean = 3;
        int StdDev = 1;
        // Neighbour count comes from a Gaussian with mean 3 and deviation 1, rounded: 2.6 gives 3.
        // A rounded value of zero or less leaves the particle with no neighbours.
        int len = (int) Math.Round(RandomDoubleGenerator.GenerateGausian(OriginalMean, StdDev));

        // Removing the particle's own index assumes ParticleIndex equals its slot in Items,
        // because the pool holds slot numbers; this keeps a particle from being its own neighbour.
        indexes.Remove(particle.ParticleIndex);
        particle.Neighbors.Clear();

        for (int i = 0; i < len; i++)
        {
            int index = RandomIntGenerator.Generate(0, indexes.Count - 1);
            particle.Neighbors.Add(Items[indexes[index]]);
            // Taking the picked slot out of the pool prevents the same neighbour being added
            // twice.
            indexes.Remove(indexes[index]);
        }

        // Putting the chosen neighbours and the particle itself back restores the pool for the
        // next particle.
        for (int i = 0; i < particle.Neighbors.Count; i++)
        {
            indexes.Add(particle.Neighbors[i].ParticleIndex);
        }

        indexes.Add(particle.ParticleIndex);
    }

    public IParticle GetRandomParticle()
    {
        // Picks any slot, including one belonging to the caller's own particle.
        int index = RandomIntGenerator.Generate(0, PopulationSize - 1);

        return Items[index];
    }
}

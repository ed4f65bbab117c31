using EvolutionaryComputing.Data.Enums;

namespace EvolutionaryComputing.Data.Graph;

/// <summary>
/// Turns raw series into DataInfos: drops the first skip values, then folds every nStep values into
/// one (their mean, their maximum or the last of them). E.g. 1..11 with nStep 2 and skip 1 gives
/// 2.5, 4.5, 6.5, 8.5, 10.5. A last step with fewer than nStep values is kept.
/// </summary>
public static class GraphUtils
{
    public static DataInfo MakeAvaraging(double[] values, int nStep, int skip)
    {
        return Make(values, nStep, skip, ValueSelectionType.Avarage);
    }

    public static DataInfo MakeMaxing(double[] values, int nStep, int skip)
    {
        return Make(values, nStep, skip, ValueSelectionType.Max);
    }

    /// <summary>
    /// Keeps the last value of each step, the one that lies at the step's right end.
    /// </summary>
    public static DataInfo MakeSingle(double[] values, int nStep, int skip)
    {
        return Make(values, nStep, skip, ValueSelectionType.Single);
    }

    public static DataInfo MakeAvaragingAndClamping(double[] values, int nStep, int skip, double clampRatio)
    {
        return Clamp(MakeAvaraging(values, nStep, skip), clampRatio);
    }

    public static DataInfo MakeMaxingAndClamping(double[] values, int nStep, int skip, double clampRatio)
    {
        return Clamp(MakeMaxing(values, nStep, skip), clampRatio);
    }

    public static DataInfo MakeSingleAndClamping(double[] values, int nStep, int skip, double clampRatio)
    {
        return Clamp(MakeSingle(values, nStep, skip), clampRatio);
    }

    /// <summary>
    /// Collapses all runs into one line: the mean of the runs at each index (over the runs long
    /// enough to have it), then folded by averaging.
    /// </summary>
    public static DataInfo GetAvarages(IEnumerable<double[]> values, int nStep, int skip)
    {
        var runs = values.Where(x => x != null).ToList();
        int length = runs.Count == 0 ? 0 : runs.Max(x => x.Length);
        var sums = new double[length];
        var counts = new int[length];
        foreach (var run in runs)
        {
            for (int i = 0; i < run.Length; i++)
            {
                sums[i] += run[i];
                counts[i]++;
            }
        }

        var avarages = new double[length];
        for (int i = 0; i < length; i++)
        {
            avarages[i] = sums[i] / counts[i];
        }
        return MakeAvaraging(avarages, nStep, skip);
    }

    /// <summary>
    /// One line per run, one value per step. A run shorter than the longest gets XScale below 1, so
    /// its steps keep the same X positions as the longest run's.
    /// </summary>
    public static IEnumerable<DataInfo> GetDataInfos(IEnumerable<double[]> values, int nStep, int skip, bool doClamping, double clampRatio)
    {
        var dataInfos = values
            .Select(x => doClamping ? MakeSingleAndClamping(x, nStep, skip, clampRatio) : MakeSingle(x, nStep, skip))
            .ToList();

        int maxCount = dataInfos.Count == 0 ? 0 : dataInfos.Max(x => x.Skip + x.OriginalDataCount);
        foreach (var dataInfo in dataInfos)
        {
            if (maxCount > 0)
                dataInfo.XScale = (double)(dataInfo.Skip + dataInfo.OriginalDataCount) / maxCount;
        }
        return dataInfos;
    }

    public static MinMaxAvarageMinimum GetMinMaxAvarageMin(DataInfo dataInfo)
    {
        return GetMinMaxAvarageMin(new List<DataInfo>() { dataInfo });
    }

    /// <summary>
    /// Min is the lowest raw value of all series and AvarageMinimum the mean of their raw minimums;
    /// Max is the highest drawn value, so a clamped series lowers the top of the axis. MaxCount is
    /// the longest raw length, skipped values included. Empty series are left out.
    /// </summary>
    public static MinMaxAvarageMinimum GetMinMaxAvarageMin(IEnumerable<DataInfo> dataInfos)
    {
        var all = dataInfos.ToList();
        var drawn = all.Where(x => x.Values.Length > 0).ToList();
        var result = new MinMaxAvarageMinimum()
        {
            MaxCount = all.Count == 0 ? 0 : all.Max(x => x.Skip + x.OriginalDataCount)
        };
        if (drawn.Count > 0)
        {
            result.Min = drawn.Min(x => x.OriginalDataMin);
            result.Max = drawn.Max(x => x.Values.Max());
            result.AvarageMinimum = drawn.Average(x => x.OriginalDataMin);
        }
        return result;
    }

    /// <summary>
    /// A skip that would leave nothing is cut so the last value stays; a negative skip counts as 0.
    /// </summary>
    private static DataInfo Make(double[] values, int nStep, int skip, ValueSelectionType selectionType)
    {
        values ??= new double[0];
        nStep = Math.Max(1, nStep);
        skip = Math.Max(0, Math.Min(skip, values.Length - 1));

        int count = values.Length - skip;
        int steps = (count + nStep - 1) / nStep;
        var reduced = new double[steps];
        for (int k = 0; k < steps; k++)
        {
            int start = skip + k * nStep;
            int end = Math.Min(start + nStep, values.Length);
            reduced[k] = Reduce(values, start, end, selectionType);
        }

        double min = 0;
        double max = 0;
        double sum = 0;
        if (count > 0)
        {
            min = double.MaxValue;
            max = double.MinValue;
            for (int i = skip; i < values.Length; i++)
            {
                min = Math.Min(min, values[i]);
                max = Math.Max(max, values[i]);
                sum += values[i];
            }
        }

        return new DataInfo()
        {
            Values = reduced,
            NotClampedValues = reduced,
            Skip = skip,
            SkipOffset = skip / nStep,
            XScale = 1,
            OriginalDataMin = min,
            OriginalDataMax = max,
            OriginalDataSum = sum,
            OriginalDataAvarage = count > 0 ? sum / count : 0,
            OriginalDataCount = count
        };
    }

    /// <summary>
    /// Folds values[start..end) into one value.
    /// </summary>
    private static double Reduce(double[] values, int start, int end, ValueSelectionType selectionType)
    {
        switch (selectionType)
        {
            case ValueSelectionType.Avarage:
                double sum = 0;
                for (int i = start; i < end; i++)
                    sum += values[i];
                return sum / (end - start);
            case ValueSelectionType.Max:
                double max = values[start];
                for (int i = start + 1; i < end; i++)
                    max = Math.Max(max, values[i]);
                return max;
            default:
                return values[end - 1];
        }
    }

    /// <summary>
    /// Caps Values so a few tall steps do not flatten the rest: the cap is the value at clampRatio
    /// of the sorted steps that rise above the series' lowest step (the lowest, e.g. the zeros of
    /// iterations without an update, would otherwise be the cap itself). E.g. steps 0, 0, 1..10
    /// with ratio 0.8 take index round(0.8 * 9) = 7 of 1..10, so 9 and 10 become 8.
    /// NotClampedValues keep the steps as they were.
    /// </summary>
    private static DataInfo Clamp(DataInfo dataInfo, double clampRatio)
    {
        var values = dataInfo.NotClampedValues;
        if (values.Length == 0)
            return dataInfo;

        double lowest = values.Min();
        var above = values.Where(x => x > lowest).OrderBy(x => x).ToArray();
        if (above.Length == 0)
            return dataInfo;

        int index = (int)Math.Round(clampRatio * (above.Length - 1));
        double cap = above[Math.Max(0, Math.Min(index, above.Length - 1))];
        dataInfo.Values = values.Select(x => Math.Min(x, cap)).ToArray();
        return dataInfo;
    }
}

/*
 * Maximized 0/1 knapsack: a candidate scores the total price of its selected items, or 0 if their
 * weight exceeds Capacity. The same item list goes to the generator and to Items, which the
 * integer-vector forms read in order.
 */
namespace SimilatedAnnealing.Functions;

public class Knapsack : IFunction<KnapsackItem>
{
    public MinimizationMaximization MinimizationMaximization { get; set; } = MinimizationMaximization.Maximization;
    [Newtonsoft.Json.JsonIgnore]
    public IInstanceGenerator<KnapsackItem> InstanceGenerator { get; set; }
    public int Capacity { get; set; }
    public List<KnapsackItem> Items { get; set; }

    public Knapsack(int capacity, List<KnapsackItem> items)
    {
        InstanceGenerator = new KnapsackInstanceGenerator(items);
        Capacity = capacity;
        Items = items;
    }

    /// <summary>
    /// Example: with Capacity 10, selected weights 4 and 5 with prices 3 and 7 score 10; selected
    /// weights 6 and 5 sum to 11 and score 0. A weight equal to Capacity still counts.
    /// </summary>
    public double Evaluate(List<KnapsackItem> input)
    {
        var allWeight = input.Where(x => x.Selected).Sum(x => x.Weight);
        var allPrice = input.Where(x => x.Selected).Sum(x => x.Price);
        if (allWeight > Capacity)
        {
            return 0;
        }

        return allPrice;
    }

    /// <summary>
    /// input[i] multiplies item i, so a 1 adds the item and a 0 leaves it out; an input shorter
    /// than Items throws.
    /// </summary>
    public double EvaluateByPermutation(List<int> input)
    {
        var allWeight = 0;
        var allPrice = 0;
        var i = 0;
        foreach (var item in Items)
        {
            allWeight += item.Weight * input[i];
            allPrice += item.Price * input[i];
            i++;
        }
        if (allWeight > Capacity)
        {
            return 0;
        }

        return allPrice;
    }

    public double EvaluateByPermutation(int[] input)
    {
        var allWeight = 0;
        var allPrice = 0;
        var i = 0;
        foreach (var item in Items)
        {
            allWeight += item.Weight * input[i];
            allPrice += item.Price * input[i];
            i++;
        }
        if (allWeight > Capacity)
        {
            return 0;
        }

        return allPrice;
    }
}

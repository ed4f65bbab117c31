/*
 * Candidate builder: makes a list for a dimension, writes random, neighbour, default or copied
 * values into lists, and maps index vectors to items.
 */
namespace SimilatedAnnealing;

public interface IInstanceGenerator<T>
{
    void WriteRandomInstance(List<T> dst);
    void WriteNeighbourInstance(List<T> dst, double scale);
    List<T> GetInitialInstance(int dimmension);
    void WriteTo(List<T> src, List<T> dst);

    void WriteDefaultInstance(List<T> options);
    List<T> GetItemsByPermutation(List<int> input);
    List<T> GetItemsByPermutation(int[] input);
}

/*
 * Declares how list-based instances of any element type are generated randomly, built as
 * neighbours at a given scale, copied, defaulted and built from index permutations.
 */
using System;
using System.Collections.Generic;

namespace EvolutionaryComputing
{
    public interface IInstanceGenerator<T>
    {
        void WriteRandomInstance(List<T> dst);
        void WriteNeighbourInstance(List<T> dst, double scale);
        List<T> GetInitialInstance(int dimmension);
        void WriteTo(List<T> src, List<T> dst);
        void WriteDefaultInstance(List<T> options);
        List<T> GetItemsByPermutation(List<int> input);
        List<T> GetItemsByPermutation(Int32[] input);
    }
}

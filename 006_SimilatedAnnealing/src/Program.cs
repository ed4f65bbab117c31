/*
 * Entry point: prints a greeting, runs the three simulated-annealing benchmarks at five
 * dimensions, and writes out only the last result list.
 */
using System;
using SimilatedAnnealing.Functions;
using SimilatedAnnealing.Solvers;
using Newtonsoft.Json;
using SimilatedAnnealing;
using System.Runtime.CompilerServices;

class Program
{
    static void Main(string[] args)
    {
        Console.WriteLine("Hello, World!");
        new Benchmark().RunDejong1SA(5);
        new Benchmark().RunDejong2SA(5);
        Console.WriteLine(new Benchmark().RunSchwefelSA(5));
    }
}

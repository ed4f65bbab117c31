/*
 * A console harness for manual checks. It sets the input data path, then times the safe and unsafe
 * rotation routines on two offsets. After that it prints diagonal sizes for several bounds and
 * dimensions, an averaging result and inertia weights at several iterations. Finally it shows the
 * result of combining PSO flags.
 */
namespace EvolutionaryComputing.Test;

using EvolutionaryComputing.CECFunctions;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Data.Graph;
using EvolutionaryComputing.Data.Helpers;
using EvolutionaryComputing.Data.Utils;
using Enums = EvolutionaryComputing.Data.Enums;
using System;
using System.Diagnostics;

internal static class Program
{
    /// <summary>
    ///  The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
        Settings.InputDataPath = @"D:\GitNew\Core\Evmeria\EvolutionaryComputing\input_data";

        Console.WriteLine("Hello, World!");

        var rotTest = new RotationTest();

        // This call runs before any timing starts, so the first measured call does not include
        // first-run costs.
        rotTest.TestSafe(-50000);
        var watch = new Stopwatch();
        watch.Reset();

        watch.Start();
        rotTest.TestSafe(-50000);
        watch.Stop();
        var el1Safe = watch.Elapsed;

        // Restart clears the elapsed time and starts again, so each measurement covers exactly one
        // call.
        watch.Restart();
        rotTest.TestUnSafe(-50000);
        watch.Stop();
        var el1Un = watch.Elapsed;

        // At offset -100000 the unsafe run is timed before the safe one, the reverse of the order
        // used at -50000.
        watch.Restart();
        rotTest.TestUnSafe(-100000);
        watch.Stop();
        var el2Un = watch.Elapsed;
        watch.Restart();
        rotTest.TestSafe(-100000);
        watch.Stop();
        var el2Safe = watch.Elapsed;

        Console.WriteLine("----------------------------");

        Console.WriteLine("Elapsed safe: " + el1Safe.ToString());
        Console.WriteLine("Elapsed unsafe: " + el1Un.ToString());
        Console.WriteLine("Elapsed safe: " + el2Safe.ToString());
        Console.WriteLine("Elapsed unsafe: " + el2Un.ToString());

        Console.WriteLine("----------------------------");

        PrintDiagonal(50, 10);
        PrintDiagonal(100, 10);

        PrintDiagonal(50, 100);
        PrintDiagonal(100, 100);

        Console.WriteLine("----------------------------");

        var fitness = new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        var res = GraphUtils.MakeAvaraging(fitness, 2, 1);

        Console.WriteLine("avgs: " + String.Join("; ", res.Values));

        var max = 5000;

        var x = 1;
        // Prints the weight at the first iteration, at 1000, at the midpoint (2500) and at the
        // last iteration of 5000.
        Console.WriteLine($"w({x}) = {PSOUtils.GetW(x, max)} ");
        x = 1000;
        Console.WriteLine($"w({x}) = {PSOUtils.GetW(x, max)} ");
        x = max / 2;
        Console.WriteLine($"w({x}) = {PSOUtils.GetW(x, max)} ");
        x = max;
        Console.WriteLine($"w({x}) = {PSOUtils.GetW(x, max)} ");




        var flag = Enums.PSOFlag.UseInertiaWeight;

        // Adds PreserveBest and clears GlobalBestUpdatesLowBest. The printed text names 3 as the
        // expected result.
        flag = (flag | Enums.PSOFlag.PreserveBest) & ~Enums.PSOFlag.GlobalBestUpdatesLowBest;

        Console.WriteLine($"flag & PSOFlag.PreserveBest & ~PSOFlag.GlobalBestUpdatesLowBest = {flag}, ma byt {3}");

    }




    /// <summary>
    /// The bounds are symmetric, so boundingMax 50 gives the range -50 to 50 in each of dims
    /// dimensions.
    /// </summary>
    static void PrintDiagonal(double boundingMax, int dims)
    {
        var val = Statistics.GetDiagonalSize(-boundingMax, boundingMax, dims);
        Console.WriteLine($"Diagonal ({-boundingMax}, {boundingMax}, {dims}) = " + val);
    }
}

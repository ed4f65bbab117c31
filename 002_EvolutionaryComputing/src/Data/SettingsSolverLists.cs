/*
 * Builds lists of PSO solvers for one dimension count, with new instances on each call, so no two
 * lists share a solver object. Every solver gets the same evaluation budget, Settings.FesRatio
 * times the dimension count, the same Settings bounds and the shared PerformanceMesureType. Within
 * a list, solvers differ only in class, flags and tuning arguments. All lists except the R2PSO one
 * open with a plain PSOSolver baseline, and every list returns its solvers in the order they are
 * added.
 */
using EvolutionaryComputing.Data.Solvers.BasicRPSO;
using EvolutionaryComputing.Data.Solvers.EGPSO;
using EvolutionaryComputing.Data.Solvers.ESPSO;
using EvolutionaryComputing.Data.Solvers.FPSO;
using EvolutionaryComputing.Data.Solvers.HPSO;
using EvolutionaryComputing.Data.Solvers.R2PSO;
using EvolutionaryComputing.Data.Solvers.RPSO;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Solvers;
using System.Collections.Generic;

namespace EvolutionaryComputing.Data
{
    // Solver lists that nothing calls, over some 58 solver classes that no part of the project
    // holds. This file stays out of the build (see the README).
    public partial class Settings
    {
        /// <summary>
        /// Builds 42 solvers: for each of the 6 restart values, one instance of each of the 7 R2PSO
        /// classes, all with PBest. The restart value is the outer loop, so the first seven solvers
        /// all get 50 and the last seven get 500.
        /// </summary>
        private static List<ISolver> GetAllVariantsOfR2PSO(int dimmensions)
        {
            // The same restart values as GetAllVariantsOfRPSO, in ascending order; each value
            // added here adds seven solvers.
            var minRestartPerFes = new[] { 50, 100, 200, 300, 400, 500 };
            // Filled only inside the loop, so no baseline solver comes first in this list.
            List<ISolver> solvers = new List<ISolver>() { };
            foreach (var item in minRestartPerFes)
            {
                // The loop value goes in as the argument after the flag, the same position that
                // RPSO1 takes it in GetAllVariantsOfRPSO.
                solvers.Add(new R2PSO(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, item, PerformanceMesureType));
                solvers.Add(new R2PSO2(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, item, PerformanceMesureType));
                solvers.Add(new R2PSO3(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, item, PerformanceMesureType));
                solvers.Add(new R2PSO4(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, item, PerformanceMesureType));
                solvers.Add(new R2PSO5(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, item, PerformanceMesureType));
                solvers.Add(new R2PSO6(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, item, PerformanceMesureType));
                solvers.Add(new R2PSO7(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, item, PerformanceMesureType));
            }

            return solvers;
        }

        /// <summary>
        /// Two solvers: the baseline without flags and HPSO3 with PBest, the same pair of settings
        /// HPSO3 and the baseline get in GetLeaders.
        /// </summary>
        private static List<ISolver> GetHPSO3Variants(int dimmensions)
        {
            List<ISolver> solvers = new List<ISolver>()
            {
                new PSOSolver(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
                new HPSO3(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
            };

            return solvers;
        }

        /// <summary>
        /// Four solvers, all with PBest, the baseline included; every other list except GetAllRPSO
        /// gives its baseline PSOFlag.None. BasicRPSO4 also appears in GetLeaders, but as a
        /// separate instance.
        /// </summary>
        private static List<ISolver> GetTopLeaders(int dimmensions)
        {
            List<ISolver> solvers = new List<ISolver>()
            {
                new PSOSolver(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new BasicRPSO4(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new BasicRPSO492(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new BasicRPSO494(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
            };


            return solvers;
        }


        /// <summary>
        /// Fifteen solvers: the flagless baseline, seven BasicRPSO and BruteRPSO classes and eight
        /// HPSO classes, all but the baseline with PBest. The order as written, with HPSO1 ahead of
        /// HPSO0, is the order callers get them in.
        /// </summary>
        private static List<ISolver> GetLeaders(int dimmensions)
        {
            List<ISolver> solvers = new List<ISolver>()
            {
                new PSOSolver(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
                new BasicRPSO(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new BasicRPSO2(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new BasicRPSO3(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new BasicRPSO4(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new BruteRPSO(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new BruteRPSO3(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),

                new HPSO1(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new HPSO0(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new HPSO2(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new HPSO3(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new HPSO4(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new HPSO5(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new HPSO6(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                new HPSO7(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),



            };


            return solvers;
        }

        /// <summary>
        /// Nine solvers, the baseline and eight EPSO, EGPSO and ESPSO classes, all with
        /// PSOFlag.None and only the shared constructor arguments, so they differ by class alone.
        /// </summary>
        private static List<ISolver> GetAllVariantOfEPSO(int dimmensions)
        {
            List<ISolver> solvers = new List<ISolver>()
            {
                new PSOSolver(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
                new EPSO(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
                new EGPSO1(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
                new EGPSO2(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
                new EGPSO3(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
                new ESPSO1(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
                new ESPSO2(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
                new ESPSO3(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
                new ESPSO4(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
            };

            return solvers;
        }

        /// <summary>
        /// Builds the baseline plus one FPSOSolver for each pair of half window size and epsilon: 5
        /// sizes times 4 epsilons give 20, so 21 solvers in all.
        /// </summary>
        private static List<ISolver> GetAllVariantOfFPSO(int dimmensions)
        {
            // Adding a value to either list adds one FPSOSolver per value of the other list.
            var halfWindowSizesAsInPaper = new List<int> { 5, 10, 20, 50, 100 };
            var epsilonsAsInPaper = new List<double> { 0.000001, 0.00001, 0.0001, 0.001 };
            List<ISolver> solvers = new List<ISolver>()
            {
                new PSOSolver(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType),
            };

            // Half window size is the outer loop, so solvers 2 to 5 use size 5 with epsilons from
            // 0.000001 up to 0.001, and the last four use size 100.
            foreach (var halfWindowSize in halfWindowSizesAsInPaper)
            {
                foreach (var epsilon in epsilonsAsInPaper)
                {
                    // Both tuning values go in after the flag, half window size first, then
                    // epsilon.
                    solvers.Add(new FPSOSolver(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, halfWindowSize, epsilon, PerformanceMesureType));
                }
            }

            return solvers;
        }

        /// <summary>
        /// Seven solvers: the flagless baseline, then one RPSO1 with PBest for each of the 6
        /// restart values in ascending order.
        /// </summary>
        private static List<ISolver> GetAllVariantsOfRPSO(int dimmensions)
        {
            var minRestartPerFes = new[] { 50, 100, 200, 300, 400, 500 };
            List<ISolver> solvers = new List<ISolver>() { };

            // Added before the loop so the baseline comes first, ahead of every RPSO1.
            solvers.Add(new PSOSolver(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.None, performanceMesureType: PerformanceMesureType));
            foreach (var item in minRestartPerFes)
            {
                // The RPSO1 instances differ from each other only in this restart value.
                solvers.Add(new RPSO1(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, item, PerformanceMesureType));
            }

            return solvers;
        }

        /// <summary>
        /// The only public list: the PBest baseline, RPSO1 and 22 more RPSO classes, 24 solvers,
        /// where every RPSO gets the same flag built from the three switches.
        /// </summary>
        public static List<ISolver> GetAllRPSO(int dimmensions, bool preserve, bool v2, bool useDecreasingW)
        {
            // Each switch picks its own flag or PSOFlag.None, and the three are joined with
            // bitwise OR; for example preserve and useDecreasingW true with v2 false give
            // VarAdaptiveReset | None | UseDecreasingW.
            PSOFlag flagPreserve = preserve ? PSOFlag.VarAdaptiveReset : PSOFlag.None;
            PSOFlag flagV2 = v2 ? PSOFlag.V2Variant : PSOFlag.None;
            PSOFlag flagDecreasingW = useDecreasingW ? PSOFlag.UseDecreasingW : PSOFlag.None;
            PSOFlag flag = flagPreserve | flagV2 | flagDecreasingW;

            // The baseline keeps PBest whatever the switches say, while the shared flag is built
            // only from VarAdaptiveReset, V2Variant, UseDecreasingW and None, so PBest is not
            // passed to the RPSO solvers here, unlike RPSO1 in GetAllVariantsOfRPSO. RPSO1 gets a
            // fixed 500, the largest restart value used there; the other RPSO classes take no such
            // argument.
            List<ISolver> solvers = new List<ISolver>() {
                  new PSOSolver(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, PSOFlag.PBest, performanceMesureType: PerformanceMesureType),
                  new RPSO1(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag, 500,PerformanceMesureType),
                  new RPSO10(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO11(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO12(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO13(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO152(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO16(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO17(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO18(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO19(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO2(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO20(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO21(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO22(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO23(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO24(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO3(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO4(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO5(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO6(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO7(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO8(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
                  new RPSO9(dimmensions, Settings.FesRatio * dimmensions, Settings.BoundingMin, Settings.BoundingMax, flag,PerformanceMesureType),
            };
            return solvers;
        }
    }
}

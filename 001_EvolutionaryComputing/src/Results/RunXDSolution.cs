/*
 * Pairs a SolutionMatrix with the solvers and functions it was computed for. Both lists carry
 * JsonIgnore, so only the matrix is serialized, and an instance made with the parameterless
 * constructor needs SetSolvers and SetFunctions. Merge averages several results cell by cell.
 */
using EvolutionaryComputing.Functions;
using EvolutionaryComputing.Solvers;
using Newtonsoft.Json;

namespace EvolutionaryComputing.Results
{
    public class RunXDSolution
    {
        [JsonIgnore]
        public IEnumerable<ISolver> Solvers { get; private set; }
        [JsonIgnore]
        public IEnumerable<IFunction> Functions { get; private set; }
        public SolutionMatrix SolutionMatrix { get; set; }

        public RunXDSolution(SolutionMatrix solutionMatrix, IEnumerable<ISolver> solvers, IEnumerable<IFunction> functions)
        {
            SolutionMatrix = solutionMatrix;
            Solvers = solvers;
            Functions = functions;
        }

        public RunXDSolution()
        {
        }

        public void SetFunctions(IEnumerable<ISelectedFunction> functions)
        {
            Functions = functions;
        }

        public void SetSolvers(IEnumerable<ISolver> solvers)
        {
            Solvers = solvers;
        }

        public static RunXDSolution Merge(IEnumerable<RunXDSolution> solutions)
        {
            // An empty sequence makes first null, and the next line then throws. Every matrix must
            // be at least as large as the first one.
            RunXDSolution first = solutions.FirstOrDefault();
            SolutionMatrix matrix = first.SolutionMatrix;
            int count = solutions.Count();


            for (int x = 0; x < matrix.Width; x++)
            {
                for (int y = 0; y < matrix.Height; y++)
                {
                    double sum = 0;

                    for (int i = 0; i < count; i++)
                    {
                        // ElementAt walks the sequence again for every cell unless it is
                        // indexable.
                        sum += solutions.ElementAt(i).SolutionMatrix.Get(x, y);
                    }

                    // Overwrites the first solution's matrix in place, so first is changed and
                    // returned. Example: values 2 and 4 in two solutions become 3. Each cell is
                    // read before it is written, so earlier writes do not affect later cells.
                    matrix.Set(x, y, sum/count);
                }
            }

            return first;
        }

    }
}

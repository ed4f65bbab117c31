/*
 * A vector read from Values starting at StartOffset, with a single Value and three WriteTo
 * overloads.
 */
namespace EvolutionaryComputing.Data
{
    public interface IVectorXD
    {
        double[] Values { get; set; }

        double Value { get; set; }

        int StartOffset { get; set; }

        void WriteTo(double[] dst);

        void WriteTo(IVectorXD dst);

        void WriteTo(IVectorXD dst, int nx);
    }
}

namespace EvolutionaryComputing.Data.Data
{
    /// <summary>
    /// Spread of a swarm: the centre of its particles and their mean distance from it, divided by
    /// the diagonal of the search space (Statistics.GetDiversity fills both).
    /// </summary>
    public class Diversity
    {
        public double DiversityValue { get; set; }
        public VectorXD Center { get; set; }

        public Diversity(int dimmensions)
        {
            Center = new VectorXD(dimmensions);
        }
    }
}

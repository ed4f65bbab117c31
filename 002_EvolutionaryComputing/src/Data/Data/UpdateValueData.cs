/*
 * Carries a previous value, value and position changes, and a no-updates count, passed as dst into
 * LimitedParticleStats.
 */
namespace EvolutionaryComputing.Data.Data
{
    public class UpdateValueData
    {
        public double PrevValue { get; set; }
        public double ValueChange { get; set; }
        public double PositionChange { get; set; }
        public int NoUpdatesCount { get; set; }
    }
}

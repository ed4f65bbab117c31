namespace EvolutionaryComputing.Data.Data.Stats
{
    /// <summary>
    /// Statistics of one particle kept as sums, so their size does not grow with the run: one
    /// LimitedPhaseStats for the whole run and one for each tenth of its iterations. A run without
    /// a global best update is counted in evaluations of this particle and ends when the particle
    /// finds a new global best, or when the solver finishes.
    /// </summary>
    public class LimitedParticleStats
    {
        private const int PhasesCount = 10;

        private int _noUpdatesCount;
        private int _phaseIndex;

        public LimitedPhaseStats OverallStats { get; set; }
        public LimitedPhaseStats[] PhasesStats { get; set; }

        public LimitedParticleStats(int maxFes, int maxIterations)
        {
            OverallStats = new LimitedPhaseStats();
            PhasesStats = new LimitedPhaseStats[PhasesCount];
            for (int i = 0; i < PhasesCount; i++)
            {
                PhasesStats[i] = new LimitedPhaseStats();
            }
        }

        /// <summary>
        /// The particle is better than the global best, and so than its personal best too.
        /// </summary>
        public void UpdateGBestValue(UpdateValueData dst, VectorXD pBest, VectorXD gBest, IParticle particle, Diversity diversity, int iteration, int maxIterations)
        {
            var phase = GetPhase(iteration, maxIterations);
            var valueChange = gBest.Value - particle.Value;
            var positionChange = VectorXD.Distance(particle, gBest);
            phase.AddGBestUpdate(valueChange, positionChange);
            OverallStats.AddGBestUpdate(valueChange, positionChange);

            var pBestValueChange = pBest.Value - particle.Value;
            var pBestPositionChange = VectorXD.Distance(particle, pBest);
            phase.AddPBestUpdate(pBestValueChange, pBestPositionChange);
            OverallStats.AddPBestUpdate(pBestValueChange, pBestPositionChange);

            FinishNoUpdates();
            WriteUpdate(dst, gBest.Value, valueChange, positionChange);
        }

        public void UpdatePBestValue(UpdateValueData dst, VectorXD pBest, VectorXD gBest, IParticle particle, Diversity diversity, int iteration, int maxIterations)
        {
            var phase = GetPhase(iteration, maxIterations);
            var valueChange = pBest.Value - particle.Value;
            var positionChange = VectorXD.Distance(particle, pBest);
            phase.AddPBestUpdate(valueChange, positionChange);
            OverallStats.AddPBestUpdate(valueChange, positionChange);

            _noUpdatesCount++;
            WriteUpdate(dst, pBest.Value, valueChange, positionChange);
        }

        public void IncNoUpdatesCount(UpdateValueData dst, VectorXD pBest, VectorXD gBest, IParticle particle, Diversity diversity, int iteration, int maxIterations)
        {
            GetPhase(iteration, maxIterations);
            _noUpdatesCount++;
            WriteUpdate(dst, pBest.Value, 0, 0);
        }

        /// <summary>
        /// Closes the current run without a global best update in the phase it ended in.
        /// </summary>
        public void FinishNoUpdates()
        {
            if (_noUpdatesCount > 0)
            {
                PhasesStats[_phaseIndex].AddNoUpdates(_noUpdatesCount);
                OverallStats.AddNoUpdates(_noUpdatesCount);
            }
            _noUpdatesCount = 0;
        }

        private LimitedPhaseStats GetPhase(int iteration, int maxIterations)
        {
            _phaseIndex = Math.Min(PhasesCount - 1, Math.Max(0, iteration * PhasesCount / Math.Max(1, maxIterations)));
            return PhasesStats[_phaseIndex];
        }

        private void WriteUpdate(UpdateValueData dst, double prevValue, double valueChange, double positionChange)
        {
            dst.PrevValue = prevValue;
            dst.ValueChange = valueChange;
            dst.PositionChange = positionChange;
            dst.NoUpdatesCount = _noUpdatesCount;
        }
    }
}

using EvolutionaryComputing.Data.Utils;

namespace EvolutionaryComputing.Data.Data.Stats
{
    /// <summary>
    /// Sums of one particle's global and personal best updates within a phase of the run, and the
    /// lengths of its runs without a global best update that ended in that phase.
    /// </summary>
    public class LimitedPhaseStats
    {
        private readonly List<double> _noUpdates = new List<double>();

        public int TotalGBestUpdates { get; set; }
        public double GBestValueUpdatesSum { get; set; }
        public double GBestPositionUpdatesSum { get; set; }
        public int TotalPBestUpdates { get; set; }
        public double PBestValueUpdatesSum { get; set; }
        public double PBestPositionUpdatesSum { get; set; }
        public double MaxNoUpdatesCount { get; set; }

        public double[] NoUpdates => _noUpdates.ToArray();

        public void AddGBestUpdate(double valueChange, double positionChange)
        {
            TotalGBestUpdates++;
            GBestValueUpdatesSum += valueChange;
            GBestPositionUpdatesSum += positionChange;
        }

        public void AddPBestUpdate(double valueChange, double positionChange)
        {
            TotalPBestUpdates++;
            PBestValueUpdatesSum += valueChange;
            PBestPositionUpdatesSum += positionChange;
        }

        public void AddNoUpdates(int noUpdatesCount)
        {
            _noUpdates.Add(noUpdatesCount);
            MaxNoUpdatesCount = Math.Max(MaxNoUpdatesCount, noUpdatesCount);
        }

        public double ComputeAvarageNoUpdatesCount()
        {
            return Statistics.GetMean(NoUpdates);
        }
    }
}

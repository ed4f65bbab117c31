/*
 * Stores one slot per iteration for each measure of a particle and moves the arrays to and from
 * JSON. Each update call writes the slot of its iteration: UpdateGBestValue resets the run
 * counter, while UpdatePBestValue and IncNoUpdatesCount raise it. Each of them then calls Record
 * to store the counter, the distances, the speed and the low flag. FinishNoUpdates resets the
 * counter without writing a slot. ToJSON writes the nine arrays as one object that DeserializeJSON
 * reads back.
 */
using EvolutionaryComputing.Data.Utils;
using Newtonsoft.Json;

namespace EvolutionaryComputing.Data.Data.Stats
{
    /// <summary>
    /// Statistics of one particle with one value per iteration: the length of its current run
    /// without a global best update (0 where it found one), the changes of the bests it made, its
    /// distances from the swarm centre and from the global best, its speed and its low state.
    /// </summary>
    public class UnlimitedParticleStats
    {
        /// <summary>
        /// Length of the current run, raised by 1 per personal-best or no-update call; Record
        /// copies it into NoUpdatesCount.
        /// </summary>
        private int _noUpdates;

        public double[] NoUpdatesCount { get; set; }
        public double[] GBestValueUpdates { get; set; }
        public double[] GBestPositionUpdates { get; set; }
        public double[] PBestValueUpdates { get; set; }
        public double[] PBestPositionUpdates { get; set; }
        public double[] CenterDistances { get; set; }
        public double[] GBestDistances { get; set; }
        public double[] SpeedValues { get; set; }
        public double[] IsLow { get; set; }

        /// <summary>
        /// Leaves every array null; DeserializeJSON sets only the arrays it finds.
        /// </summary>
        public UnlimitedParticleStats()
        {
        }

        /// <summary>
        /// Each array has maxIterations slots, so the update calls need iteration in
        /// 0..maxIterations-1, or they throw IndexOutOfRangeException.
        /// </summary>
        public UnlimitedParticleStats(int maxIterations)
        {
            NoUpdatesCount = new double[maxIterations];
            GBestValueUpdates = new double[maxIterations];
            GBestPositionUpdates = new double[maxIterations];
            PBestValueUpdates = new double[maxIterations];
            PBestPositionUpdates = new double[maxIterations];
            CenterDistances = new double[maxIterations];
            GBestDistances = new double[maxIterations];
            SpeedValues = new double[maxIterations];
            IsLow = new double[maxIterations];
        }

        /// <summary>
        /// The particle is better than the global best, and so than its personal best too.
        /// </summary>
        public void UpdateGBestValue(VectorXD pBest, VectorXD gBest, IParticle particle, Diversity diversity, int iteration, int maxIterations)
        {
            // The differences need gBest and pBest still holding the previous bests: a global best
            // of 5.0 and a particle at 3.2 store 1.8.
            GBestValueUpdates[iteration] = gBest.Value - particle.Value;
            GBestPositionUpdates[iteration] = VectorXD.Distance(particle, gBest);
            PBestValueUpdates[iteration] = pBest.Value - particle.Value;
            PBestPositionUpdates[iteration] = VectorXD.Distance(particle, pBest);
            _noUpdates = 0;
            Record(gBest, particle, diversity, iteration);
        }

        /// <returns>The improvement of the personal best value.</returns>
        public double UpdatePBestValue(VectorXD pBest, VectorXD gBest, IParticle particle, Diversity diversity, int iteration, int maxIterations)
        {
            // Only the personal best slots are written; this iteration's global best slots keep
            // their prior value, 0 after the sized constructor.
            PBestValueUpdates[iteration] = pBest.Value - particle.Value;
            PBestPositionUpdates[iteration] = VectorXD.Distance(particle, pBest);
            // A personal best alone continues the run: a count of 3 becomes 4.
            _noUpdates++;
            Record(gBest, particle, diversity, iteration);
            return PBestValueUpdates[iteration];
        }

        /// <returns>The length of the current run without a global best update.</returns>
        public double IncNoUpdatesCount(VectorXD pBest, VectorXD gBest, IParticle particle, Diversity diversity, int iteration, int maxIterations)
        {
            // The raised count is returned, e.g. 1 on the first iteration after a global best
            // update.
            _noUpdates++;
            Record(gBest, particle, diversity, iteration);
            return _noUpdates;
        }

        /// <summary>
        /// Resets without writing a slot, so the next no-update or personal best call records 1.
        /// </summary>
        public void FinishNoUpdates()
        {
            _noUpdates = 0;
        }

        /// <summary>
        /// Runs last in each update call, after _noUpdates has its new value, so the slot shows the
        /// run length after this iteration.
        /// </summary>
        private void Record(VectorXD gBest, IParticle particle, Diversity diversity, int iteration)
        {
            NoUpdatesCount[iteration] = _noUpdates;
            // Uses the centre already stored in the Diversity; nothing is computed here.
            CenterDistances[iteration] = VectorXD.Distance(particle, diversity.Center);
            GBestDistances[iteration] = VectorXD.Distance(particle, gBest);
            // Measures Speed over its whole Values array.
            SpeedValues[iteration] = particle.Speed.VectorSize(particle.Speed.Values.Length);
            IsLow[iteration] = particle.Low ? 1 : 0;
        }

        /// <summary>
        /// The property names are the JSON keys that DeserializeJSON matches, so renaming one
        /// changes its key and earlier files no longer fill it.
        /// </summary>
        public void ToJSON(JsonTextWriter writer)
        {
            writer.WriteStartObject();
            JsonHelper.SerializeArray(writer, nameof(NoUpdatesCount), NoUpdatesCount);
            JsonHelper.SerializeArray(writer, nameof(GBestValueUpdates), GBestValueUpdates);
            JsonHelper.SerializeArray(writer, nameof(GBestPositionUpdates), GBestPositionUpdates);
            JsonHelper.SerializeArray(writer, nameof(PBestValueUpdates), PBestValueUpdates);
            JsonHelper.SerializeArray(writer, nameof(PBestPositionUpdates), PBestPositionUpdates);
            JsonHelper.SerializeArray(writer, nameof(CenterDistances), CenterDistances);
            JsonHelper.SerializeArray(writer, nameof(GBestDistances), GBestDistances);
            JsonHelper.SerializeArray(writer, nameof(SpeedValues), SpeedValues);
            JsonHelper.SerializeArray(writer, nameof(IsLow), IsLow);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Expects the reader on the value's first token: null (no statistics were kept) or the
        /// StartObject, which is read through its EndObject.
        /// </summary>
        public static UnlimitedParticleStats DeserializeJSON(JsonTextReader reader)
        {
            // A null token returns null and leaves the reader there.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var stats = new UnlimitedParticleStats();
            // Ends on this object's EndObject, or when the reader runs out of tokens.
            while (reader.Read() && reader.TokenType != JsonToken.EndObject)
            {
                if (reader.TokenType == JsonToken.PropertyName)
                {
                    var propertyName = (string)reader.Value;
                    // Steps from the property name onto its value, where ReadDoubleArray starts.
                    reader.Read();
                    var values = reader.ReadDoubleArray();
                    // An unknown name's array is still read, then dropped.
                    switch (propertyName)
                    {
                        case nameof(NoUpdatesCount): stats.NoUpdatesCount = values; break;
                        case nameof(GBestValueUpdates): stats.GBestValueUpdates = values; break;
                        case nameof(GBestPositionUpdates): stats.GBestPositionUpdates = values; break;
                        case nameof(PBestValueUpdates): stats.PBestValueUpdates = values; break;
                        case nameof(PBestPositionUpdates): stats.PBestPositionUpdates = values; break;
                        case nameof(CenterDistances): stats.CenterDistances = values; break;
                        case nameof(GBestDistances): stats.GBestDistances = values; break;
                        case nameof(SpeedValues): stats.SpeedValues = values; break;
                        case nameof(IsLow): stats.IsLow = values; break;
                    }
                }
            }
            return stats;
        }
    }
}

/*
 * Summarizes one phase's update counts and average changes and moves that summary to and from
 * JSON. Create derives per-update averages from the running totals of a LimitedPhaseStats. ToJSON
 * writes the eight fields as one flat object, and DeserializeJSON reads them back by key.
 * ParticleStats uses this type both for each phase and for its combined overall entry.
 */
using EvolutionaryComputing.Data.Data.Stats;
using EvolutionaryComputing.Data.Utils;
using Newtonsoft.Json;

namespace EvolutionaryComputing.Data.Results.Stats
{
    public class PhaseStats
    {
        public double MaxNoUpdateCount { get; set; }
        public double AvarageNoUpdateCount { get; set; }
        public int GBestUpdatesCount { get; set; }
        public double AvarageUpdateGBestValueChange { get; set; }
        public double AvarageUpdateGBestPositionChange { get; set; }
        public int PBestUpdatesCount { get; set; }
        public double AvarageUpdatePBestValueChange { get; set; }
        public double AvarageUpdatePBestPositionChange { get; set; }

        /// <summary>
        /// Keys come from nameof, so renaming a property also renames its JSON key, and previously
        /// written JSON would no longer fill that property.
        /// </summary>
        public void ToJSON(JsonTextWriter writer)
        {
            writer.WriteStartObject();
            writer.WritePropertyName(nameof(MaxNoUpdateCount));
            writer.WriteValue(MaxNoUpdateCount);
            writer.WritePropertyName(nameof(AvarageNoUpdateCount));
            writer.WriteValue(AvarageNoUpdateCount);
            writer.WritePropertyName(nameof(GBestUpdatesCount));
            writer.WriteValue(GBestUpdatesCount);
            writer.WritePropertyName(nameof(AvarageUpdateGBestValueChange));
            writer.WriteValue(AvarageUpdateGBestValueChange);
            writer.WritePropertyName(nameof(AvarageUpdateGBestPositionChange));
            writer.WriteValue(AvarageUpdateGBestPositionChange);
            writer.WritePropertyName(nameof(PBestUpdatesCount));
            writer.WriteValue(PBestUpdatesCount);
            writer.WritePropertyName(nameof(AvarageUpdatePBestValueChange));
            writer.WriteValue(AvarageUpdatePBestValueChange);
            writer.WritePropertyName(nameof(AvarageUpdatePBestPositionChange));
            writer.WriteValue(AvarageUpdatePBestPositionChange);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Must be called with the reader on the object's StartObject token, and it reads key/value
        /// pairs until the matching EndObject. Keys may appear in any order. Unmatched keys assign
        /// nothing, and a missing key leaves its property at zero.
        /// </summary>
        public static PhaseStats DeserializeJSON(JsonTextReader jsonReader)
        {
            PhaseStats phaseStats = new PhaseStats();
            while (jsonReader.Read() && jsonReader.TokenType != JsonToken.EndObject)
            {
                if (jsonReader.TokenType == JsonToken.PropertyName)
                {
                    string? propName = (string?)jsonReader.Value;
                    switch (propName)
                    {
                        case nameof(phaseStats.MaxNoUpdateCount):
                            // Step from the property name onto its value token before reading
                            // Value.
                            jsonReader.Read();
                            phaseStats.MaxNoUpdateCount = JsonHelper.DeserializeDouble(jsonReader.Value);
                            break;
                        case nameof(phaseStats.AvarageNoUpdateCount):
                            jsonReader.Read();
                            phaseStats.AvarageNoUpdateCount = JsonHelper.DeserializeDouble(jsonReader.Value);
                            break;
                        case nameof(phaseStats.GBestUpdatesCount):
                            jsonReader.Read();
                            // Newtonsoft reads JSON integers as boxed 64-bit values, so
                            // Convert.ToInt32 narrows them, and a count outside the int range
                            // throws OverflowException.
                            phaseStats.GBestUpdatesCount = Convert.ToInt32(jsonReader.Value);
                            break;
                        case nameof(phaseStats.AvarageUpdateGBestValueChange):
                            jsonReader.Read();
                            phaseStats.AvarageUpdateGBestValueChange = JsonHelper.DeserializeDouble(jsonReader.Value);
                            break;
                        case nameof(phaseStats.AvarageUpdateGBestPositionChange):
                            jsonReader.Read();
                            phaseStats.AvarageUpdateGBestPositionChange = JsonHelper.DeserializeDouble(jsonReader.Value);
                            break;
                        case nameof(phaseStats.PBestUpdatesCount):
                            jsonReader.Read();
                            phaseStats.PBestUpdatesCount = Convert.ToInt32(jsonReader.Value);
                            break;
                        case nameof(phaseStats.AvarageUpdatePBestValueChange):
                            jsonReader.Read();
                            phaseStats.AvarageUpdatePBestValueChange = JsonHelper.DeserializeDouble(jsonReader.Value);
                            break;
                        case nameof(phaseStats.AvarageUpdatePBestPositionChange):
                            jsonReader.Read();
                            phaseStats.AvarageUpdatePBestPositionChange = JsonHelper.DeserializeDouble(jsonReader.Value);
                            break;
                    }
                }
            }

            return phaseStats;
        }

        /// <summary>
        /// Each average divides a running sum by its update count, so a GBest value sum of 10 over
        /// 4 updates gives 10 / 4.
        /// </summary>
        public static PhaseStats Create(LimitedPhaseStats limitedStats)
        {
            // A zero count is replaced by 1 only as the divisor. A phase without updates therefore
            // reports its raw sum instead of dividing by zero, while GBestUpdatesCount and
            // PBestUpdatesCount still store the true zero.
            int gUpdates = limitedStats.TotalGBestUpdates == 0 ? 1 : limitedStats.TotalGBestUpdates;
            int pUpdates = limitedStats.TotalPBestUpdates == 0 ? 1 : limitedStats.TotalPBestUpdates;

            return new PhaseStats
            {
                MaxNoUpdateCount = Statistics.GetMax(limitedStats.NoUpdates!),
                AvarageNoUpdateCount = Statistics.GetMean(limitedStats.NoUpdates),
                GBestUpdatesCount = limitedStats.TotalGBestUpdates,
                AvarageUpdateGBestValueChange = limitedStats.GBestValueUpdatesSum / gUpdates,
                AvarageUpdateGBestPositionChange = limitedStats.GBestPositionUpdatesSum / gUpdates,
                PBestUpdatesCount = limitedStats.TotalPBestUpdates,
                AvarageUpdatePBestValueChange = limitedStats.PBestValueUpdatesSum / pUpdates,
                AvarageUpdatePBestPositionChange = limitedStats.PBestPositionUpdatesSum / pUpdates
            };
        }
    }
}

/*
 * Turns a particle's recorded statistics into a summary and reads and writes that summary as JSON
 * with Newtonsoft's streaming reader and writer. Create converts each limited phase record into a
 * PhaseStats, then GetOverallStats folds those phases into one overall entry. ToJSON writes Value,
 * OverallStats, the PhaseStats array and UnlimitedStats in that order. DeserializeJSON reads the
 * same keys back in any order and hands nested objects to PhaseStats and UnlimitedParticleStats.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Data.Stats;
using EvolutionaryComputing.Data.Utils;
using Newtonsoft.Json;

namespace EvolutionaryComputing.Data.Results.Stats
{
    public class ParticleStats
    {
        public double Value { get; set; }
        public PhaseStats OverallStats { get; set; }
        public PhaseStats[] PhaseStats { get; set; }
        public UnlimitedParticleStats UnlimitedStats { get; set; }

        public string ToJSON()
        {
            // Collects the JSON in memory, while the writer overload below does all of the
            // writing.
            StringWriter stringWriter = new StringWriter();
            JsonTextWriter writer = new JsonTextWriter(stringWriter);
            ToJSON(writer);
            return stringWriter.ToString();
        }

        public void ToJSON(JsonTextWriter writer)
        {
            // OverallStats and PhaseStats are written without null checks, so both must be set
            // first. Only UnlimitedStats may be absent, and then a JSON null is written in its
            // place.
            writer.WriteStartObject();
            writer.WritePropertyName(nameof(Value));
            writer.WriteValue(Value);
            writer.WritePropertyName(nameof(OverallStats));
            OverallStats.ToJSON(writer);
            writer.WritePropertyName(nameof(PhaseStats));
            writer.WriteStartArray();
            foreach (PhaseStats stat in PhaseStats)
            {
                stat.ToJSON(writer);
            }
            writer.WriteEndArray();
            writer.WritePropertyName(nameof(UnlimitedStats));
            if (UnlimitedStats != null)
            {
                UnlimitedStats.ToJSON(writer);
            }
            else
            {
                writer.WriteNull();
            }
            writer.WriteEndObject();
        }

        /// <summary>
        /// Expects the reader to sit on this object's StartObject token and stops at the matching
        /// EndObject. The delegated calls read nested objects through their own closing tokens, so
        /// those tokens never end this loop. Keys may come in any order, and a missing key leaves
        /// its property at the default.
        /// </summary>
        public static ParticleStats DeserializeJSON(JsonTextReader jsonReader)
        {
            ParticleStats particleStats = new ParticleStats();
            
            while (jsonReader.Read() && jsonReader.TokenType != JsonToken.EndObject)
            {
                if (jsonReader.TokenType == JsonToken.PropertyName)
                {
                    string? propName = (string?)jsonReader.Value;
                    switch (propName)
                    {
                        case nameof(particleStats.OverallStats):
                            // Advance from the property name onto the value's StartObject, which
                            // is where the nested reader expects to start.
                            jsonReader.Read();
                            particleStats.OverallStats = EvolutionaryComputing.Data.Results.Stats.PhaseStats.DeserializeJSON(jsonReader);
                            break;
                        case nameof(particleStats.PhaseStats):
                            jsonReader.Read();
                            particleStats.PhaseStats = DeserializePhaseStats(jsonReader);
                            break;
                        case nameof(particleStats.UnlimitedStats):
                            jsonReader.Read();
                            particleStats.UnlimitedStats = UnlimitedParticleStats.DeserializeJSON(jsonReader);
                            break;
                        case nameof(particleStats.Value):
                            jsonReader.Read();
                            particleStats.Value = JsonHelper.DeserializeDouble(jsonReader.Value);
                            break;
                    }
                }
            }

            return particleStats;
        }

        /// <summary>
        /// Called with the reader on StartArray. Each further Read that is not EndArray lands on an
        /// element's StartObject, and PhaseStats.DeserializeJSON consumes that element through its
        /// EndObject. An empty array yields an empty result.
        /// </summary>
        private static PhaseStats[] DeserializePhaseStats(JsonTextReader reader)
        {
            List<PhaseStats> results = new();
            while (reader.Read() && reader.TokenType != JsonToken.EndArray)
            {
                results.Add(EvolutionaryComputing.Data.Results.Stats.PhaseStats.DeserializeJSON(reader));
            }

            return results.ToArray();
        }

        /// <summary>
        /// Phase entries keep the order of the particle's limited phase records. They are built
        /// first because OverallStats is derived from the converted phases, and UnlimitedStats is
        /// assigned straight from the particle.
        /// </summary>
        public static ParticleStats Create(IParticle particle)
        {
            LimitedParticleStats limitedStats = particle.LimitedParticleStats;
            PhaseStats[] phasesStats = new PhaseStats[limitedStats.PhasesStats.Length];
            for (int i = 0; i < limitedStats.PhasesStats.Length; i++)
            {
                phasesStats[i] = EvolutionaryComputing.Data.Results.Stats.PhaseStats.Create(limitedStats.PhasesStats[i]);
            }

            return new ParticleStats
            {
                Value = particle.Value,
                PhaseStats = phasesStats,
                OverallStats = GetOverallStats(particle, phasesStats),
                UnlimitedStats = particle.UnlimitedParticleStats
            };
        }

        /// <summary>
        /// Counts are summed over the phases, but each average is an unweighted mean of the phase
        /// averages. For example, a phase averaging 2.0 over 1 update and one averaging 4.0 over 3
        /// updates give 3.0, not 3.5. The no-update figures come from the particle's overall record
        /// rather than from the phases. With an empty array every averaged field becomes 0.0 / 0,
        /// which is NaN.
        /// </summary>
        public static PhaseStats GetOverallStats(IParticle particle, PhaseStats[] stats)
        {
            int gUpdates = stats.Sum(x => x.GBestUpdatesCount);
            int pUpdates = stats.Sum(x => x.PBestUpdatesCount);

            return new PhaseStats
            {
                MaxNoUpdateCount = particle.LimitedParticleStats.OverallStats.MaxNoUpdatesCount,
                AvarageNoUpdateCount = particle.LimitedParticleStats.OverallStats.ComputeAvarageNoUpdatesCount(),
                GBestUpdatesCount = gUpdates,
                AvarageUpdateGBestValueChange = stats.Sum(x => x.AvarageUpdateGBestValueChange) / stats.Length,
                AvarageUpdateGBestPositionChange = stats.Sum(x => x.AvarageUpdateGBestPositionChange) / stats.Length,
                PBestUpdatesCount = pUpdates,
                AvarageUpdatePBestValueChange = stats.Sum(x => x.AvarageUpdatePBestValueChange) / stats.Length,
                AvarageUpdatePBestPositionChange = stats.Sum(x => x.AvarageUpdatePBestPositionChange) / stats.Length
            };
        }
    }
}

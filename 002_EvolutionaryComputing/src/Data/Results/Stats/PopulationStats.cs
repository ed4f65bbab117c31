/*
 * Captures one population run as statistics: an entry per particle, the best value, the iteration
 * count, four double arrays and three diversity figures. Create builds such a snapshot from a PSO
 * population. ToJSON writes it as one JSON object, either to a caller's writer or to a string, and
 * DeserializeJSON reads such an object back. The writer and the reader match on the same nameof
 * property names, so renaming a property renames its JSON key, and JSON written under the old name
 * no longer fills it. Particle entries are nested objects that ParticleStats writes and reads
 * itself.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Data.Populations;
using EvolutionaryComputing.Data.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EvolutionaryComputing.Data.Results.Stats
{
    public partial class PopulationStats
    {
        public ParticleStats[] ParticleStats { get; set; }
        public double MinValue { get; set; }
        public double[] ConvergationValues { get; set; }
        public double[] DiversityValues { get; set; }
        public double[] LowCount { get; set; }
        public double[] LowCount2 { get; set; }
        public int MaxDiversityFrom { get; set; }
        public double MaxDiversity { get; set; }
        public double MinDiversity { get; set; }
        public int Iterations { get; set; }

        public string ToJSON()
        {
            StringWriter sW = new StringWriter();
            JsonTextWriter jWriter = new JsonTextWriter(sW);
            ToJSON(jWriter);
            return sW.ToString();
        }

        /// <summary>
        /// Writes the three diversity scalars, MinValue, Iterations, the four arrays and the particle
        /// array, all of which DeserializeJSON reads back.
        /// </summary>
        public void ToJSON(JsonTextWriter writer)
        {
            writer.WriteStartObject();
            writer.WritePropertyName(nameof(MaxDiversityFrom));
            writer.WriteValue(MaxDiversityFrom);
            writer.WritePropertyName(nameof(MaxDiversity));
            writer.WriteValue(MaxDiversity);
            writer.WritePropertyName(nameof(MinDiversity));
            writer.WriteValue(MinDiversity);
            writer.WritePropertyName(nameof(MinValue));
            writer.WriteValue(MinValue);
            writer.WritePropertyName(nameof(Iterations));
            writer.WriteValue(Iterations);
            JsonHelper.SerializeArray(writer, nameof(ConvergationValues), ConvergationValues);
            JsonHelper.SerializeArray(writer, nameof(DiversityValues), DiversityValues);
            JsonHelper.SerializeArray(writer, nameof(LowCount), LowCount);
            JsonHelper.SerializeArray(writer, nameof(LowCount2), LowCount2);
            writer.WritePropertyName(nameof(ParticleStats));
            writer.WriteStartArray();
            // ParticleStats must not be null here, since the loop walks it; each particle writes
            // its own nested object.
            foreach (var particleStats in ParticleStats)
            {
                particleStats.ToJSON(writer);
            }
            writer.WriteEndArray();
            writer.WriteEndObject();
        }

        /// <summary>
        /// Expects the reader on the object's StartObject token and leaves it on the matching
        /// EndObject; properties may come in any order, and any that are absent keep their defaults
        /// of zero or null.
        /// </summary>
        public static PopulationStats DeserializeJSON(JsonTextReader jsonReader)
        {
            PopulationStats popStats = new PopulationStats();

            while (jsonReader.Read() && jsonReader.TokenType != JsonToken.EndObject)
            {
                // Only property names are acted on; the scalar value of an unrecognised property
                // is stepped over by the loop itself.
                if (jsonReader.TokenType == JsonToken.PropertyName)
                {
                    var propertyName = (string)jsonReader.Value;

                    switch (propertyName)
                    {
                        case nameof(ParticleStats):
                            {
                                // Each case first reads once to move from the name onto its value.
                                jsonReader.Read();
                                // The reader now sits on the array's StartArray, which
                                // DeserializeParticleStats steps past with its first read.
                                popStats.ParticleStats = DeserializeParticleStats(jsonReader);
                                break;
                            }
                        case nameof(MinValue):
                            {
                                jsonReader.Read();
                                popStats.MinValue = JsonHelper.DeserializeDouble(jsonReader.Value);
                                break;
                            }
                        case nameof(ConvergationValues):
                            {
                                jsonReader.Read();
                                // ReadDoubleArray starts from the StartArray token that the
                                // preceding read landed on.
                                popStats.ConvergationValues = jsonReader.ReadDoubleArray();
                                break;
                            }
                        case nameof(DiversityValues):
                            {
                                jsonReader.Read();
                                popStats.DiversityValues = jsonReader.ReadDoubleArray();
                                break;
                            }
                        case nameof(LowCount):
                            {
                                jsonReader.Read();
                                popStats.LowCount = jsonReader.ReadDoubleArray();
                                break;
                            }
                        case nameof(LowCount2):
                            {
                                jsonReader.Read();
                                popStats.LowCount2 = jsonReader.ReadDoubleArray();
                                break;
                            }
                        case nameof(MaxDiversityFrom):
                            {
                                jsonReader.Read();
                                // Newtonsoft yields JSON integers as Int64 values, so they are
                                // converted down to int; a value beyond the int range throws
                                // OverflowException.
                                popStats.MaxDiversityFrom = Convert.ToInt32(jsonReader.Value);
                                break;
                            }
                        case nameof(MaxDiversity):
                            {
                                jsonReader.Read();
                                popStats.MaxDiversity = JsonHelper.DeserializeDouble(jsonReader.Value);
                                break;
                            }
                        case nameof(MinDiversity):
                            {
                                jsonReader.Read();
                                popStats.MinDiversity = JsonHelper.DeserializeDouble(jsonReader.Value);
                                break;
                            }
                        case nameof(Iterations):
                            {
                                jsonReader.Read();
                                popStats.Iterations = Convert.ToInt32(jsonReader.Value);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }

            return popStats;
        }

        /// <summary>
        /// Each read moves onto the next element's StartObject, and ParticleStats.DeserializeJSON
        /// must leave the reader on that element's EndObject; an empty array yields an empty array,
        /// not null.
        /// </summary>
        private static ParticleStats[] DeserializeParticleStats(JsonTextReader reader)
        {
            List<ParticleStats> list = new();

            while (reader.Read() && reader.TokenType != JsonToken.EndArray)
            {
                list.Add(Stats.ParticleStats.DeserializeJSON(reader));
            }

            return list.ToArray();
        }

        /// <summary>
        /// Takes one statistics entry per particle, in population order, and uses the best
        /// instance's value as MinValue.
        /// </summary>
        public static PopulationStats Create(IPSOPopulation population, int iterations)
        {
            IParticle[] particles = population.Items;
            var pStats = new ParticleStats[particles.Length];
            for (int i = 0; i < particles.Length; i++)
            {
                pStats[i] = Stats.ParticleStats.Create(particles[i]);
            }

            // The diversity and convergence figures are taken from the population's properties,
            // while LowCount2 is a fresh zeroed array of length iterations; a negative iterations
            // makes that allocation throw OverflowException.
            return new PopulationStats()
            {
                ParticleStats = pStats,
                MinValue = population.BestInstance.Value,
                ConvergationValues = population.ConvergationValues,
                DiversityValues = population.DiversityValues,
                MinDiversity = population.MinDiversity,
                MaxDiversityFrom = population.MaxDiversityFrom,
                MaxDiversity = population.MaxDiversity,
                Iterations = iterations,
                LowCount = population.LowCount,
                LowCount2 = new double[iterations],
            };
        }
    }
}

using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EvolutionaryComputing.Data.Results.Stats
{
    /// <summary>
    /// Population statistics of every repeated run of one solver on one function, one entry per
    /// run.
    /// </summary>
    public class IterationStats
    {
        public PopulationStats[] PopulationStats { get; set; }

        public IterationStats()
        { }

        /// <summary>
        /// Takes the statistics of each run in run order; runs that kept none are left out.
        /// </summary>
        public static IterationStats Create(IEnumerable<IFunctionSolution> solutions)
        {
            return new IterationStats()
            {
                PopulationStats = solutions.Select(x => x.PopulationStats).Where(x => x != null).ToArray()
            };
        }

        /// <summary>
        /// Reserves count empty slots that AddPopulationStats fills in order.
        /// </summary>
        public static IterationStats Create(int count)
        {
            return new IterationStats()
            {
                PopulationStats = new PopulationStats[count]
            };
        }

        /// <summary>
        /// Copies the given runs into the first empty slots, after the runs added before. The
        /// array grows when they don't fit; null entries are skipped. For example, 2 reserved
        /// slots filled with 1 run and then with 2 runs end with 3 runs.
        /// </summary>
        public void AddPopulationStats(PopulationStats[] populationStats)
        {
            var added = populationStats.Where(x => x != null).ToArray();
            var current = PopulationStats ?? new PopulationStats[0];
            var start = Array.IndexOf(current, null);
            if (start < 0)
            {
                start = current.Length;
            }
            if (start + added.Length > current.Length)
            {
                Array.Resize(ref current, start + added.Length);
            }
            Array.Copy(added, 0, current, start, added.Length);
            PopulationStats = current;
        }

        public string ToJSON()
        {
            StringWriter sW = new StringWriter();
            JsonTextWriter jWriter = new JsonTextWriter(sW);
            ToJSON(jWriter);
            return sW.ToString();
        }

        /// <summary>
        /// Writes one object with the PopulationStats array, in the layout JsonConvert reads back
        /// into this class. Empty slots are written as null.
        /// </summary>
        public void ToJSON(JsonTextWriter writer)
        {
            writer.WriteStartObject();
            writer.WritePropertyName(nameof(PopulationStats));
            if (PopulationStats == null)
            {
                writer.WriteNull();
            }
            else
            {
                writer.WriteStartArray();
                foreach (var populationStats in PopulationStats)
                {
                    if (populationStats == null)
                    {
                        writer.WriteNull();
                    }
                    else
                    {
                        populationStats.ToJSON(writer);
                    }
                }
                writer.WriteEndArray();
            }
            writer.WriteEndObject();
        }
    }
}

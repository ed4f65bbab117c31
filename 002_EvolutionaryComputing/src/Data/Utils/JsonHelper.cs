using EvolutionaryComputing.Data.Results.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace EvolutionaryComputing.Data.Utils
{
    /// <summary>
    /// Small helpers shared by the hand-written JSON writers and readers of the results.
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// Turns a token value into a double. JsonTextWriter writes NaN and infinities as the
        /// strings "NaN", "Infinity" and "-Infinity", and whole numbers written by hand come back
        /// as long, so all of these are accepted. A null token gives NaN.
        /// </summary>
        public static double DeserializeDouble(object value)
        {
            switch (value)
            {
                case null:
                    return double.NaN;
                case double d:
                    return d;
                case string s:
                    return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
                default:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Expects the reader on the array's StartArray and leaves it on the matching EndArray. A
        /// null token gives null, the counterpart of SerializeArray writing null.
        /// </summary>
        public static double[] ReadDoubleArray(this JsonTextReader reader)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            List<double> values = new();
            while (reader.Read() && reader.TokenType != JsonToken.EndArray)
            {
                values.Add(DeserializeDouble(reader.Value));
            }

            return values.ToArray();
        }

        /// <summary>
        /// Writes the property name followed by the array, or by null when there is no array.
        /// </summary>
        public static void SerializeArray(JsonTextWriter writer, string propertyName, double[] values)
        {
            writer.WritePropertyName(propertyName);
            if (values == null)
            {
                writer.WriteNull();
                return;
            }
            writer.WriteStartArray();
            foreach (var value in values)
            {
                writer.WriteValue(value);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// A JSON array with one object per dimension, each solver without its iteration
        /// statistics: the summary file that JsonConvert reads back as a List of DimmensionResult.
        /// </summary>
        public static string SerializeExceptIterationStats(IEnumerable<DimmensionResult> dimmensionResults)
        {
            StringWriter sW = new StringWriter();
            JsonTextWriter jWriter = new JsonTextWriter(sW);
            jWriter.WriteStartArray();
            foreach (var dimmensionResult in dimmensionResults)
            {
                dimmensionResult.ToJSONExceptIterationStats(jWriter);
            }
            jWriter.WriteEndArray();
            jWriter.Flush();
            return sW.ToString();
        }
    }
}

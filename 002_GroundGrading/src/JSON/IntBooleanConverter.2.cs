using System;
using Newtonsoft.Json;
using Prirador.Utilities.Extensions;

namespace GroundGrading.JSON
{
    /// <summary>
    /// Converts Json-integer to Bool
    /// </summary>
    internal sealed class IntBooleanConverter : JsonConverter
    {
        #region constructors
        public IntBooleanConverter()
        { }
        #endregion

        #region overrides
        public override bool CanConvert(Type objectType) =>
            objectType == typeof(bool);

        /// <summary>
        /// JSON null reads as false rather than failing.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return false;
            try
            {
                // Integers map by nonzero-is-true, so 2 reads as true; strings must be "true" or
                // "false".
                return Convert.ToBoolean(reader.Value);
            }
            catch (Exception ex)
            {
                var readValue = reader.Value?.ToString();
                throw new JsonSerializationException($"Value {readValue} can not be converted to {objectType}", ex);
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            // Booleans are always written back as 0 or 1, never as true/false.
            writer.WriteValue(Convert.ToInt32((bool)value));
        }
        #endregion
    }
}

/*
 * Reads JSON values into bool properties and writes them back as the integer 0 or 1, so a stored
 * true comes back as 1.
 */
using System;
using Newtonsoft.Json;

namespace GroundGrading.JSON
{
	internal sealed class IntBooleanConverter : JsonConverter
	{
		public IntBooleanConverter()
		{
		}

		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(bool);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			// A JSON null reads as false instead of failing.
			if (reader.TokenType == JsonToken.Null)
			{
				return false;
			}

			try
			{
				// Numbers convert by being non-zero, so 2 reads as true; values Convert cannot
				// handle are rethrown with the raw text.
				return Convert.ToBoolean(reader.Value);
			}
			catch (Exception ex)
			{
				var stringVal = reader?.Value?.ToString();

				throw new JsonSerializationException($"cannot convert {stringVal} to bool for property {objectType}", ex);
			}
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			if (value == null)
			{
				writer.WriteNull();

				return;
			}

			writer.WriteValue(Convert.ToInt32((bool)value));
		}
	}
}

using Newtonsoft.Json;
using System;

namespace DrareRa.Helpers
{
    /// <summary>
    /// Reads the booleans of the licence server, which may come as true/false, 1/0 or as those in
    /// quotes. Anything else is an error.
    /// </summary>
    public class BooleanJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(bool) || objectType == typeof(bool?);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null && objectType == typeof(bool?))
                return null;

            switch (reader.Value?.ToString().Trim().ToLowerInvariant())
            {
                case "true":
                case "1":
                    return true;
                case "false":
                case "0":
                    return false;
                default:
                    throw new JsonSerializationException($"Cannot read '{reader.Value}' as a boolean");
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue((bool)value);
        }
    }
}

/*
 * Converts any value through Newtonsoft.Json's static helpers instead of the serializer it is
 * given. Writing embeds the value's default serialization as raw JSON, and reading loads a JSON
 * object and maps it onto the requested type.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VelteVik.Common
{
    public class ObjectJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteRawValue(JsonConvert.SerializeObject(value));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null returns null without building a JObject.
            if (reader.TokenType == JsonToken.Null)
                return null;

            JObject jobj = JObject.Load(reader);
            return jobj.ToObject(objectType);
        }

        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override bool CanRead => true;
    }
}

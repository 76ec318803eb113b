/*
 * Carries a string property whose content is already JSON. Writing emits that text verbatim as raw
 * JSON, and reading captures a JSON object back as its formatted JSON text.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VelteVik.Common
{
    public class RawJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            string str = value?.ToString();

            // Null, empty or whitespace text is written as JSON null rather than as an empty raw
            // value.
            if (string.IsNullOrWhiteSpace(str))
                writer.WriteNull();
            else
                writer.WriteRawValue(str);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            
            JObject jobj = JObject.Load(reader);
            return jobj.ToString();
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(string).GetTypeInfo().IsAssignableFrom(objectType.GetTypeInfo());
        }

        public override bool CanRead => true;
    }
}

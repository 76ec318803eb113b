/*
 * Stores an object as a JSON string holding the object's own JSON. Reading creates a new instance
 * of the target type and populates it from that inner text.
 */
using System;
using Newtonsoft.Json;

namespace VelteVik.Common
{
    public class StringToObjectJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(JsonConvert.SerializeObject(value));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var obj = Activator.CreateInstance(objectType);
            string str = reader.Value as string;
            // A null, empty or whitespace string leaves the new instance with its constructed
            // defaults.
            if (!string.IsNullOrWhiteSpace(str))
                JsonConvert.PopulateObject(str, obj);
            return obj;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }

        public override bool CanRead => true;
    }
}

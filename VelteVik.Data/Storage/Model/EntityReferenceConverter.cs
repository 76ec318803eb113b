/*
 * Writes an EntityReference as a bare integer when Id is set, or as a one-property object carrying
 * SubmitterTransactionId or UnsubmittedId, and reads those same shapes back.
 */
namespace VelteVik.Data.Storage.Model
{
    using System;
    using Newtonsoft.Json;

    public class EntityReferenceConverter : JsonConverter
    {
        public static EntityReferenceConverter Instance { get; } = new EntityReferenceConverter();

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(EntityReference);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            EntityReference result = null;

            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            if (reader.TokenType == JsonToken.StartObject)
            {
                // consume the start object
                reader.Read();

                // Only the first property name is checked, and ReadAsInt32 advances to and reads
                // its value; any other name leaves result null.
                if (reader.TokenType == JsonToken.PropertyName && object.Equals(reader.Value, "entityReferenceSubmitterTransactionId"))
                {
                    // consume the property name
                    result = new EntityReference { SubmitterTransactionId = reader.ReadAsInt32() };
                }
                else if (reader.TokenType == JsonToken.PropertyName && object.Equals(reader.Value, "entityReferenceUnsubmittedId"))
                {
                    // consume the property name
                    result = new EntityReference { UnsubmittedId = reader.ReadAsInt32() };
                }

                // Moves past the value to the object's closing token so the serializer resumes
                // after this object, which holds when the object has a single property.
                reader.Read();
            }
            else if (reader.TokenType == JsonToken.Integer)
            {
                // A bare number such as 42 becomes Id=42; any other token, such as a string,
                // returns null.
                result = new EntityReference { Id = Convert.ToInt32(reader.Value) };
            }

            return result;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var e = value as EntityReference;
            // Id takes priority over the other two ids; e.g. Id=5 with UnsubmittedId=-3 writes
            // just 5.
            if (e.Id != null)
            {
                writer.WriteValue(e.Id);
            }
            else if (e.SubmitterTransactionId != null)
            {
                writer.WriteStartObject();
                writer.WritePropertyName("entityReferenceSubmitterTransactionId");
                writer.WriteValue(e.SubmitterTransactionId);
                writer.WriteEndObject();
            }
            else if (e.UnsubmittedId != null)
            {
                writer.WriteStartObject();
                writer.WritePropertyName("entityReferenceUnsubmittedId");
                writer.WriteValue(e.UnsubmittedId);
                writer.WriteEndObject();
            }
            else
            {
                // With no id set, JSON null is written, and ReadJson reads that back as a null
                // reference.
                writer.WriteNull();
            }
        }
    }
}

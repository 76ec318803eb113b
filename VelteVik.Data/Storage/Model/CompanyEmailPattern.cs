/*
 * Converts CompanyEmailPattern objects to and from JSON with Newtonsoft's streaming writer and
 * reader. SerializeToWriter writes each non-null property under a fixed snake_case key.
 * HandleProperty maps the same keys back onto a target for each property name it is given. The key
 * strings in the two methods must match exactly, because the switch compares them
 * case-sensitively.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VelteVik.Common;
using SQLite;

namespace VelteVik.Data.Storage.Model
{    
    public class CompanyEmailPatternJsonSerializer : BaseJsonSerializer<CompanyEmailPattern>
	{
        public static CompanyEmailPatternJsonSerializer Instance { get; } = new CompanyEmailPatternJsonSerializer();

        public override void SerializeToWriter(JsonWriter writer, CompanyEmailPattern @object)
		{
			writer.WriteStartObject();
			if (@object.CompanyId != null) 
			{
				writer.WritePropertyName("company_id");
				writer.WriteValue(@object.CompanyId);
			}
			if (@object.CreatedAt != null) 
			{
				writer.WritePropertyName("created_at");
				// Timestamps are written through TIsoDateTimeConverter rather than WriteValue, so
				// the text matches what HandleProperty reads back with the same converter.
				GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
			}
			if (@object.EmailPattern != null) 
			{
				writer.WritePropertyName("email_pattern");
				writer.WriteValue(@object.EmailPattern);
			}
			if (@object.Id != null) 
			{
				writer.WritePropertyName("id");
				writer.WriteValue(@object.Id);
			}
			if (@object.UpdatedAt != null) 
			{
				writer.WritePropertyName("updated_at");
				GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
			}
			writer.WriteEndObject();
        }

        protected override void HandleProperty(CompanyEmailPattern target, JsonReader reader, string propertyName)
		{
			switch (propertyName) 
			{
				case "company_id":
				// ReadAsInt32 moves to the value and returns null for a JSON null, which the ??
				// turns into 0; for example "company_id": null sets CompanyId to 0.
				target.CompanyId = reader.ReadAsInt32() ?? default(global::System.Int32);
				break;
				
				case "created_at":
				reader.Read();
				// The first Read puts the reader on the value token that the converter consumes.
				// The cast unboxes to a non-nullable DateTimeOffset, so a null from the converter
				// throws. The second Read steps the reader on.
				target.CreatedAt = (global::System.DateTimeOffset)(GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(global::System.DateTimeOffset), null, null));
				reader.Read();
				break;
				
				case "email_pattern":
				target.EmailPattern = reader.ReadAsString();
				break;
				
				case "id":
				target.Id = reader.ReadAsInt32() ?? default(global::System.Int32);
				break;
				
				case "updated_at":
				reader.Read();
				target.UpdatedAt = (global::System.DateTimeOffset)(GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(global::System.DateTimeOffset), null, null));
				reader.Read();
				break;
				
				default:
                // An unrecognised key advances the reader by one token and leaves target
                // unchanged.
                reader.Read();
				break;
			}
		}
    }
}

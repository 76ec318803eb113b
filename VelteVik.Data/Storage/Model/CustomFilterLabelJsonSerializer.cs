/*
 * Writes and reads CustomFilterLabel objects as JSON, one property at a time, with Newtonsoft's
 * JsonWriter and JsonReader. Most keys are snake_case. IsDeleted, TransactionIds, UnsubmittedId
 * and UnsubmittedTransactionIds keep their PascalCase names, and Guid travels as dotnet_guid, so
 * both methods must use these exact spellings. Properties that are null are left out of the
 * output. Keys that are missing on input leave the target's current value in place.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VelteVik.Common;
using SQLite;

namespace VelteVik.Data.Storage.Model
{    
    public class CustomFilterLabelJsonSerializer : BaseJsonSerializer<CustomFilterLabel>
	{
        /// <summary>
        /// A single shared instance created once when the type is first used; other serializers can
        /// reach it without constructing their own.
        /// </summary>
        public static CustomFilterLabelJsonSerializer Instance { get; } = new CustomFilterLabelJsonSerializer();

        public override void SerializeToWriter(JsonWriter writer, CustomFilterLabel @object)
		{
			writer.WriteStartObject();
			if (@object.Active != null) 
			{
				writer.WritePropertyName("active");
				writer.WriteValue(@object.Active);
			}
			if (@object.CreatedAt != null) 
			{
				writer.WritePropertyName("created_at");
				GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
			}
			if (@object.Guid != null) 
			{
				// The Guid property is stored under the key "dotnet_guid", and HandleProperty
				// reads it back under that key.
				writer.WritePropertyName("dotnet_guid");
				writer.WriteValue(@object.Guid);
			}
			if (@object.Id != null) 
			{
				writer.WritePropertyName("id");
				writer.WriteValue(@object.Id);
			}
			if (@object.IsDeleted != null) 
			{
				writer.WritePropertyName("IsDeleted");
				writer.WriteValue(@object.IsDeleted);
			}
			if (@object.LockVersion != null) 
			{
				writer.WritePropertyName("lock_version");
				writer.WriteValue(@object.LockVersion);
			}
			if (@object.Name != null) 
			{
				writer.WritePropertyName("name");
				writer.WriteValue(@object.Name);
			}
			if (@object.TransactionIds != null) 
			{
				writer.WritePropertyName("TransactionIds");
				// Each Int32 in the list is written by the callback as a plain JSON number inside
				// the array that SerializeContainerToWriter emits.
				SerializeContainerToWriter<global::System.Int32>(writer, @object.TransactionIds, (writer2, item) => 
				{
					writer2.WriteValue(item);
				});
			}
			if (@object.UnsubmittedId != null) 
			{
				writer.WritePropertyName("UnsubmittedId");
				writer.WriteValue(@object.UnsubmittedId);
			}
			if (@object.UnsubmittedTransactionIds != null) 
			{
				writer.WritePropertyName("UnsubmittedTransactionIds");
				SerializeContainerToWriter<global::System.Int32>(writer, @object.UnsubmittedTransactionIds, (writer2, item) => 
				{
					writer2.WriteValue(item);
				});
			}
			if (@object.UpdatedAt != null) 
			{
				writer.WritePropertyName("updated_at");
				GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
			}
			if (@object.Uuid != null) 
			{
				writer.WritePropertyName("uuid");
				writer.WriteValue(@object.Uuid);
			}
			writer.WriteEndObject();
        }

        protected override void HandleProperty(CustomFilterLabel target, JsonReader reader, string propertyName)
		{
			switch (propertyName) 
			{
				case "active":
				// A JSON null for "active" becomes false through the ?? default.
				target.Active = reader.ReadAsBoolean() ?? default(global::System.Boolean);
				break;
				
				case "created_at":
				reader.Read();
				target.CreatedAt = (global::System.DateTimeOffset)(GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(global::System.DateTimeOffset), null, null));
				reader.Read();
				break;
				
				case "dotnet_guid":
				// Guid.Parse throws ArgumentNullException when ReadAsString returns null for a
				// JSON null, and FormatException for text that is not a GUID.
				target.Guid = global::System.Guid.Parse(reader.ReadAsString());
				break;
				
				case "id":
				target.Id = reader.ReadAsInt32() ?? default(global::System.Int32);
				break;
				
				case "IsDeleted":
				target.IsDeleted = reader.ReadAsBoolean() ?? default(global::System.Boolean);
				break;
				
				case "lock_version":
				target.LockVersion = reader.ReadAsInt32() ?? default(global::System.Int32);
				break;
				
				case "name":
				target.Name = reader.ReadAsString();
				break;
				
				case "TransactionIds":
				// An existing list is kept and appended to rather than replaced, so ids already on
				// the target stay ahead of the ones read here.
				target.TransactionIds = target.TransactionIds ?? new List<int>();
				HandleContainer(reader, readerState =>
                {
                    // An integer token is converted with Convert.ToInt32, which throws
                    // OverflowException for values outside the Int32 range. Any other token type
                    // adds 0; for example, tokens 3, "x", 9 append 3, 0, 9.
                    target.TransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(global::System.Int32));
                });
				break;
				
				case "UnsubmittedId":
				// No ?? default here, so the property stays nullable and a JSON null keeps
				// UnsubmittedId null instead of turning it into 0.
				target.UnsubmittedId = reader.ReadAsInt32();
				break;
				
				case "UnsubmittedTransactionIds":
				// Same append-or-create rule as TransactionIds, so both id lists build up the same
				// way.
				target.UnsubmittedTransactionIds = target.UnsubmittedTransactionIds ?? new List<int>();
				HandleContainer(reader, readerState =>
                {
                    target.UnsubmittedTransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(global::System.Int32));
                });
				break;
				
				case "updated_at":
				reader.Read();
				target.UpdatedAt = (global::System.DateTimeOffset)(GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(global::System.DateTimeOffset), null, null));
				reader.Read();
				break;
				
				case "uuid":
				target.Uuid = reader.ReadAsString();
				break;
				
				default:
                // Any other key moves the reader one token forward without touching target.
                reader.Read();
				break;
			}
		}
    }
}

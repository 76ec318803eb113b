/*
 * Serializes DefaultUserProfile objects to JSON and fills them back from JSON, key by key, using
 * Newtonsoft's streaming API. Nested template selections are passed to
 * UserProfileTemplateSelectionJsonSerializer.Instance in both directions, so that serializer
 * decides their inner format. Integer id lists, GUIDs and timestamps follow the same conventions
 * as the other model serializers. UserType is written as its numeric value, and on read it is
 * taken as either a number or a member name.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VelteVik.Common;
using SQLite;

namespace VelteVik.Data.Storage.Model
{    
    public class DefaultUserProfileJsonSerializer : BaseJsonSerializer<DefaultUserProfile>
	{
        public static DefaultUserProfileJsonSerializer Instance { get; } = new DefaultUserProfileJsonSerializer();

        public override void SerializeToWriter(JsonWriter writer, DefaultUserProfile @object)
		{
			writer.WriteStartObject();
			if (@object.CreatedAt != null) 
			{
				writer.WritePropertyName("created_at");
				GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
			}
			if (@object.Guid != null) 
			{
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
			if (@object.TemplateSelections != null) 
			{
				writer.WritePropertyName("template_selections");
				// SerializeEntityContainerToWriter receives the element serializer, which writes
				// each selection through the same writer inside the "template_selections" value.
				SerializeEntityContainerToWriter(writer, @object.TemplateSelections, UserProfileTemplateSelectionJsonSerializer.Instance);
			}
			if (@object.TransactionIds != null) 
			{
				writer.WritePropertyName("TransactionIds");
				SerializeContainerToWriter<global::System.Int32>(writer, @object.TransactionIds, (writer2, item) => 
				{
					writer2.WriteValue(item);
				});
			}
			if (@object.Type != null) 
			{
				writer.WritePropertyName("type");
				// Type is a free-form string, separate from the UserType enum written under
				// "user_type".
				writer.WriteValue(@object.Type);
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
			if (@object.UserType != null) 
			{
				writer.WritePropertyName("user_type");
				// The enum is cast to int, so the JSON holds the member's numeric value rather
				// than its name.
				writer.WriteValue((int)@object.UserType);
			}
			writer.WriteEndObject();
        }

        protected override void HandleProperty(DefaultUserProfile target, JsonReader reader, string propertyName)
		{
			switch (propertyName) 
			{
				case "created_at":
				reader.Read();
				target.CreatedAt = (global::System.DateTimeOffset)(GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(global::System.DateTimeOffset), null, null));
				reader.Read();
				break;
				
				case "dotnet_guid":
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
				
				case "template_selections":
				// The existing TemplateSelections collection is handed over as it is, with no new
				// one created here, so parsed selections go into whatever collection the object
				// already holds.
				HandleEntityContainer(target.TemplateSelections, reader, UserProfileTemplateSelectionJsonSerializer.Instance);
				// This extra Read advances the reader once after HandleEntityContainer returns, in
				// the same way as after the timestamp and nested-object cases.
				reader.Read();
				break;
				
				case "TransactionIds":
				// A missing list is created first so the callback below can add to it; an existing
				// list keeps its items and is appended to.
				target.TransactionIds = target.TransactionIds ?? new List<int>();
				HandleContainer(reader, readerState =>
                {
                    target.TransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(global::System.Int32));
                });
				break;
				
				case "type":
				// ReadAsString returns null for a JSON null, so Type can end up null.
				target.Type = reader.ReadAsString();
				break;
				
				case "UnsubmittedId":
				// Without ?? default, UnsubmittedId remains nullable and a JSON null leaves it
				// null.
				target.UnsubmittedId = reader.ReadAsInt32();
				break;
				
				case "UnsubmittedTransactionIds":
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
				
				case "user_type":
				// The branch is chosen from the reader's token type before it advances. In the
				// integer branch, ReadAsInt32 is cast to UserType, with null becoming member 0.
				// Otherwise the next value is read as a string and given to Enum.Parse, which
				// matches a member name and throws on null or on text that names no member.
				target.UserType = reader.TokenType == JsonToken.Integer ? (global::VelteVik.Data.Storage.Model.UserType)(reader.ReadAsInt32().GetValueOrDefault()) : (global::VelteVik.Data.Storage.Model.UserType)Enum.Parse(typeof(global::VelteVik.Data.Storage.Model.UserType), reader.ReadAsString());
				break;
				
				default:
                // Keys this switch does not know move the reader forward by one token and change
                // nothing on target.
                reader.Read();
				break;
			}
		}
    }
}

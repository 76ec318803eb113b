/*
 * Converts a Memo to and from a JSON object using Newtonsoft.Json. SerializeToWriter writes the
 * properties in a fixed order. Value-type properties are always written. Reference and nullable
 * properties are written only when non-null, and each of those is omitted entirely when null.
 * HandleProperty takes one property name at a time and sets the matching member on an existing
 * Memo. Image associations and form sections are handed to the nested serializers' shared Instance
 * objects. Timestamps go through the converter returned by GetJsonConverter in both directions.
 */
using Newtonsoft.Json;
using System;
using VelteVik.Data.Storage.Model;
using System.Collections.Generic;
using VelteVik.Common;

namespace VelteVik.Data.Storage.Model
{
	/// <summary>
	/// Has no fields of its own, so the single static Instance can be shared by every caller.
	/// </summary>
	public class MemoJsonSerializer : BaseJsonSerializer<Memo>
	{
		/// <summary>
		/// Omitted properties are simply absent from the output, so on reading the target keeps
		/// whatever value it already had for them.
		/// </summary>
		public override void SerializeToWriter(JsonWriter writer, Memo @object)
		{
			writer.WriteStartObject();
{
  // The timestamp is written by the converter rather than by WriteValue; the null third argument
  // means no JsonSerializer is supplied.
  var contextObject = @object.ClientCreatedAt;
  writer.WritePropertyName(@"client_created_at");
  GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, contextObject, null);
}
{
  var contextObject = @object.ClientUpdatedAt;
  writer.WritePropertyName(@"client_updated_at");
  GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, contextObject, null);
}
{
  // The enum is written as its underlying int; HandleProperty accepts either an int or a member
  // name back.
  var contextObject = @object.ClosedReason;
  writer.WritePropertyName(@"closed_reason");
  writer.WriteValue((int)contextObject);
}
{
  var contextObject = @object.CreatedAt;
  writer.WritePropertyName(@"created_at");
  GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, contextObject, null);
}
{
  var contextObject = @object.CreatedByUserId;
  writer.WritePropertyName(@"created_by_user_id");
  writer.WriteValue(contextObject);
}
// The JSON key here is PascalCase, unlike most keys; the same string is matched in HandleProperty,
// so both must change together.
if (@object.CustomFilterValuesJson != null)
{
  writer.WritePropertyName(@"CustomFilterValuesJson");
  
  writer.WriteValue(@object.CustomFilterValuesJson);
}
{
  // Unlike the other timestamps, DateRaised is written with plain WriteValue and read back with
  // ReadAsDateTime, not through the converter.
  var contextObject = @object.DateRaised;
  writer.WritePropertyName(@"date_raised");
  writer.WriteValue(contextObject);
}
{
  // Stored under "dotnet_guid", not under the property name; the reader parses it with Guid.Parse.
  var contextObject = @object.Guid;
  writer.WritePropertyName(@"dotnet_guid");
  writer.WriteValue(contextObject);
}
{
  var contextObject = @object.Id;
  writer.WritePropertyName(@"id");
  writer.WriteValue(contextObject);
}
// Skipped when null; otherwise the collection is written by the nested serializer's shared
// Instance.
if (@object.ImageAssociations != null)
{
  writer.WritePropertyName(@"image_associations");
  this.SerializeEntityContainerToWriter(writer, @object.ImageAssociations, ImageAssociationJsonSerializer.Instance);
}
{
  var contextObject = @object.IsDeleted;
  writer.WritePropertyName(@"IsDeleted");
  writer.WriteValue(contextObject);
}
{
  var contextObject = @object.LockVersion;
  writer.WritePropertyName(@"lock_version");
  writer.WriteValue(contextObject);
}
if (@object.Name != null)
{
  writer.WritePropertyName(@"name");
  
  writer.WriteValue(@object.Name);
}
{
  var contextObject = @object.OwnedByUserId;
  writer.WritePropertyName(@"owned_by_user_id");
  writer.WriteValue(contextObject);
}
{
  var contextObject = @object.ProjectId;
  writer.WritePropertyName(@"project_id");
  writer.WriteValue(contextObject);
}
if (@object.RecipientEmail != null)
{
  writer.WritePropertyName(@"recipient_email");
  
  writer.WriteValue(@object.RecipientEmail);
}
if (@object.RecipientName != null)
{
  writer.WritePropertyName(@"recipient_name");
  
  writer.WriteValue(@object.RecipientName);
}
{
  var contextObject = @object.RfiResponseStatus;
  writer.WritePropertyName(@"rfi_response_status");
  writer.WriteValue((int)contextObject);
}
if (@object.Sections != null)
{
  // The JSON key "form_sections" differs from the property name Sections; HandleProperty maps it
  // back.
  writer.WritePropertyName(@"form_sections");
  this.SerializeEntityContainerToWriter(writer, @object.Sections, FormSectionJsonSerializer.Instance);
}
// SequenceNumber is nullable. On reading, it uses ReadAsInt32 without GetValueOrDefault, so a JSON
// null stays null instead of becoming 0.
if (@object.SequenceNumber != null)
{
  writer.WritePropertyName(@"sequence_number");
  writer.WriteValue(@object.SequenceNumber);
}
{
  var contextObject = @object.Status;
  writer.WritePropertyName(@"status");
  writer.WriteValue((int)contextObject);
}
{
  var contextObject = @object.TemplateId;
  writer.WritePropertyName(@"template_id");
  writer.WriteValue(contextObject);
}
if (@object.TransactionIds != null)
{
  writer.WritePropertyName(@"TransactionIds");
  // Each id is written as a bare value inside the array produced by SerializeContainerToWriter.
  this.SerializeContainerToWriter(writer, @object.TransactionIds, (writer2, item) =>
    {
      writer2.WriteValue(item);
    });
}
if (@object.Type != null)
{
  writer.WritePropertyName(@"type");
  
  writer.WriteValue(@object.Type);
}
if (@object.UnsubmittedId != null)
{
  writer.WritePropertyName(@"UnsubmittedId");
  writer.WriteValue(@object.UnsubmittedId);
}
if (@object.UnsubmittedTransactionIds != null)
{
  writer.WritePropertyName(@"UnsubmittedTransactionIds");
  this.SerializeContainerToWriter(writer, @object.UnsubmittedTransactionIds, (writer2, item) =>
    {
      writer2.WriteValue(item);
    });
}
{
  var contextObject = @object.UpdatedAt;
  writer.WritePropertyName(@"updated_at");
  GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, contextObject, null);
}
if (@object.WbsItemDescription != null)
{
  writer.WritePropertyName(@"wbs_item_description");
  
  writer.WriteValue(@object.WbsItemDescription);
}
if (@object.WbsItemId != null)
{
  writer.WritePropertyName(@"wbs_item_id");
  writer.WriteValue(@object.WbsItemId);
}
if (@object.WbsItemNumber != null)
{
  writer.WritePropertyName(@"wbs_item_number");
  
  writer.WriteValue(@object.WbsItemNumber);
}
if (@object.WbsProjectId != null)
{
  writer.WritePropertyName(@"wbs_project_id");
  writer.WriteValue(@object.WbsProjectId);
}
			writer.WriteEndObject();
		}

		/// <summary>
		/// Each ReadAs* call advances to the next token and converts it. Each case therefore
		/// expects the reader to be on the property name when it starts.
		/// </summary>
		protected override void HandleProperty(Memo target, JsonReader reader, string propertyName)
		{
			switch(propertyName)
			{
				case "client_created_at":
          // This Read moves onto the value token, which the converter reads in place. The cast
          // then unboxes the result, so a JSON null cannot become a DateTimeOffset here. The
          // second Read moves off the value, leaving the reader one token further on than the
          // ReadAs* cases do.
          reader.Read();
          target.ClientCreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
          reader.Read();
          break;
        case "client_updated_at":
          reader.Read();
          target.ClientUpdatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
          reader.Read();
          break;
        case "closed_reason":
          // TokenType is tested on the current token before advancing. When it is not an integer,
          // the next value is read as a string and passed to Enum.Parse. Enum.Parse accepts both
          // member names and numeric strings, so "2" gives the member with value 2. An unknown
          // name throws ArgumentException.
          target.ClosedReason = (ClosedReason)(reader.TokenType == JsonToken.Integer ? reader.ReadAsInt32().GetValueOrDefault() : Enum.Parse(typeof(ClosedReason), reader.ReadAsString()));
          break;
        case "created_at":
          reader.Read();
          target.CreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
          reader.Read();
          break;
        case "created_by_user_id":
          // GetValueOrDefault turns a JSON null into 0 for these non-nullable ints.
          target.CreatedByUserId = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "CustomFilterValuesJson":
          
          target.CustomFilterValuesJson = reader.ReadAsString();
          break;
        case "date_raised":
          target.DateRaised = reader.ReadAsDateTime().GetValueOrDefault();
          break;
        case "dotnet_guid":
          // Guid.Parse throws if the value is null or not a well-formed GUID string.
          target.Guid = Guid.Parse(reader.ReadAsString());
          break;
        case "id":
          target.Id = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "image_associations":
          // Fills the collection already held by target.ImageAssociations rather than assigning a
          // new one. The following Read advances the reader one more token.
          this.HandleEntityContainer(target.ImageAssociations, reader, ImageAssociationJsonSerializer.Instance);
          reader.Read();
          break;
        case "IsDeleted":
          target.IsDeleted = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "lock_version":
          target.LockVersion = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "name":
          
          target.Name = reader.ReadAsString();
          break;
        case "owned_by_user_id":
          target.OwnedByUserId = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "project_id":
          target.ProjectId = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "recipient_email":
          
          target.RecipientEmail = reader.ReadAsString();
          break;
        case "recipient_name":
          
          target.RecipientName = reader.ReadAsString();
          break;
        case "rfi_response_status":
          target.RfiResponseStatus = (MemoRequestForInformationResponseStatus)(reader.TokenType == JsonToken.Integer ? reader.ReadAsInt32().GetValueOrDefault() : Enum.Parse(typeof(MemoRequestForInformationResponseStatus), reader.ReadAsString()));
          break;
        case "form_sections":
          this.HandleEntityContainer(target.Sections, reader, FormSectionJsonSerializer.Instance);
          reader.Read();
          break;
        case "sequence_number":
          
          // Left nullable, so a JSON null clears the value.
          target.SequenceNumber = reader.ReadAsInt32();
          break;
        case "status":
          target.Status = (MemoStatus)(reader.TokenType == JsonToken.Integer ? reader.ReadAsInt32().GetValueOrDefault() : Enum.Parse(typeof(MemoStatus), reader.ReadAsString()));
          break;
        case "template_id":
          target.TemplateId = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "TransactionIds":
          // An existing list is kept and appended to, not replaced. If the target already holds
          // [1] and the JSON is [2, 3], the result is [1, 2, 3].
          target.TransactionIds = target.TransactionIds ?? new List<int>();
          HandleContainer(reader, readerState =>
            {
              // Any element whose token is not an integer is added as 0, so [4, "5"] becomes [4,
              // 0].
              target.TransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(int));
            });
          break;
        case "type":
          
          target.Type = reader.ReadAsString();
          break;
        case "UnsubmittedId":
          target.UnsubmittedId = reader.ReadAsInt32();
          break;
        case "UnsubmittedTransactionIds":
          target.UnsubmittedTransactionIds = target.UnsubmittedTransactionIds ?? new List<int>();
          HandleContainer(reader, readerState =>
            {
              target.UnsubmittedTransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(int));
            });
          break;
        case "updated_at":
          reader.Read();
          target.UpdatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
          reader.Read();
          break;
        case "wbs_item_description":
          
          target.WbsItemDescription = reader.ReadAsString();
          break;
        case "wbs_item_id":
          
          target.WbsItemId = reader.ReadAsInt32();
          break;
        case "wbs_item_number":
          
          target.WbsItemNumber = reader.ReadAsString();
          break;
        case "wbs_project_id":
          
          target.WbsProjectId = reader.ReadAsInt32();
          break;
				// Unrecognised property names advance the reader by a single token.
				default:
					reader.Read();
					break;
			}
		}

		/// <summary>
		/// Shared instance, referenced the same way this class refers to the nested serializers.
		/// </summary>
		public static MemoJsonSerializer Instance { get; } = new MemoJsonSerializer();
	}
}

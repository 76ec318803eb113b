/*
 * Converts an OrganisationList to and from a JSON object using Newtonsoft.Json. The fields and
 * items collections are handed to the nested serializers' shared Instance objects. Title and
 * subtitle fields are arrays of GUIDs, and the id lists are arrays of ints. SerializeToWriter
 * skips null references and writes value types unconditionally. HandleProperty maps each key back
 * onto an existing list, appending to lists that are already present.
 */
using Newtonsoft.Json;
using System;
using VelteVik.Data.Storage.Model;
using System.Collections.Generic;
using VelteVik.Common;

namespace VelteVik.Data.Storage.Model
{
	public class OrganisationListJsonSerializer : BaseJsonSerializer<OrganisationList>
	{
		public override void SerializeToWriter(JsonWriter writer, OrganisationList @object)
		{
			writer.WriteStartObject();
{
  var contextObject = @object.CreatedAt;
  writer.WritePropertyName(@"created_at");
  GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, contextObject, null);
}
if (@object.Fields != null)
{
  // Written under "organisation_list_fields" by the nested field serializer, and only when Fields
  // is non-null.
  writer.WritePropertyName(@"organisation_list_fields");
  this.SerializeEntityContainerToWriter(writer, @object.Fields, OrganisationListFieldJsonSerializer.Instance);
}
{
  var contextObject = @object.Guid;
  writer.WritePropertyName(@"dotnet_guid");
  writer.WriteValue(contextObject);
}
{
  var contextObject = @object.Id;
  writer.WritePropertyName(@"id");
  writer.WriteValue(contextObject);
}
{
  var contextObject = @object.IsDeleted;
  writer.WritePropertyName(@"IsDeleted");
  writer.WriteValue(contextObject);
}
if (@object.Items != null)
{
  writer.WritePropertyName(@"organisation_list_items");
  this.SerializeEntityContainerToWriter(writer, @object.Items, OrganisationListItemJsonSerializer.Instance);
}
{
  // Locked is stored under "list_locked", separately from the "lock_version" counter written
  // below.
  var contextObject = @object.Locked;
  writer.WritePropertyName(@"list_locked");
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
// Each Guid is written as an array element; HandleProperty parses each element back from its
// string value.
if (@object.SubtitleFields != null)
{
  writer.WritePropertyName(@"subtitle_fields");
  this.SerializeContainerToWriter(writer, @object.SubtitleFields, (writer2, item) =>
    {
      writer2.WriteValue(item);
    });
}
if (@object.TitleFields != null)
{
  writer.WritePropertyName(@"title_fields");
  this.SerializeContainerToWriter(writer, @object.TitleFields, (writer2, item) =>
    {
      writer2.WriteValue(item);
    });
}
if (@object.TransactionIds != null)
{
  writer.WritePropertyName(@"TransactionIds");
  this.SerializeContainerToWriter(writer, @object.TransactionIds, (writer2, item) =>
    {
      writer2.WriteValue(item);
    });
}
{
  // The enum is written as its int value under "list_type"; reading accepts an int or a member
  // name.
  var contextObject = @object.Type;
  writer.WritePropertyName(@"list_type");
  writer.WriteValue((int)contextObject);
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
{
  // Uuid and Guid are two separate GUID members with their own keys; both are parsed with
  // Guid.Parse on reading.
  var contextObject = @object.Uuid;
  writer.WritePropertyName(@"uuid");
  writer.WriteValue(contextObject);
}
{
  // Version is stored under "list_version", independent of LockVersion.
  var contextObject = @object.Version;
  writer.WritePropertyName(@"list_version");
  writer.WriteValue(contextObject);
}
			writer.WriteEndObject();
		}

		/// <summary>
		/// Every case expects the reader to be on the property name, since each ReadAs* call
		/// advances before converting.
		/// </summary>
		protected override void HandleProperty(OrganisationList target, JsonReader reader, string propertyName)
		{
			switch(propertyName)
			{
				case "created_at":
          reader.Read();
          target.CreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
          reader.Read();
          break;
        case "organisation_list_fields":
          // Fills the existing Fields collection through the nested serializer, then advances one
          // token.
          this.HandleEntityContainer(target.Fields, reader, OrganisationListFieldJsonSerializer.Instance);
          reader.Read();
          break;
        case "dotnet_guid":
          target.Guid = Guid.Parse(reader.ReadAsString());
          break;
        case "id":
          target.Id = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "IsDeleted":
          target.IsDeleted = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "organisation_list_items":
          this.HandleEntityContainer(target.Items, reader, OrganisationListItemJsonSerializer.Instance);
          reader.Read();
          break;
        case "list_locked":
          target.Locked = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "lock_version":
          target.LockVersion = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "name":
          
          target.Name = reader.ReadAsString();
          break;
        case "subtitle_fields":
          // An existing list is appended to. An element whose value is not a string gives null
          // through "as string", and Guid.Parse then throws ArgumentNullException.
          target.SubtitleFields = target.SubtitleFields ?? new List<Guid>();
          HandleContainer(reader, readerState =>
            {
              target.SubtitleFields.Add(Guid.Parse(readerState.Value as string));
            });
          break;
        case "title_fields":
          target.TitleFields = target.TitleFields ?? new List<Guid>();
          HandleContainer(reader, readerState =>
            {
              target.TitleFields.Add(Guid.Parse(readerState.Value as string));
            });
          break;
        case "TransactionIds":
          target.TransactionIds = target.TransactionIds ?? new List<int>();
          HandleContainer(reader, readerState =>
            {
              target.TransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(int));
            });
          break;
        case "list_type":
          // The current token is checked before advancing. A non-integer value is read as a string
          // and given to Enum.Parse, which accepts names and numeric strings.
          target.Type = (OrganisationListType)(reader.TokenType == JsonToken.Integer ? reader.ReadAsInt32().GetValueOrDefault() : Enum.Parse(typeof(OrganisationListType), reader.ReadAsString()));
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
        case "uuid":
          // Throws if the value is null or not a valid GUID string.
          target.Uuid = Guid.Parse(reader.ReadAsString());
          break;
        case "list_version":
          target.Version = reader.ReadAsInt32().GetValueOrDefault();
          break;
				default:
					// Unknown keys advance the reader by one token.
					reader.Read();
					break;
			}
		}

		public static OrganisationListJsonSerializer Instance { get; } = new OrganisationListJsonSerializer();
	}
}

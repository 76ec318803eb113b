/*
 * Maps Drawing objects to and from JSON with Newtonsoft's JsonWriter and JsonReader. The drawing
 * and PDF files are nested objects handled by FileJsonSerializer.Instance. Ids, flags, strings,
 * GUID and timestamps are written only when non-null and read back by key. Keys mix snake_case
 * names with PascalCase ones such as IsDeleted, TransactionIds, UnsubmittedId and UploadedById,
 * and some differ from the property name: DocumentType uses "doc_type" and Guid uses
 * "dotnet_guid". SerializeToWriter and HandleProperty must keep the same spellings, or values are
 * lost on a round trip.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VelteVik.Common;
using SQLite;

namespace VelteVik.Data.Storage.Model
{    
    public class DrawingJsonSerializer : BaseJsonSerializer<Drawing>
	{
        public static DrawingJsonSerializer Instance { get; } = new DrawingJsonSerializer();

        public override void SerializeToWriter(JsonWriter writer, Drawing @object)
		{
			writer.WriteStartObject();
			if (@object.AutoPush != null) 
			{
				// AutoPush and Current are written as JSON booleans; on read, a JSON null for
				// either becomes false.
				writer.WritePropertyName("auto_push");
				writer.WriteValue(@object.AutoPush);
			}
			if (@object.CreatedAt != null) 
			{
				writer.WritePropertyName("created_at");
				GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
			}
			if (@object.Current != null) 
			{
				writer.WritePropertyName("current");
				writer.WriteValue(@object.Current);
			}
			if (@object.Discipline != null) 
			{
				writer.WritePropertyName("discipline");
				writer.WriteValue(@object.Discipline);
			}
			if (@object.DocumentType != null) 
			{
				writer.WritePropertyName("doc_type");
				// The property DocumentType is written under the shorter key "doc_type", which
				// HandleProperty matches when reading.
				writer.WriteValue(@object.DocumentType);
			}
			if (@object.DrawingFile != null) 
			{
				writer.WritePropertyName("drawing_file");
				// DrawingFile and PdfFile are both written by FileJsonSerializer, so each appears
				// as a full nested object and not as an id.
				FileJsonSerializer.Instance.SerializeToWriter(writer, @object.DrawingFile);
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
			if (@object.Name != null) 
			{
				writer.WritePropertyName("name");
				writer.WriteValue(@object.Name);
			}
			if (@object.Number != null) 
			{
				writer.WritePropertyName("number");
				writer.WriteValue(@object.Number);
			}
			if (@object.PdfFile != null) 
			{
				writer.WritePropertyName("pdf_file");
				FileJsonSerializer.Instance.SerializeToWriter(writer, @object.PdfFile);
			}
			if (@object.ProjectId != null) 
			{
				writer.WritePropertyName("project_id");
				writer.WriteValue(@object.ProjectId);
			}
			if (@object.Revision != null) 
			{
				writer.WritePropertyName("revision");
				writer.WriteValue(@object.Revision);
			}
			if (@object.Status != null) 
			{
				writer.WritePropertyName("status");
				writer.WriteValue(@object.Status);
			}
			if (@object.TransactionIds != null) 
			{
				writer.WritePropertyName("TransactionIds");
				// The id lists are written as JSON arrays of numbers, one WriteValue per element.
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
			if (@object.UploadedById != null) 
			{
				// This key keeps the PascalCase spelling "UploadedById", unlike the snake_case
				// "wbs_item_id" beside it.
				writer.WritePropertyName("UploadedById");
				writer.WriteValue(@object.UploadedById);
			}
			if (@object.WbsItemId != null) 
			{
				writer.WritePropertyName("wbs_item_id");
				writer.WriteValue(@object.WbsItemId);
			}
			writer.WriteEndObject();
		}

        protected override void HandleProperty(Drawing target, JsonReader reader, string propertyName)
		{
			switch (propertyName) 
			{
				case "auto_push":
				// The ?? default maps a JSON null to false.
				target.AutoPush = reader.ReadAsBoolean() ?? default(global::System.Boolean);
				break;
				
				case "created_at":
				reader.Read();
				target.CreatedAt = (global::System.DateTimeOffset)(GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(global::System.DateTimeOffset), null, null));
				reader.Read();
				break;
				
				case "current":
				target.Current = reader.ReadAsBoolean() ?? default(global::System.Boolean);
				break;
				
				case "discipline":
				target.Discipline = reader.ReadAsString();
				break;
				
				case "doc_type":
				target.DocumentType = reader.ReadAsString();
				break;
				
				case "drawing_file":
				// After FileJsonSerializer reads the nested object, an extra Read advances the
				// reader before the next property is handled; pdf_file follows the same order.
				target.DrawingFile = FileJsonSerializer.Instance.Deserialize(reader);
				reader.Read();
				break;
				
				case "dotnet_guid":
				// Guid.Parse throws on a null or malformed "dotnet_guid", so a drawing without a
				// valid GUID string fails to deserialize.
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
				
				case "number":
				target.Number = reader.ReadAsString();
				break;
				
				case "pdf_file":
				target.PdfFile = FileJsonSerializer.Instance.Deserialize(reader);
				reader.Read();
				break;
				
				case "project_id":
				// ProjectId uses ?? default, so a JSON null becomes 0; WbsItemId below has no
				// fallback and stays null.
				target.ProjectId = reader.ReadAsInt32() ?? default(global::System.Int32);
				break;
				
				case "revision":
				target.Revision = reader.ReadAsString();
				break;
				
				case "status":
				target.Status = reader.ReadAsString();
				break;
				
				case "TransactionIds":
				// The list is created only when absent; otherwise new ids are added after the
				// existing ones.
				target.TransactionIds = target.TransactionIds ?? new List<int>();
				HandleContainer(reader, readerState =>
                {
                    // Integer tokens are converted with Convert.ToInt32 and other tokens add 0;
                    // for example, tokens 12, null, 40 append 12, 0, 40. A value outside the Int32
                    // range throws OverflowException.
                    target.TransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(global::System.Int32));
                });
				break;
				
				case "UnsubmittedId":
				// UnsubmittedId, UploadedById and WbsItemId are assigned without ?? default, so a
				// JSON null leaves each of them null.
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
				// The trailing Read advances the reader once past the point the converter left it,
				// in the same way as for created_at.
				reader.Read();
				break;
				
				case "UploadedById":
				target.UploadedById = reader.ReadAsInt32();
				break;
				
				case "wbs_item_id":
				target.WbsItemId = reader.ReadAsInt32();
				break;
				
				default:
                // Unrecognised keys advance the reader by a single token and leave target
                // unchanged.
                reader.Read();
				break;
			}
		}
	}
}

/*
 * Serializes a form template, its nested collections and its flags to JSON and rebuilds it again.
 * Simple fields are written and read directly. The nested objects are handed on to other
 * serializers: reporting fields to TemplateReportingFieldJsonSerializer.Instance, sections to
 * TemplateSectionJsonSerializer.Instance, and the attached file to
 * TemplateFileJsonSerializer.Instance. Timestamps go through TIsoDateTimeConverter and the cell
 * dependency map goes through ObjectJsonConverter. Several keys differ from the member names, such
 * as active for IsActive and disable_form_image_associations for FormImagesDisabled, so writer and
 * reader must be kept in step.
 */
using VelteVik.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace VelteVik.Data.Storage.Model
{
  public class TemplateJsonSerializer : BaseJsonSerializer<Template>
  {
	public override void SerializeToWriter(JsonWriter writer, Template @object)
	{
	  writer.WriteStartObject();
	  if (@object.Capabilities != null)
	  {
		writer.WritePropertyName("capabilities");
		// Each capability is written as a JSON string.
		this.SerializeContainerToWriter<string>(writer, @object.Capabilities, (writer2, item) => writer2.WriteValue(item));
	  }
	  if (@object.CellDependencies != null)
	  {
		writer.WritePropertyName("cell_dependencies");
		// The dependency map is handed to ObjectJsonConverter, and the read side casts the result
		// back to Dictionary<string, List<string>>.
		this.GetJsonConverter(typeof (ObjectJsonConverter)).WriteJson(writer, (object) @object.CellDependencies, (JsonSerializer) null);
	  }
	  writer.WritePropertyName("created_at");
	  this.GetJsonConverter(typeof (TIsoDateTimeConverter)).WriteJson(writer, (object) @object.CreatedAt, (JsonSerializer) null);
	  if (@object.DraftTemplateId.HasValue)
	  {
		writer.WritePropertyName("draft_template_id");
		writer.WriteValue(@object.DraftTemplateId);
	  }
	  if (@object.FormImagesDisabled.HasValue)
	  {
		// The JSON key differs from the member name, and the reader matches on this same key.
		writer.WritePropertyName("disable_form_image_associations");
		writer.WriteValue(@object.FormImagesDisabled);
	  }
	  writer.WritePropertyName("dotnet_guid");
	  writer.WriteValue(@object.Guid);
	  writer.WritePropertyName("id");
	  writer.WriteValue(@object.Id);
	  // IsActive is stored under the key active.
	  writer.WritePropertyName("active");
	  writer.WriteValue(@object.IsActive);
	  writer.WritePropertyName("IsDeleted");
	  writer.WriteValue(@object.IsDeleted);
	  writer.WritePropertyName("lock_by_approval");
	  writer.WriteValue(@object.LockByApproval);
	  writer.WritePropertyName("lock_version");
	  writer.WriteValue(@object.LockVersion);
	  if (@object.Name != null)
	  {
		writer.WritePropertyName("name");
		writer.WriteValue(@object.Name);
	  }
	  writer.WritePropertyName("prevent_duplication");
	  writer.WriteValue(@object.PreventDuplication);
	  writer.WritePropertyName("published_version");
	  writer.WriteValue(@object.PublishedVersion);
	  if (@object.ReportingFields != null)
	  {
		writer.WritePropertyName("template_reporting_fields");
		// Each reporting field is written by the shared reporting field serializer, inside the
		// array that SerializeEntityContainerToWriter writes.
		this.SerializeEntityContainerToWriter<TemplateReportingField>(writer, @object.ReportingFields, TemplateReportingFieldJsonSerializer.Instance);
	  }
	  if (@object.Sections != null)
	  {
		writer.WritePropertyName("sections");
		this.SerializeEntityContainerToWriter<TemplateSection>(writer, @object.Sections, TemplateSectionJsonSerializer.Instance);
	  }
	  if (@object.TemplateFile != null)
	  {
		writer.WritePropertyName("template_file");
		// The file object is written inline at this position by its own serializer.
		TemplateFileJsonSerializer.Instance.SerializeToWriter(writer, @object.TemplateFile);
	  }
	  writer.WritePropertyName("template_type");
	  // The enum is written as its integer value.
	  writer.WriteValue((int) @object.TemplateType);
	  if (@object.TransactionIds != null)
	  {
		writer.WritePropertyName("TransactionIds");
		this.SerializeContainerToWriter<int>(writer, @object.TransactionIds, (writer2, item) => writer2.WriteValue(item));
	  }
	  if (@object.Type != null)
	  {
		writer.WritePropertyName("type");
		writer.WriteValue(@object.Type);
	  }
	  if (@object.UnsubmittedId.HasValue)
	  {
		writer.WritePropertyName("UnsubmittedId");
		writer.WriteValue(@object.UnsubmittedId);
	  }
	  if (@object.UnsubmittedTransactionIds != null)
	  {
		writer.WritePropertyName("UnsubmittedTransactionIds");
		this.SerializeContainerToWriter<int>(writer, @object.UnsubmittedTransactionIds, (writer2, item) => writer2.WriteValue(item));
	  }
	  writer.WritePropertyName("updated_at");
	  this.GetJsonConverter(typeof (TIsoDateTimeConverter)).WriteJson(writer, (object) @object.UpdatedAt, (JsonSerializer) null);
	  if (@object.Version != null)
	  {
		writer.WritePropertyName("version");
		writer.WriteValue(@object.Version);
	  }
	  writer.WriteEndObject();
	}

	protected override void HandleProperty(Template target, JsonReader reader, string propertyName)
	{
	  string str1;
	  if ((str1 = propertyName) != null)
	  {
		if (str1 == "capabilities")
		{
		  target.Capabilities = target.Capabilities ?? new List<string>();
		  // Any non-string item becomes a null entry.
		  HandleContainer(reader, readerState => target.Capabilities.Add(readerState.Value as string));
		  return;
		}
		if (str1 == "cell_dependencies")
		{
		  reader.Read();
		  // This follows the same Read, convert, Read pattern as the dates, and the cast throws if
		  // the converter returns a different type.
		  target.CellDependencies = (Dictionary<string, List<string>>) this.GetJsonConverter(typeof (ObjectJsonConverter)).ReadJson(reader, typeof (Dictionary<string, List<string>>), (object) null, (JsonSerializer) null);
		  reader.Read();
		  return;
		}
		if (str1 == "created_at")
		{
		  reader.Read();
		  target.CreatedAt = (DateTimeOffset) this.GetJsonConverter(typeof (TIsoDateTimeConverter)).ReadJson(reader, typeof (DateTimeOffset), (object) null, (JsonSerializer) null);
		  reader.Read();
		  return;
		}
		if (str1 == "draft_template_id")
		{
		  target.DraftTemplateId = reader.ReadAsInt32();
		  return;
		}
		if (str1 == "disable_form_image_associations")
		{
		  target.FormImagesDisabled = reader.ReadAsBoolean();
		  return;
		}
		if (str1 == "dotnet_guid")
		{
		  // Guid.Parse throws when dotnet_guid is null or is not a valid GUID.
		  target.Guid = Guid.Parse(reader.ReadAsString());
		  return;
		}
		if (str1 == "id")
		{
		  target.Id = reader.ReadAsInt32().GetValueOrDefault();
		  return;
		}
		if (str1 == "active")
		{
		  // A null value for active reads as false.
		  target.IsActive = reader.ReadAsBoolean().GetValueOrDefault();
		  return;
		}
		if (str1 == "IsDeleted")
		{
		  target.IsDeleted = reader.ReadAsBoolean().GetValueOrDefault();
		  return;
		}
		if (str1 == "lock_by_approval")
		{
		  target.LockByApproval = reader.ReadAsBoolean().GetValueOrDefault();
		  return;
		}
		if (str1 == "lock_version")
		{
		  target.LockVersion = reader.ReadAsInt32().GetValueOrDefault();
		  return;
		}
		if (str1 == "name")
		{
		  target.Name = reader.ReadAsString();
		  return;
		}
		if (str1 == "prevent_duplication")
		{
		  target.PreventDuplication = reader.ReadAsBoolean().GetValueOrDefault();
		  return;
		}
		if (str1 == "published_version")
		{
		  target.PublishedVersion = reader.ReadAsInt32().GetValueOrDefault();
		  return;
		}
		if (str1 == "template_reporting_fields")
		{
		  // The read fills the ReportingFields collection the target already holds. Unlike the
		  // string and int lists, no new collection is created here, and a Read follows to move
		  // the reader on.
		  this.HandleEntityContainer<TemplateReportingField>(target.ReportingFields, reader, TemplateReportingFieldJsonSerializer.Instance);
		  reader.Read();
		  return;
		}
		if (str1 == "sections")
		{
		  this.HandleEntityContainer<TemplateSection>(target.Sections, reader, TemplateSectionJsonSerializer.Instance);
		  reader.Read();
		  return;
		}
		if (str1 == "template_file")
		{
		  // The nested object is built by the file serializer, and the extra Read moves the reader
		  // onward afterwards.
		  target.TemplateFile = TemplateFileJsonSerializer.Instance.Deserialize(reader);
		  reader.Read();
		  return;
		}
		if (str1 == "template_type")
		{
		  // On an Integer token the number is cast to TemplateType. Otherwise the string is parsed
		  // as an enum name, and Enum.Parse throws on an unknown name.
		  target.TemplateType = reader.TokenType == JsonToken.Integer ? (TemplateType) reader.ReadAsInt32().GetValueOrDefault() : (TemplateType) Enum.Parse(typeof (TemplateType), reader.ReadAsString());
		  return;
		}
		if (str1 == "TransactionIds")
		{
		  target.TransactionIds = target.TransactionIds ?? new List<int>();
		  // Non-integer items are stored as 0.
		  HandleContainer(reader, readerState => target.TransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : 0));
		  return;
		}
		if (str1 == "type")
		{
		  target.Type = reader.ReadAsString();
		  return;
		}
		if (str1 == "UnsubmittedId")
		{
		  target.UnsubmittedId = reader.ReadAsInt32();
		  return;
		}
		if (str1 == "UnsubmittedTransactionIds")
		{
		  target.UnsubmittedTransactionIds = target.UnsubmittedTransactionIds ?? new List<int>();
		  HandleContainer(reader, readerState => target.UnsubmittedTransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : 0));
		  return;
		}
		if (str1 == "updated_at")
		{
		  reader.Read();
		  target.UpdatedAt = (DateTimeOffset) this.GetJsonConverter(typeof (TIsoDateTimeConverter)).ReadJson(reader, typeof (DateTimeOffset), (object) null, (JsonSerializer) null);
		  reader.Read();
		  return;
		}
		if (str1 == "version")
		{
		  target.Version = reader.ReadAsString();
		  return;
		}
	  }
	  // Unknown keys only advance the reader by one token.
	  reader.Read();
	}

	/// <summary>
	/// A shared singleton that is created once per type.
	/// </summary>
	public static TemplateJsonSerializer Instance
	{
	  get;
	} = new TemplateJsonSerializer();

	public TemplateJsonSerializer()
	{
	}
  }
}

/*
 * Reads and writes the JSON object for a template's attached file: content type, name, type,
 * owning user id and timestamps. Timestamps go through the TIsoDateTimeConverter from
 * GetJsonConverter, and every other value is written directly. Strings are omitted when null, but
 * id, user_id and both dates are always written.
 */
using VelteVik.Common;
using Newtonsoft.Json;
using System;

namespace VelteVik.Data.Storage.Model
{
  public class TemplateFileJsonSerializer : BaseJsonSerializer<TemplateFile>
  {
	public override void SerializeToWriter(JsonWriter writer, TemplateFile @object)
	{
	  writer.WriteStartObject();
	  if (@object.ContentType != null)
	  {
		writer.WritePropertyName("content_type");
		writer.WriteValue(@object.ContentType);
	  }
	  writer.WritePropertyName("created_at");
	  // CreatedAt is written on every call, even when it holds the default value.
	  this.GetJsonConverter(typeof (TIsoDateTimeConverter)).WriteJson(writer, (object) @object.CreatedAt, (JsonSerializer) null);
	  writer.WritePropertyName("id");
	  writer.WriteValue(@object.Id);
	  if (@object.Name != null)
	  {
		writer.WritePropertyName("name");
		writer.WriteValue(@object.Name);
	  }
	  if (@object.Type != null)
	  {
		writer.WritePropertyName("type");
		writer.WriteValue(@object.Type);
	  }
	  writer.WritePropertyName("updated_at");
	  this.GetJsonConverter(typeof (TIsoDateTimeConverter)).WriteJson(writer, (object) @object.UpdatedAt, (JsonSerializer) null);
	  writer.WritePropertyName("user_id");
	  // UserId has no null check and is always written, with 0 when unset.
	  writer.WriteValue(@object.UserId);
	  writer.WriteEndObject();
	}

	protected override void HandleProperty(TemplateFile target, JsonReader reader, string propertyName)
	{
	  string str;
	  if ((str = propertyName) != null)
	  {
		if (str == "content_type")
		{
		  target.ContentType = reader.ReadAsString();
		  return;
		}
		if (str == "created_at")
		{
		  // The date is read in three steps: move onto the value, let the converter parse it, then
		  // move one token further.
		  reader.Read();
		  target.CreatedAt = (DateTimeOffset) this.GetJsonConverter(typeof (TIsoDateTimeConverter)).ReadJson(reader, typeof (DateTimeOffset), (object) null, (JsonSerializer) null);
		  reader.Read();
		  return;
		}
		if (str == "id")
		{
		  target.Id = reader.ReadAsInt32().GetValueOrDefault();
		  return;
		}
		if (str == "name")
		{
		  target.Name = reader.ReadAsString();
		  return;
		}
		if (str == "type")
		{
		  target.Type = reader.ReadAsString();
		  return;
		}
		if (str == "updated_at")
		{
		  reader.Read();
		  target.UpdatedAt = (DateTimeOffset) this.GetJsonConverter(typeof (TIsoDateTimeConverter)).ReadJson(reader, typeof (DateTimeOffset), (object) null, (JsonSerializer) null);
		  reader.Read();
		  return;
		}
		if (str == "user_id")
		{
		  // A null or absent user id becomes 0.
		  target.UserId = reader.ReadAsInt32().GetValueOrDefault();
		  return;
		}
	  }
	  reader.Read();
	}

	/// <summary>
	/// TemplateJsonSerializer uses this shared instance for the nested template_file object.
	/// </summary>
	public static TemplateFileJsonSerializer Instance
	{
	  get;
	} = new TemplateFileJsonSerializer();

	public TemplateFileJsonSerializer()
	{
	}
  }
}

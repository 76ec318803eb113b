/*
 * Converts a template reporting field, with its name, type, status, optional table id, uuid and
 * timestamps, to and from JSON. Id, status, uuid and both timestamps are always written. Name,
 * type and table_trf_id are written only when set. TemplateJsonSerializer calls the static
 * Instance for each entry in template_reporting_fields.
 */
using VelteVik.Common;
using Newtonsoft.Json;
using System;

namespace VelteVik.Data.Storage.Model
{
  public class TemplateReportingFieldJsonSerializer : BaseJsonSerializer<TemplateReportingField>
  {
	public override void SerializeToWriter(JsonWriter writer, TemplateReportingField @object)
	{
	  writer.WriteStartObject();
	  writer.WritePropertyName("created_at");
	  // The converter is called with a null JsonSerializer argument.
	  this.GetJsonConverter(typeof (TIsoDateTimeConverter)).WriteJson(writer, (object) @object.CreatedAt, (JsonSerializer) null);
	  writer.WritePropertyName("id");
	  writer.WriteValue(@object.Id);
	  if (@object.Name != null)
	  {
		writer.WritePropertyName("name");
		writer.WriteValue(@object.Name);
	  }
	  writer.WritePropertyName("status");
	  // Status is written on every call, with 0 when unset.
	  writer.WriteValue(@object.Status);
	  if (@object.TableTrfId.HasValue)
	  {
		writer.WritePropertyName("table_trf_id");
		writer.WriteValue(@object.TableTrfId);
	  }
	  if (@object.Type != null)
	  {
		writer.WritePropertyName("type");
		writer.WriteValue(@object.Type);
	  }
	  writer.WritePropertyName("updated_at");
	  this.GetJsonConverter(typeof (TIsoDateTimeConverter)).WriteJson(writer, (object) @object.UpdatedAt, (JsonSerializer) null);
	  writer.WritePropertyName("uuid");
	  // The uuid is always written, and the read side parses it back with Guid.Parse.
	  writer.WriteValue(@object.Uuid);
	  writer.WriteEndObject();
	}

	protected override void HandleProperty(TemplateReportingField target, JsonReader reader, string propertyName)
	{
	  string str;
	  if ((str = propertyName) != null)
	  {
		if (str == "created_at")
		{
		  reader.Read();
		  // The reader is moved onto the date for the converter, then moved one token past it.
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
		if (str == "status")
		{
		  // A missing or null status becomes 0.
		  target.Status = reader.ReadAsInt32().GetValueOrDefault();
		  return;
		}
		if (str == "table_trf_id")
		{
		  // TableTrfId stays nullable, so a JSON null leaves it null.
		  target.TableTrfId = reader.ReadAsInt32();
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
		if (str == "uuid")
		{
		  // Guid.Parse throws if the uuid is null or malformed, so every stored field needs a
		  // valid uuid to read back.
		  target.Uuid = Guid.Parse(reader.ReadAsString());
		  return;
		}
	  }
	  // Any other key is passed over by one Read and the target is left unchanged.
	  reader.Read();
	}

	public static TemplateReportingFieldJsonSerializer Instance
	{
	  get;
	} = new TemplateReportingFieldJsonSerializer();

	public TemplateReportingFieldJsonSerializer()
	{
	}
  }
}

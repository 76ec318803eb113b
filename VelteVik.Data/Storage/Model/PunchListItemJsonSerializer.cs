/*
 * Maps a punch list item to and from a flat JSON object with snake_case keys. Reference and
 * nullable members are written only when they hold a value, while id and status are always
 * written. On read, HandleProperty is given each property name and pulls the next value with the
 * matching JsonReader.ReadAs call.
 */
using VelteVik.Data;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
  public class PunchListItemJsonSerializer : BaseJsonSerializer<PunchListItem>
  {
	public override void SerializeToWriter(JsonWriter writer, PunchListItem @object)
	{
	  writer.WriteStartObject();
	  // Nullable dates and numbers are skipped when they have no value, so a missing key reads
	  // back as null.
	  if (@object.ActionBy.HasValue)
	  {
		writer.WritePropertyName("action_by");
		writer.WriteValue(@object.ActionBy);
	  }
	  if (@object.ActionRequired != null)
	  {
		writer.WritePropertyName("action_required");
		writer.WriteValue(@object.ActionRequired);
	  }
	  if (@object.Company != null)
	  {
		writer.WritePropertyName("company");
		writer.WriteValue(@object.Company);
	  }
	  if (@object.DateRaised.HasValue)
	  {
		writer.WritePropertyName("date_raised");
		writer.WriteValue(@object.DateRaised);
	  }
	  if (@object.Description != null)
	  {
		writer.WritePropertyName("description");
		writer.WriteValue(@object.Description);
	  }
	  if (@object.ExternalReference != null)
	  {
		writer.WritePropertyName("external_reference");
		writer.WriteValue(@object.ExternalReference);
	  }
	  // Id is not nullable, so it is written even when it is 0.
	  writer.WritePropertyName("id");
	  writer.WriteValue(@object.Id);
	  if (@object.Name != null)
	  {
		writer.WritePropertyName("name");
		writer.WriteValue(@object.Name);
	  }
	  if (@object.SequenceNumber.HasValue)
	  {
		writer.WritePropertyName("sequence_number");
		writer.WriteValue(@object.SequenceNumber);
	  }
	  // Status is written as a plain value without a HasValue check, so it is always present in
	  // the output.
	  writer.WritePropertyName("status");
	  writer.WriteValue(@object.Status);
	  if (@object.Type != null)
	  {
		writer.WritePropertyName("type");
		writer.WriteValue(@object.Type);
	  }
	  if (@object.WbsItem != null)
	  {
		writer.WritePropertyName("wbs_item");
		writer.WriteValue(@object.WbsItem);
	  }
	  writer.WriteEndObject();
	}

	protected override void HandleProperty(PunchListItem target, JsonReader reader, string propertyName)
	{
	  string str;
	  if ((str = propertyName) != null)
	  {
		if (str == "action_by")
		{
		  // ReadAsDateTime returns null for a JSON null, and that null is stored as-is in the
		  // nullable field.
		  target.ActionBy = reader.ReadAsDateTime();
		  return;
		}
		if (str == "action_required")
		{
		  target.ActionRequired = reader.ReadAsString();
		  return;
		}
		if (str == "company")
		{
		  target.Company = reader.ReadAsString();
		  return;
		}
		if (str == "date_raised")
		{
		  target.DateRaised = reader.ReadAsDateTime();
		  return;
		}
		if (str == "description")
		{
		  target.Description = reader.ReadAsString();
		  return;
		}
		if (str == "external_reference")
		{
		  target.ExternalReference = reader.ReadAsString();
		  return;
		}
		if (str == "id")
		{
		  // A null or missing id becomes 0 through GetValueOrDefault.
		  target.Id = reader.ReadAsInt32().GetValueOrDefault();
		  return;
		}
		if (str == "name")
		{
		  target.Name = reader.ReadAsString();
		  return;
		}
		if (str == "sequence_number")
		{
		  // Unlike id and status, SequenceNumber keeps a JSON null as null rather than turning it
		  // into 0.
		  target.SequenceNumber = reader.ReadAsInt32();
		  return;
		}
		if (str == "status")
		{
		  target.Status = reader.ReadAsInt32().GetValueOrDefault();
		  return;
		}
		if (str == "type")
		{
		  target.Type = reader.ReadAsString();
		  return;
		}
		if (str == "wbs_item")
		{
		  target.WbsItem = reader.ReadAsString();
		  return;
		}
	  }
	  // Keys not listed above are skipped by advancing one token, and the target is left
	  // unchanged.
	  reader.Read();
	}

	public static PunchListItemJsonSerializer Instance
	{
	  get;
	} = new PunchListItemJsonSerializer();

	public PunchListItemJsonSerializer()
	{
	}
  }
}

/*
 * Converts a punch list filter to and from a JSON object whose keys are companies, owners,
 * search_text, statuses, templates, types and wbs_items. SerializeToWriter writes only the
 * properties that are non-null, so a null list and an absent key mean the same thing.
 * HandleProperty is the read side: it receives one property name at a time and fills the matching
 * member of the target. Both methods must use identical key strings, or a written filter will not
 * read back.
 */
using VelteVik.Data;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VelteVik.Data.Storage.Model
{
  public class PunchListFilterDetailsJsonSerializer : BaseJsonSerializer<PunchListFilterDetails>
  {
	public override void SerializeToWriter(JsonWriter writer, PunchListFilterDetails @object)
	{
	  // Every member is optional; a filter with all members null is written as an empty object {}.
	  writer.WriteStartObject();
	  if (@object.Companies != null)
	  {
		writer.WritePropertyName("companies");
		// Each list item is written as a JSON string value, and an empty list is still written
		// under its key.
		this.SerializeContainerToWriter<string>(writer, @object.Companies, (writer2, item) => writer2.WriteValue(item));
	  }
	  if (@object.Owners != null)
	  {
		writer.WritePropertyName("owners");
		this.SerializeContainerToWriter<string>(writer, @object.Owners, (writer2, item) => writer2.WriteValue(item));
	  }
	  if (@object.SearchText != null)
	  {
		writer.WritePropertyName("search_text");
		writer.WriteValue(@object.SearchText);
	  }
	  if (@object.Statuses != null)
	  {
		writer.WritePropertyName("statuses");
		this.SerializeContainerToWriter<string>(writer, @object.Statuses, (writer2, item) => writer2.WriteValue(item));
	  }
	  if (@object.Templates != null)
	  {
		writer.WritePropertyName("templates");
		this.SerializeContainerToWriter<string>(writer, @object.Templates, (writer2, item) => writer2.WriteValue(item));
	  }
	  if (@object.Types != null)
	  {
		writer.WritePropertyName("types");
		this.SerializeContainerToWriter<string>(writer, @object.Types, (writer2, item) => writer2.WriteValue(item));
	  }
	  if (@object.WbsItems != null)
	  {
		writer.WritePropertyName("wbs_items");
		this.SerializeContainerToWriter<string>(writer, @object.WbsItems, (writer2, item) => writer2.WriteValue(item));
	  }
	  writer.WriteEndObject();
	}

	protected override void HandleProperty(PunchListFilterDetails target, JsonReader reader, string propertyName)
	{
	  string str;
	  if ((str = propertyName) != null)
	  {
		if (str == "companies")
		{
		  // An existing list is kept and new items are appended to it, so if the target already
		  // holds ["a"] and the JSON holds ["b"], the result is ["a","b"].
		  target.Companies = target.Companies ?? new List<string>();
		  // The "as string" cast turns any non-string token, such as a number or a boolean, into a
		  // null entry rather than throwing.
		  HandleContainer(reader, readerState => target.Companies.Add(readerState.Value as string));
		  return;
		}
		if (str == "owners")
		{
		  target.Owners = target.Owners ?? new List<string>();
		  HandleContainer(reader, readerState => target.Owners.Add(readerState.Value as string));
		  return;
		}
		if (str == "search_text")
		{
		  // ReadAsString advances the reader to the value token, and returns null for a JSON null.
		  target.SearchText = reader.ReadAsString();
		  return;
		}
		if (str == "statuses")
		{
		  target.Statuses = target.Statuses ?? new List<string>();
		  HandleContainer(reader, readerState => target.Statuses.Add(readerState.Value as string));
		  return;
		}
		if (str == "templates")
		{
		  target.Templates = target.Templates ?? new List<string>();
		  HandleContainer(reader, readerState => target.Templates.Add(readerState.Value as string));
		  return;
		}
		if (str == "types")
		{
		  target.Types = target.Types ?? new List<string>();
		  HandleContainer(reader, readerState => target.Types.Add(readerState.Value as string));
		  return;
		}
		if (str == "wbs_items")
		{
		  target.WbsItems = target.WbsItems ?? new List<string>();
		  HandleContainer(reader, readerState => target.WbsItems.Add(readerState.Value as string));
		  return;
		}
	  }
	  // Unknown keys are not stored; the reader is only advanced one token.
	  reader.Read();
	}

	/// <summary>
	/// One shared instance is created when the type is first used, so it must hold no state between
	/// calls.
	/// </summary>
	public static PunchListFilterDetailsJsonSerializer Instance
	{
	  get;
	} = new PunchListFilterDetailsJsonSerializer();

	public PunchListFilterDetailsJsonSerializer()
	{
	}
  }
}

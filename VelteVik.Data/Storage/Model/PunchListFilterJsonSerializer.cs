/*
 * Converts a PunchListFilter, a set of optional criteria lists and strings, to and from JSON.
 * Every member is optional on output: null lists and null strings are left out. A filter with
 * nothing set therefore serializes as an empty object. HandleProperty maps each name back and
 * appends list elements to any list already on the target.
 */
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class PunchListFilterJsonSerializer: BaseJsonSerializer<PunchListFilter>
    {
        /// <summary>
        /// Shared instance. The class declares no fields, so one object serves every call.
        /// </summary>
        public static PunchListFilterJsonSerializer Instance { get; } = new PunchListFilterJsonSerializer();

        public override void SerializeToWriter(JsonWriter writer, PunchListFilter @object)
        {
            writer.WriteStartObject();
			
			if (@object.CompanyIds != null)
			{
				writer.WritePropertyName("company_ids");
				SerializeContainerToWriter(writer, @object.CompanyIds, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}

			// Raised-date bounds are kept as strings and copied through as-is, with no date
			// converter, unlike the DateTimeOffset fields in the other serializers here.
			if (@object.DateRaisedFrom != default(string))
			{
				writer.WritePropertyName("date_raised_from");
				writer.WriteValue(@object.DateRaisedFrom);
			}

			if (@object.DateRaisedTo != default(string))
			{
				writer.WritePropertyName("date_raised_to");
				writer.WriteValue(@object.DateRaisedTo);
			}
			
			// Only null is skipped. An empty list is still written, so a present but empty
			// criterion stays distinguishable from an absent one.
			if (@object.DraftTemplateIds != null)
			{
				writer.WritePropertyName("draft_template_ids");
				SerializeContainerToWriter(writer, @object.DraftTemplateIds, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}
			
			if (@object.OwnerIds != null)
			{
				writer.WritePropertyName("owner_ids");
				SerializeContainerToWriter(writer, @object.OwnerIds, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}

			if (@object.SearchText != default(string))
			{
				writer.WritePropertyName("search_text");
				writer.WriteValue(@object.SearchText);
			}
			
			if (@object.Statuses != null)
			{
				writer.WritePropertyName("statuses");
				// Statuses are plain integers here, not enum values, so they are written and read
				// as numbers without any name parsing.
				SerializeContainerToWriter(writer, @object.Statuses, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}

			if (@object.Types != null)
			{
				writer.WritePropertyName("types");
				SerializeContainerToWriter(writer, @object.Types, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}
			
			if (@object.WbsItemIds != null)
			{
				writer.WritePropertyName("wbs_item_ids");
				SerializeContainerToWriter(writer, @object.WbsItemIds, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}
			
			writer.WriteEndObject();
		}

        /// <summary>
        /// Receives one property name per call, with the reader still on that name. Matching is
        /// case-sensitive.
        /// </summary>
        protected override void HandleProperty(PunchListFilter target, JsonReader reader, string propertyName)
        {
            switch (propertyName)
            {
				case "company_ids":
					// An existing list is reused, so values append. Reading [2] into a filter
					// whose CompanyIds already holds [1] gives [1,2].
					target.CompanyIds = target.CompanyIds ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, readerState =>
					{
						// A non-integer element becomes 0 instead of failing. For example, [3,
						// "x"] is stored as [3, 0].
						var item = readerState.TokenType == JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int);
						target.CompanyIds.Add(item);
					});
					break;

				case "date_raised_from":
					target.DateRaisedFrom = reader.ReadAsString();
					break;

				case "date_raised_to":
					target.DateRaisedTo = reader.ReadAsString();
					break;
				
				case "draft_template_ids":
					target.DraftTemplateIds = target.DraftTemplateIds ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, readerState =>
					{
						var item = readerState.TokenType == JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int);
						target.DraftTemplateIds.Add(item);
					});
					break;
				
				case "owner_ids":
					target.OwnerIds = target.OwnerIds ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, readerState =>
					{
						var item = readerState.TokenType == JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int);
						target.OwnerIds.Add(item);
					});
					break;

				case "search_text":
					target.SearchText = reader.ReadAsString();
					break;
				
				case "statuses":
					target.Statuses = target.Statuses ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, readerState =>
					{
						var item = readerState.TokenType == JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int);
						target.Statuses.Add(item);
					});
					break;
				
				case "types":
					// Types is the only string list. Each element is taken with "as string", so a
					// number or null in the array becomes a null entry. For example, ["a", 3]
					// gives ["a", null].
					target.Types = target.Types ?? new System.Collections.Generic.List<string>();
					HandleContainer(reader, readerState =>
					{
						var item = readerState.Value as string;
						target.Types.Add(item);
					});
					break;
				
				case "wbs_item_ids":
					target.WbsItemIds = target.WbsItemIds ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, readerState =>
					{
						var item = readerState.TokenType == JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int);
						target.WbsItemIds.Add(item);
					});
					break;
				
                default:
                    // An unknown name advances the reader by one token, onto that property's
                    // value.
                    reader.Read();
                    break;
            }
        }
    }
}

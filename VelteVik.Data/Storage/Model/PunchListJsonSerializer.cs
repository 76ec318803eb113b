/*
 * Converts a PunchList to and from a JSON object. Ids, lock version, IsDeleted, status and the
 * four timestamps are always written; strings, nullable ids and lists only when set. Timestamps go
 * through TIsoDateTimeConverter. FilterDetails and Items go through StringToObjectJsonConverter
 * under filter_details and items_as_json, and Filters goes through ObjectJsonConverter.
 * HandleProperty reads each value back by the same name with the same converter type it was
 * written with, so the two methods must change together.
 */
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class PunchListJsonSerializer: BaseJsonSerializer<PunchList>
    {
        /// <summary>
        /// Shared instance. The class declares no fields, so one object serves every call.
        /// </summary>
        public static PunchListJsonSerializer Instance { get; } = new PunchListJsonSerializer();

        public override void SerializeToWriter(JsonWriter writer, PunchList @object)
        {
            writer.WriteStartObject();
			
			// Only null is skipped. An empty description is still written.
			if (@object.ChangeLogDescription != default(string))
			{
				writer.WritePropertyName("change_log_description");
				writer.WriteValue(@object.ChangeLogDescription);
			}

			// The client-side timestamps share one converter type with created_at and updated_at,
			// so all four are written and parsed the same way.
			writer.WritePropertyName("client_created_at");
			GetJsonConverter(typeof(global::VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.ClientCreatedAt, null);

			writer.WritePropertyName("client_updated_at");
			GetJsonConverter(typeof(global::VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.ClientUpdatedAt, null);

			// Companies is a single string here, not a list, and is copied through unchanged.
			if (@object.Companies != default(string))
			{
				writer.WritePropertyName("Companies");
				writer.WriteValue(@object.Companies);
			}

			writer.WritePropertyName("created_at");
			GetJsonConverter(typeof(global::VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);

			writer.WritePropertyName("created_by_user_id");
			writer.WriteValue(@object.CreatedByUserId);

			if (@object.DefectsChangeLogDescription != default(string))
			{
				writer.WritePropertyName("defects_change_log_description");
				writer.WriteValue(@object.DefectsChangeLogDescription);
			}

			if (@object.FilterDetails != null)
			{
				writer.WritePropertyName("filter_details");
				// FilterDetails and Items share StringToObjectJsonConverter, while Filters uses
				// ObjectJsonConverter. The reading cases pick the same converter type for each, so
				// changing one side alone breaks reading back.
				GetJsonConverter(typeof(global::VelteVik.Common.StringToObjectJsonConverter)).WriteJson(writer, @object.FilterDetails, null);
			}

			if (@object.Filters != null)
			{
				writer.WritePropertyName("filters");
				GetJsonConverter(typeof(global::VelteVik.Common.ObjectJsonConverter)).WriteJson(writer, @object.Filters, null);
			}

			writer.WritePropertyName("dotnet_guid");
			writer.WriteValue(@object.Guid);

			writer.WritePropertyName("id");
			writer.WriteValue(@object.Id);

			writer.WritePropertyName("IsDeleted");
			writer.WriteValue(@object.IsDeleted);

			// Comparing against default(List) is a null check, so an empty list is still written.
			if (@object.Items != default(System.Collections.Generic.List<global::VelteVik.Data.Storage.PunchListItem>))
			{
				writer.WritePropertyName("items_as_json");
				GetJsonConverter(typeof(global::VelteVik.Common.StringToObjectJsonConverter)).WriteJson(writer, @object.Items, null);
			}

			writer.WritePropertyName("lock_version");
			writer.WriteValue(@object.LockVersion);

			if (@object.Name != default(string))
			{
				writer.WritePropertyName("name");
				writer.WriteValue(@object.Name);
			}

			writer.WritePropertyName("owned_by_user_id");
			writer.WriteValue(@object.OwnedByUserId);

			writer.WritePropertyName("project_id");
			writer.WriteValue(@object.ProjectId);

			// ReportId and ReportOwnerId are nullable and are left out when unset.
			if (@object.ReportId.HasValue)
			{
				writer.WritePropertyName("report_id");
				writer.WriteValue(@object.ReportId);
			}

			if (@object.ReportOwnerId.HasValue)
			{
				// ReportOwnerId is written under "owner_id". This is separate from
				// "owned_by_user_id", which always carries OwnedByUserId.
				writer.WritePropertyName("owner_id");
				writer.WriteValue(@object.ReportOwnerId);
			}

			writer.WritePropertyName("status");
			// Status is written as its integer value.
			writer.WriteValue((int)@object.Status);
			
			if (@object.TransactionIds != null)
			{
				writer.WritePropertyName("TransactionIds");
				SerializeContainerToWriter(writer, @object.TransactionIds, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}
			
			if (@object.UnsubmittedId.HasValue)
			{
				writer.WritePropertyName("UnsubmittedId");
				writer.WriteValue(@object.UnsubmittedId);
			}
			
			if (@object.UnsubmittedTransactionIds != null)
			{
				writer.WritePropertyName("UnsubmittedTransactionIds");
				SerializeContainerToWriter(writer, @object.UnsubmittedTransactionIds, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}

			writer.WritePropertyName("updated_at");
			GetJsonConverter(typeof(global::VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);

			if (@object.WBSItems != default(string))
			{
				writer.WritePropertyName("WBSItems");
				writer.WriteValue(@object.WBSItems);
			}
			
			writer.WriteEndObject();
		}

        /// <summary>
        /// Receives one property name per call and consumes its value from the reader. The names
        /// must match SerializeToWriter exactly, including the differently cased IsDeleted,
        /// Companies, TransactionIds, UnsubmittedId and WBSItems.
        /// </summary>
        protected override void HandleProperty(PunchList target, JsonReader reader, string propertyName)
        {
            switch (propertyName)
            {
				case "change_log_description":
					target.ChangeLogDescription = reader.ReadAsString();
					break;

				case "client_created_at":
					// Steps from the name onto the date token before the converter parses it, then
					// reads once more. A null converter result makes the DateTimeOffset cast
					// throw.
					reader.Read();
					target.ClientCreatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(global::VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
					reader.Read();
					break;

				case "client_updated_at":
					reader.Read();
					target.ClientUpdatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(global::VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
					reader.Read();
					break;

				case "Companies":
					target.Companies = reader.ReadAsString();
					break;

				case "created_at":
					reader.Read();
					target.CreatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(global::VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
					reader.Read();
					break;

				case "created_by_user_id":
					target.CreatedByUserId = reader.ReadAsInt32() ?? default(int);
					break;

				case "defects_change_log_description":
					target.DefectsChangeLogDescription = reader.ReadAsString();
					break;

				case "filter_details":
					reader.Read();
					// Uses the same read, convert, read sequence as the dates. A converter result
					// of another type makes the cast to PunchListFilterDetails throw.
					target.FilterDetails = (PunchListFilterDetails)GetJsonConverter(typeof(global::VelteVik.Common.StringToObjectJsonConverter)).ReadJson(reader, typeof(PunchListFilterDetails), null, null);
					reader.Read();
					break;

				case "filters":
					reader.Read();
					// The target type PunchListFilter is passed to ObjectJsonConverter, and the
					// result is cast to it.
					target.Filters = (PunchListFilter)GetJsonConverter(typeof(global::VelteVik.Common.ObjectJsonConverter)).ReadJson(reader, typeof(PunchListFilter), null, null);
					reader.Read();
					break;

				case "dotnet_guid":
					// Guid.Parse throws on a null or malformed string, so a bad guid aborts the
					// read instead of defaulting.
					target.Guid = System.Guid.Parse(reader.ReadAsString());
					break;

				case "id":
					target.Id = reader.ReadAsInt32() ?? default(int);
					break;

				case "IsDeleted":
					target.IsDeleted = reader.ReadAsBoolean() ?? default(bool);
					break;

				case "items_as_json":
					reader.Read();
					// Items is rebuilt from the converter's result as a whole, not appended like
					// the id lists.
					target.Items = (System.Collections.Generic.List<global::VelteVik.Data.Storage.PunchListItem>)GetJsonConverter(typeof(global::VelteVik.Common.StringToObjectJsonConverter)).ReadJson(reader, typeof(System.Collections.Generic.List<global::VelteVik.Data.Storage.PunchListItem>), null, null);
					reader.Read();
					break;

				case "lock_version":
					target.LockVersion = reader.ReadAsInt32() ?? default(int);
					break;

				case "name":
					target.Name = reader.ReadAsString();
					break;

				case "owned_by_user_id":
					target.OwnedByUserId = reader.ReadAsInt32() ?? default(int);
					break;

				case "project_id":
					target.ProjectId = reader.ReadAsInt32() ?? default(int);
					break;

				case "report_id":
					// A JSON null keeps ReportId null instead of 0, which matches the HasValue
					// check used when writing.
					target.ReportId = reader.ReadAsInt32();
					break;

				case "owner_id":
					// "owner_id" maps back to ReportOwnerId, mirroring the name used in
					// SerializeToWriter.
					target.ReportOwnerId = reader.ReadAsInt32();
					break;

				case "status":
					// The branch is chosen from the reader's current token before the reader moves
					// to the value. The name branch is case-sensitive and throws on an unknown
					// member.
					target.Status = reader.TokenType == JsonToken.Integer 
						? (global::VelteVik.Data.Storage.Model.PunchListStatus) reader.ReadAsInt32().GetValueOrDefault() 
						: (global::VelteVik.Data.Storage.Model.PunchListStatus) System.Enum.Parse(typeof(global::VelteVik.Data.Storage.Model.PunchListStatus), reader.ReadAsString(), false);
					break;
				
				case "TransactionIds":
					// An existing list is reused, so values read here are appended to any already
					// present.
					target.TransactionIds = target.TransactionIds ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, readerState =>
					{
						// A non-integer element is stored as 0. For example, [8, true] becomes [8,
						// 0].
						var item = readerState.TokenType == JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int);
						target.TransactionIds.Add(item);
					});
					break;
				
				case "UnsubmittedId":
					// Kept nullable, so a JSON null clears UnsubmittedId instead of becoming 0.
					target.UnsubmittedId = reader.ReadAsInt32();
					break;
				
				case "UnsubmittedTransactionIds":
					target.UnsubmittedTransactionIds = target.UnsubmittedTransactionIds ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, readerState =>
					{
						var item = readerState.TokenType == JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int);
						target.UnsubmittedTransactionIds.Add(item);
					});
					break;

				case "updated_at":
					reader.Read();
					target.UpdatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(global::VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
					reader.Read();
					break;

				case "WBSItems":
					// WBSItems is a single string, copied through unchanged like Companies.
					target.WBSItems = reader.ReadAsString();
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

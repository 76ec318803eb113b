/*
 * Converts ApeAction to and from JSON by hand, one property at a time, with the key names spelled
 * out in both methods. SerializeToWriter writes strings and lists only when they are non-null,
 * writes every member tested with an is var pattern, and writes four nullable ids only when they
 * hold a value. Dates go through the shared TIsoDateTimeConverter, the company through
 * EntityReferenceConverter, and image associations and form sections through their own serializer
 * singletons. HandleProperty maps each key back to its member, so a key renamed on one side only
 * stops that member from round-tripping.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using VelteVik.Common;
using Newtonsoft.Json;
namespace VelteVik.Data.Storage.Model
{
	using Newtonsoft.Json.Linq;

	public class ApeActionJsonSerializer : BaseJsonSerializer<ApeAction>
	{
		public static ApeActionJsonSerializer Instance { get; } = new ApeActionJsonSerializer();
		public override void SerializeToWriter(JsonWriter writer, ApeAction @object)
		{
			writer.WriteStartObject();
			if (@object.ActionType != null)
			{
				writer.WritePropertyName("ActionType");
				writer.WriteValue(@object.ActionType);
			}
			// A var pattern matches every value, null included, so this test never skips the
			// property. The same holds for each is var test below that has no inner HasValue
			// check.
			if (@object.ClientCreatedAt is var ClientCreatedAtValue)
			{
				writer.WritePropertyName("client_created_at");
				// Dates are written by the TIsoDateTimeConverter obtained from GetJsonConverter
				// rather than by WriteValue, and HandleProperty reads them back through the same
				// converter type.
				GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, ClientCreatedAtValue, null);
			}
			if (@object.ClientUpdatedAt is var ClientUpdatedAtValue2)
			{
				writer.WritePropertyName("client_updated_at");
				GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, ClientUpdatedAtValue2, null);
			}
			if (@object.ClosedReason is var ClosedReasonValue)
			{
				writer.WritePropertyName("closed_reason");
				// Enums are written as their integer value, not their name; for example, a
				// ClosedReason whose underlying value is 2 is written as 2.
				writer.WriteValue((int)ClosedReasonValue);
			}
			if (@object.CompanyId != null)
			{
				writer.WritePropertyName("company_id");
				EntityReferenceConverter.Instance.WriteJson(writer, @object.CompanyId, null);
			}
			if (@object.CreatedAt is var CreatedAtValue)
			{
				writer.WritePropertyName("created_at");
				GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, CreatedAtValue, null);
			}
			if (@object.CreatedByUserId is var CreatedByUserIdValue)
			{
				writer.WritePropertyName("created_by_user_id");
				writer.WriteValue(CreatedByUserIdValue);
			}
			if (@object.CustomFilterValuesJson != null)
			{
				writer.WritePropertyName("CustomFilterValuesJson");
				writer.WriteValue(@object.CustomFilterValuesJson);
			}
			if (@object.DateRaised is var DateRaisedValue)
			{
				writer.WritePropertyName("date_raised");
				writer.WriteValue(DateRaisedValue);
			}
			if (@object.Description != null)
			{
				writer.WritePropertyName("Description");
				writer.WriteValue(@object.Description);
			}
			if (@object.Guid is var GuidValue)
			{
				// Guid is stored under the key dotnet_guid, and HandleProperty parses it back with
				// the Guid string constructor.
				writer.WritePropertyName("dotnet_guid");
				writer.WriteValue(GuidValue);
			}
			if (@object.Id is var IdValue)
			{
				writer.WritePropertyName("id");
				writer.WriteValue(IdValue);
			}
			if (@object.ImageAssociations != null)
			{
				writer.WritePropertyName("image_associations");
				// Nested entities are written by the ImageAssociation serializer singleton, so
				// their key layout is defined there.
				SerializeEntityContainerToWriter<ImageAssociation>(writer, @object.ImageAssociations, ImageAssociationJsonSerializer.Instance);
			}
			if (@object.IsDeleted is var IsDeletedValue)
			{
				writer.WritePropertyName("IsDeleted");
				writer.WriteValue(IsDeletedValue);
			}
			if (@object.LockVersion is var LockVersionValue)
			{
				writer.WritePropertyName("lock_version");
				writer.WriteValue(LockVersionValue);
			}
			if (@object.Name != null)
			{
				writer.WritePropertyName("name");
				writer.WriteValue(@object.Name);
			}
			if (@object.OwnedByUserId is var OwnedByUserIdValue)
			{
				writer.WritePropertyName("owned_by_user_id");
				writer.WriteValue(OwnedByUserIdValue);
			}
			if (@object.ProjectId is var ProjectIdValue)
			{
				writer.WritePropertyName("project_id");
				writer.WriteValue(ProjectIdValue);
			}
			if (@object.Sections != null)
			{
				writer.WritePropertyName("form_sections");
				SerializeEntityContainerToWriter<FormSection>(writer, @object.Sections, FormSectionJsonSerializer.Instance);
			}
			if (@object.SequenceNumber is var SequenceNumberValue)
			{
				// Nullable members are left out entirely when they have no value, instead of being
				// written as a JSON null.
				if (SequenceNumberValue.HasValue == true)
				{
					writer.WritePropertyName("sequence_number");
					writer.WriteValue(SequenceNumberValue);
				}
			}
			if (@object.Status is var StatusValue)
			{
				writer.WritePropertyName("status");
				writer.WriteValue((int)StatusValue);
			}
			if (@object.TemplateId is var TemplateIdValue)
			{
				writer.WritePropertyName("template_id");
				writer.WriteValue(TemplateIdValue);
			}
			if (@object.TransactionIds != null)
			{
				writer.WritePropertyName("TransactionIds");
				// Id lists are written as plain JSON arrays of integers, one WriteValue per item.
				SerializeContainerToWriter<int>(writer, @object.TransactionIds, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}
			if (@object.Type != null)
			{
				writer.WritePropertyName("type");
				writer.WriteValue(@object.Type);
			}
			if (@object.UnsubmittedId is var UnsubmittedIdValue)
			{
				if (UnsubmittedIdValue.HasValue == true)
				{
					writer.WritePropertyName("UnsubmittedId");
					writer.WriteValue(UnsubmittedIdValue);
				}
			}
			if (@object.UnsubmittedTransactionIds != null)
			{
				writer.WritePropertyName("UnsubmittedTransactionIds");
				SerializeContainerToWriter<int>(writer, @object.UnsubmittedTransactionIds, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}
			if (@object.UpdatedAt is var UpdatedAtValue)
			{
				writer.WritePropertyName("updated_at");
				GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, UpdatedAtValue, null);
			}
			if (@object.WbsItemDescription != null)
			{
				writer.WritePropertyName("wbs_item_description");
				writer.WriteValue(@object.WbsItemDescription);
			}
			if (@object.WbsItemId is var WbsItemIdValue)
			{
				if (WbsItemIdValue.HasValue == true)
				{
					writer.WritePropertyName("wbs_item_id");
					writer.WriteValue(WbsItemIdValue);
				}
			}
			if (@object.WbsItemNumber != null)
			{
				writer.WritePropertyName("wbs_item_number");
				writer.WriteValue(@object.WbsItemNumber);
			}
			if (@object.WbsProjectId is var WbsProjectIdValue)
			{
				if (WbsProjectIdValue.HasValue == true)
				{
					writer.WritePropertyName("wbs_project_id");
					writer.WriteValue(WbsProjectIdValue);
				}
			}
			writer.WriteEndObject();
		}
		/// <summary>
		/// Called once per property name. Keys must match those written in SerializeToWriter
		/// exactly, including the mix of PascalCase keys such as IsDeleted and snake_case keys such
		/// as lock_version. Unknown keys fall through to the default case.
		/// </summary>
		protected override void HandleProperty(ApeAction target, JsonReader reader, string propertyName)
		{
			switch (propertyName)
			{
				case "ActionType":
				{
					target.ActionType = reader.ReadAsString();
					break;
				}
				case "client_created_at":
				{
					// Steps from the property name onto the value token so the converter can read
					// it, then advances once more after the value. Every converter and container
					// case here ends with that extra Read.
					reader.Read();
					target.ClientCreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
					reader.Read();
					break;
				}
				case "client_updated_at":
				{
					reader.Read();
					target.ClientUpdatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
					reader.Read();
					break;
				}
				case "closed_reason":
				{
					// If the token test fails, ReadAsString fetches the value and Enum.Parse
					// accepts either a member name or a numeric string. The integer written by
					// SerializeToWriter, returned by ReadAsString as for example "2", therefore
					// still maps back to the member with value 2.
					target.ClosedReason = reader.TokenType == JsonToken.Integer ? (ClosedReason)reader.ReadAsInt32().GetValueOrDefault() : (ClosedReason)System.Enum.Parse(typeof(ClosedReason), reader.ReadAsString());
					break;
				}
				case "company_id":
				{
					reader.Read();
					// The as cast yields null when the converter returns something other than an
					// EntityReference.
					target.CompanyId = EntityReferenceConverter.Instance.ReadJson(reader, null, null, null) as EntityReference;
					reader.Read();
					break;
				}
				case "created_at":
				{
					reader.Read();
					target.CreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
					reader.Read();
					break;
				}
				case "created_by_user_id":
				{
					// A JSON null becomes 0 through GetValueOrDefault. The same applies to the
					// other non-nullable ints, to IsDeleted (false) and to date_raised (default
					// DateTime).
					target.CreatedByUserId = reader.ReadAsInt32().GetValueOrDefault();
					break;
				}
				case "CustomFilterValuesJson":
				{
					target.CustomFilterValuesJson = reader.ReadAsString();
					break;
				}
				case "date_raised":
				{
					target.DateRaised = reader.ReadAsDateTime().GetValueOrDefault();
					break;
				}
				case "Description":
				{
					target.Description = reader.ReadAsString();
					break;
				}
				case "dotnet_guid":
				{
					// The Guid constructor throws if the string is null or not in a Guid format.
					target.Guid = new Guid(reader.ReadAsString());
					break;
				}
				case "id":
				{
					target.Id = reader.ReadAsInt32().GetValueOrDefault();
					break;
				}
				case "image_associations":
				{
					// Fills the container already held in ImageAssociations; no new container is
					// created here, unlike the id lists below.
					HandleEntityContainer<ImageAssociation>(target.ImageAssociations, reader, ImageAssociationJsonSerializer.Instance);
					reader.Read();
					break;
				}
				case "IsDeleted":
				{
					target.IsDeleted = reader.ReadAsBoolean().GetValueOrDefault();
					break;
				}
				case "lock_version":
				{
					target.LockVersion = reader.ReadAsInt32().GetValueOrDefault();
					break;
				}
				case "name":
				{
					target.Name = reader.ReadAsString();
					break;
				}
				case "owned_by_user_id":
				{
					target.OwnedByUserId = reader.ReadAsInt32().GetValueOrDefault();
					break;
				}
				case "project_id":
				{
					target.ProjectId = reader.ReadAsInt32().GetValueOrDefault();
					break;
				}
				case "form_sections":
				{
					HandleEntityContainer<FormSection>(target.Sections, reader, FormSectionJsonSerializer.Instance);
					reader.Read();
					break;
				}
				case "sequence_number":
				{
					// Kept nullable, so a JSON null stays null and is left out again on the next
					// serialize.
					target.SequenceNumber = reader.ReadAsInt32();
					break;
				}
				case "status":
				{
					target.Status = reader.TokenType == JsonToken.Integer ? (ApeActionStatus)reader.ReadAsInt32().GetValueOrDefault() : (ApeActionStatus)System.Enum.Parse(typeof(ApeActionStatus), reader.ReadAsString());
					break;
				}
				case "template_id":
				{
					target.TemplateId = reader.ReadAsInt32().GetValueOrDefault();
					break;
				}
				case "TransactionIds":
				{
					// The list is created only when missing, and HandleContainer appends to it.
					// Reading into an object that already has ids therefore adds to them rather
					// than replacing them.
					target.TransactionIds = target.TransactionIds ?? new System.Collections.Generic.List<int>();
					// Elements that are not integers are stored as 0; for example, [3, "x", 5]
					// becomes 3, 0, 5.
					HandleContainer(reader, (readerState) => target.TransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(int)));
					break;
				}
				case "type":
				{
					target.Type = reader.ReadAsString();
					break;
				}
				case "UnsubmittedId":
				{
					target.UnsubmittedId = reader.ReadAsInt32();
					break;
				}
				case "UnsubmittedTransactionIds":
				{
					target.UnsubmittedTransactionIds = target.UnsubmittedTransactionIds ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, (readerState) => target.UnsubmittedTransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(int)));
					break;
				}
				case "updated_at":
				{
					reader.Read();
					target.UpdatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
					reader.Read();
					break;
				}
				case "wbs_item_description":
				{
					target.WbsItemDescription = reader.ReadAsString();
					break;
				}
				case "wbs_item_id":
				{
					target.WbsItemId = reader.ReadAsInt32();
					break;
				}
				case "wbs_item_number":
				{
					target.WbsItemNumber = reader.ReadAsString();
					break;
				}
				case "wbs_project_id":
				{
					target.WbsProjectId = reader.ReadAsInt32();
					break;
				}
				default:
				{
					// Unknown keys only advance the reader one token and assign nothing.
					reader.Read();
					break;
				}
			}
		}
	}
}

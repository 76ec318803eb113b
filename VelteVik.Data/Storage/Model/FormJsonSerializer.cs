/*
 * Writes a form to JSON and reads it back key by key, including its nested image associations and
 * sections, which go to the Instance objects of their own serializers. SerializeToWriter emits
 * only non-null properties: enums are written as their integer values, timestamps through
 * TIsoDateTimeConverter, and id lists through a callback per item. HandleProperty assigns scalar
 * values directly and fills the nested collections with HandleEntityContainer on the target's
 * existing collections. It creates the transaction id lists only when they are null. Several keys
 * differ from the property names, notably approval_approver_id, approval_requester_id, dotnet_guid
 * and form_sections, and both methods must keep using the same strings.
 */
namespace VelteVik.Data.Storage.Model
{
    public class FormJsonSerializer : BaseJsonSerializer<Form>
    {
        /// <summary>
        /// Shared instance that callers use instead of creating new ones.
        /// </summary>
        public static FormJsonSerializer Instance { get; } = new FormJsonSerializer();

        public override void SerializeToWriter(Newtonsoft.Json.JsonWriter writer, Form @object)
        {
            writer.WriteStartObject();

            if (@object.ApprovalApproverUserId != null)
            {
                // The key drops the word User from the property name, and the reader expects
                // approval_approver_id exactly.
                writer.WritePropertyName("approval_approver_id");
                writer.WriteValue(@object.ApprovalApproverUserId);
            }

            if (@object.ApprovalRequesterUserId != null)
            {
                writer.WritePropertyName("approval_requester_id");
                writer.WriteValue(@object.ApprovalRequesterUserId);
            }

            if (@object.ApprovalStatus != null)
            {
                writer.WritePropertyName("approval_status");
                // The approval status is written as a plain string, unlike Status and
                // ClosedReason, which are written as enum values.
                writer.WriteValue(@object.ApprovalStatus);
            }

            if (@object.ClientCreatedAt != null)
            {
                writer.WritePropertyName("client_created_at");
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.ClientCreatedAt, null);
            }

            if (@object.ClientUpdatedAt != null)
            {
                writer.WritePropertyName("client_updated_at");
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.ClientUpdatedAt, null);
            }

            if (@object.ClosedReason != null)
            {
                writer.WritePropertyName("closed_reason");
                // Written as the enum's underlying integer: a member with value 2 is stored as 2,
                // not by name. Renumbering the enum would therefore change what stored data means.
                writer.WriteValue((int)@object.ClosedReason);
            }

            if (@object.CreatedAt != null)
            {
                writer.WritePropertyName("created_at");
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            }

            if (@object.CreatedByUserId != null)
            {
                writer.WritePropertyName("created_by_user_id");
                writer.WriteValue(@object.CreatedByUserId);
            }

            if (@object.CustomFilterValuesJson != null)
            {
                writer.WritePropertyName("CustomFilterValuesJson");
                // The value is written as one string, so any JSON inside it is stored as escaped
                // text, not as a nested object.
                writer.WriteValue(@object.CustomFilterValuesJson);
            }

            if (@object.DateRaised != null)
            {
                writer.WritePropertyName("date_raised");
                // Unlike the other timestamps, this one uses the writer's own date handling
                // instead of TIsoDateTimeConverter, and it is read back with ReadAsDateTime.
                writer.WriteValue(@object.DateRaised);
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

            if (@object.ImageAssociations != null)
            {
                writer.WritePropertyName("image_associations");
                // Each association is written by ImageAssociationJsonSerializer, so its keys are
                // defined there, not here.
                SerializeEntityContainerToWriter(writer, @object.ImageAssociations, global::VelteVik.Data.Storage.Model.ImageAssociationJsonSerializer.Instance);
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

            if (@object.OwnedByUserId != null)
            {
                writer.WritePropertyName("owned_by_user_id");
                writer.WriteValue(@object.OwnedByUserId);
            }

            if (@object.ProjectId != null)
            {
                writer.WritePropertyName("project_id");
                writer.WriteValue(@object.ProjectId);
            }

            if (@object.Sections != null)
            {
                writer.WritePropertyName("form_sections");
                // Sections go under form_sections, and each one is handed to
                // FormSectionJsonSerializer, which in turn writes that section's fields.
                SerializeEntityContainerToWriter(writer, @object.Sections, global::VelteVik.Data.Storage.Model.FormSectionJsonSerializer.Instance);
            }

            if (@object.SequenceNumber != null)
            {
                writer.WritePropertyName("sequence_number");
                writer.WriteValue(@object.SequenceNumber);
            }

            if (@object.Status != null)
            {
                writer.WritePropertyName("status");
                // Status is also written as its integer value.
                writer.WriteValue((int)@object.Status);
            }

            if (@object.TemplateId != null)
            {
                writer.WritePropertyName("template_id");
                writer.WriteValue(@object.TemplateId);
            }

            if (@object.TransactionIds != null)
            {
                writer.WritePropertyName("TransactionIds");
                // Both id lists are written only when non-null, and an empty list still produces
                // an empty container.
                SerializeContainerToWriter(writer, @object.TransactionIds, (writer2, item) => writer2.WriteValue(item));
            }

            if (@object.Type != null)
            {
                writer.WritePropertyName("type");
                writer.WriteValue(@object.Type);
            }

            if (@object.UnsubmittedId != null)
            {
                writer.WritePropertyName("UnsubmittedId");
                writer.WriteValue(@object.UnsubmittedId);
            }

            if (@object.UnsubmittedTransactionIds != null)
            {
                writer.WritePropertyName("UnsubmittedTransactionIds");
                SerializeContainerToWriter(writer, @object.UnsubmittedTransactionIds, (writer2, item) => writer2.WriteValue(item));
            }

            if (@object.UpdatedAt != null)
            {
                writer.WritePropertyName("updated_at");
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
            }

            if (@object.WbsItemDescription != null)
            {
                writer.WritePropertyName("wbs_item_description");
                // The WBS description, number and ids each have their own null check, so any of
                // them can be written without the others.
                writer.WriteValue(@object.WbsItemDescription);
            }

            if (@object.WbsItemId != null)
            {
                writer.WritePropertyName("wbs_item_id");
                writer.WriteValue(@object.WbsItemId);
            }

            if (@object.WbsItemNumber != null)
            {
                writer.WritePropertyName("wbs_item_number");
                writer.WriteValue(@object.WbsItemNumber);
            }

            if (@object.WbsProjectId != null)
            {
                writer.WritePropertyName("wbs_project_id");
                writer.WriteValue(@object.WbsProjectId);
            }

            writer.WriteEndObject();
        }

        protected override void HandleProperty(global::VelteVik.Data.Storage.Model.Form target, Newtonsoft.Json.JsonReader reader, string propertyName)
        {
            switch (propertyName)
            {
                case "approval_approver_id":
                    // A null approver id is kept as null, not coalesced to 0, and the same holds
                    // for the requester id below.
                    target.ApprovalApproverUserId = reader.ReadAsInt32();
                    break;

                case "approval_requester_id":
                    target.ApprovalRequesterUserId = reader.ReadAsInt32();
                    break;

                case "approval_status":
                    target.ApprovalStatus = reader.ReadAsString();
                    break;

                case "client_created_at":
                    reader.Read();
                    // Here both client timestamps use the non-nullable cast, so each expects the
                    // converter to return a value. FileJsonSerializer, by contrast, accepts null
                    // for them.
                    target.ClientCreatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
                    reader.Read();
                    break;

                case "client_updated_at":
                    reader.Read();
                    target.ClientUpdatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
                    reader.Read();
                    break;

                case "closed_reason":
                    target.ClosedReason = reader.TokenType == Newtonsoft.Json.JsonToken.Integer ? (global::VelteVik.Data.Storage.Model.ClosedReason)(reader.ReadAsInt32() ?? default(int)) : (global::VelteVik.Data.Storage.Model.ClosedReason)System.Enum.Parse(typeof(VelteVik.Data.Storage.Model.ClosedReason), reader.ReadAsString());
                    break;

                case "created_at":
                    reader.Read();
                    target.CreatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
                    reader.Read();
                    break;

                case "created_by_user_id":
                    // A null created_by_user_id becomes 0.
                    target.CreatedByUserId = reader.ReadAsInt32() ?? default(int);
                    break;

                case "CustomFilterValuesJson":
                    target.CustomFilterValuesJson = reader.ReadAsString();
                    break;

                case "date_raised":
                    // A null date_raised becomes default(DateTime), which is DateTime.MinValue.
                    target.DateRaised = reader.ReadAsDateTime() ?? default(System.DateTime);
                    break;

                case "dotnet_guid":
                    // Guid.Parse throws on a null or malformed string, so a bad dotnet_guid stops
                    // the read.
                    target.Guid = System.Guid.Parse(reader.ReadAsString());
                    break;

                case "id":
                    target.Id = reader.ReadAsInt32() ?? default(int);
                    break;

                case "image_associations":
                    // The parsed associations go into the target's existing collection, which this
                    // call does not create. The Read afterwards steps past the container.
                    HandleEntityContainer(target.ImageAssociations, reader, global::VelteVik.Data.Storage.Model.ImageAssociationJsonSerializer.Instance);
                    reader.Read();
                    break;

                case "IsDeleted":
                    target.IsDeleted = reader.ReadAsBoolean() ?? default(bool);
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

                case "form_sections":
                    // Same pattern for sections, through FormSectionJsonSerializer, which fills
                    // each section's fields in turn.
                    HandleEntityContainer(target.Sections, reader, global::VelteVik.Data.Storage.Model.FormSectionJsonSerializer.Instance);
                    reader.Read();
                    break;

                case "sequence_number":
                    // A null sequence_number stays null rather than becoming 0.
                    target.SequenceNumber = reader.ReadAsInt32();
                    break;

                case "status":
                    target.Status = reader.TokenType == Newtonsoft.Json.JsonToken.Integer ? (global::VelteVik.Data.Storage.Model.FormStatus)(reader.ReadAsInt32() ?? default(int)) : (global::VelteVik.Data.Storage.Model.FormStatus)System.Enum.Parse(typeof(VelteVik.Data.Storage.Model.FormStatus), reader.ReadAsString());
                    break;

                case "template_id":
                    target.TemplateId = reader.ReadAsInt32() ?? default(int);
                    break;

                case "TransactionIds":
                    // The list is created only when it is null; otherwise new ids are appended to
                    // what is already there.
                    target.TransactionIds = target.TransactionIds ?? new System.Collections.Generic.List<int>();
                    // Integer tokens are converted with Convert.ToInt32, and any other token adds
                    // 0. For example, the string "7" adds 0, not 7.
                    HandleContainer(reader, readerState => target.TransactionIds.Add(readerState.TokenType == Newtonsoft.Json.JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int)));
                    break;

                case "type":
                    target.Type = reader.ReadAsString();
                    break;

                case "UnsubmittedId":
                    target.UnsubmittedId = reader.ReadAsInt32();
                    break;

                case "UnsubmittedTransactionIds":
                    target.UnsubmittedTransactionIds = target.UnsubmittedTransactionIds ?? new System.Collections.Generic.List<int>();
                    // Same handling for unsubmitted ids; duplicates are not removed.
                    HandleContainer(reader, readerState => target.UnsubmittedTransactionIds.Add(readerState.TokenType == Newtonsoft.Json.JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int)));
                    break;

                case "updated_at":
                    reader.Read();
                    target.UpdatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
                    reader.Read();
                    break;

                case "wbs_item_description":
                    target.WbsItemDescription = reader.ReadAsString();
                    break;

                case "wbs_item_id":
                    target.WbsItemId = reader.ReadAsInt32();
                    break;

                case "wbs_item_number":
                    // The WBS item number is read as a string, while the WBS ids are read as
                    // nullable integers.
                    target.WbsItemNumber = reader.ReadAsString();
                    break;

                case "wbs_project_id":
                    // A null wbs_project_id is kept as null.
                    target.WbsProjectId = reader.ReadAsInt32();
                    break;

                default:
                    // Skips the value of an unknown key by advancing one token.
                    reader.Read();
                    break;
            }
        }
    }
}

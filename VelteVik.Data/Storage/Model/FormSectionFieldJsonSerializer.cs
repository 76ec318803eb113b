/*
 * Converts a FormSectionField to and from a JSON object. It carries the same keys as the base
 * field plus field_value_rows, a list of rows written and read through
 * FormSectionFieldRowJsonSerializer. That serializer in turn hands each row's column_values to
 * FormSectionFieldRowFieldJsonSerializer, so one field nests rows, and the rows nest cell fields.
 * Writing skips null properties. Reading dispatches on the key name and writes into the target it
 * is given, so a key absent from the JSON leaves that property untouched.
 */
using System;
using VelteVik.Data;

namespace VelteVik.Data.Storage.Model {
    public class FormSectionFieldJsonSerializer: BaseJsonSerializer<FormSectionField>
    {

        /// <summary>
        /// Emits the object from start to end brace in one call. Every property has its own null
        /// check, so an object with only Id and Value set produces just {"id":…,"value":…}.
        /// </summary>
        public override void SerializeToWriter(Newtonsoft.Json.JsonWriter writer, FormSectionField @object) {
            writer.WriteStartObject();
            if(@object.ActionId != null) {
                writer.WritePropertyName("action_id");
                // The reference is written by the shared EntityReferenceConverter instance with no
                // serializer argument, not by a converter obtained from GetJsonConverter.
                VelteVik.Data.Storage.Model.EntityReferenceConverter.Instance.WriteJson(writer, @object.ActionId, null);
            }
            if(@object.CreatedAt != null) {
                writer.WritePropertyName("created_at");
                this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            }
            if(@object.FieldId != null) {
                writer.WritePropertyName("field_id");
                writer.WriteValue(@object.FieldId);
            }
            if(@object.FieldValueRows != null) {
                writer.WritePropertyName("field_value_rows");
                // The row list is written as a nested value. Each row passes through
                // FormSectionFieldRowJsonSerializer.Instance, which writes its own column_values
                // with FormSectionFieldRowFieldJsonSerializer.
                this.SerializeEntityContainerToWriter(writer, @object.FieldValueRows, VelteVik.Data.Storage.Model.FormSectionFieldRowJsonSerializer.Instance);
            }
            if(@object.FileAttachmentAssociations != null) {
                writer.WritePropertyName("file_attachment_associations");
                this.SerializeEntityContainerToWriter(writer, @object.FileAttachmentAssociations, VelteVik.Data.Storage.Model.FileAttachmentAssociationJsonSerializer.Instance);
            }
            if(@object.FormulaResultType != null) {
                writer.WritePropertyName("formula_result_type");
                writer.WriteValue(@object.FormulaResultType);
            }
            if(@object.Id != null) {
                writer.WritePropertyName("id");
                writer.WriteValue(@object.Id);
            }
            if(@object.InlineImageAssociations != null) {
                writer.WritePropertyName("inline_image_associations");
                this.SerializeEntityContainerToWriter(writer, @object.InlineImageAssociations, VelteVik.Data.Storage.Model.InlineImageAssociationJsonSerializer.Instance);
            }
            if(@object.JsonValue != null) {
                writer.WritePropertyName("json_value");
                this.GetJsonConverter(typeof(VelteVik.Common.RawJsonConverter)).WriteJson(writer, @object.JsonValue, null);
            }
            if(@object.LinkedBaseFormId != null) {
                writer.WritePropertyName("linked_base_form_id");
                VelteVik.Data.Storage.Model.EntityReferenceConverter.Instance.WriteJson(writer, @object.LinkedBaseFormId, null);
            }
            if(@object.SignatureFile != null) {
                writer.WritePropertyName("signature_file");
                // The signature file is written inline under signature_file by
                // FileJsonSerializer.SerializeToWriter, rather than as a separate id key.
                VelteVik.Data.Storage.Model.FileJsonSerializer.Instance.SerializeToWriter(writer, @object.SignatureFile);
            }
            if(@object.UpdatedAt != null) {
                writer.WritePropertyName("updated_at");
                this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
            }
            if(@object.UserId != null) {
                writer.WritePropertyName("user_id");
                writer.WriteValue(@object.UserId);
            }
            if(@object.Value != null) {
                writer.WritePropertyName("value");
                writer.WriteValue(@object.Value);
            }
            writer.WriteEndObject();
        }

        /// <summary>
        /// Fills one property of target from the JSON value under propertyName. Cases that go
        /// through a converter first move the reader from the name onto the value with Read. The
        /// integer and string cases instead let ReadAsInt32 or ReadAsString do that move
        /// themselves.
        /// </summary>
        protected override void HandleProperty(FormSectionField target, Newtonsoft.Json.JsonReader reader, string propertyName) {
            switch (propertyName) {
                    case "action_id":
                    
                        reader.Read();
                        // The as cast turns a converter result of any other type into null instead
                        // of throwing, so a mismatched value leaves ActionId null.
                        target.ActionId = VelteVik.Data.Storage.Model.EntityReferenceConverter.Instance.ReadJson(reader, null, null, null) as VelteVik.Data.Storage.Model.EntityReference;
                        reader.Read();
                        break;
                    case "created_at":
                    
                        reader.Read();
                        target.CreatedAt = (DateTimeOffset)this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                        reader.Read();
                        break;
                    case "field_id":
                    
                        target.FieldId = reader.ReadAsInt32() ?? 0;
                        break;
                    case "field_value_rows":
                    
                        // Because only the existing FieldValueRows container is passed, the
                        // property is never replaced. The rows are read into the collection the
                        // field already holds, and the Read after it advances the reader once
                        // more.
                        this.HandleEntityContainer(target.FieldValueRows, reader, VelteVik.Data.Storage.Model.FormSectionFieldRowJsonSerializer.Instance);
                        reader.Read();
                        break;
                    case "file_attachment_associations":
                    
                        this.HandleEntityContainer(target.FileAttachmentAssociations, reader, VelteVik.Data.Storage.Model.FileAttachmentAssociationJsonSerializer.Instance);
                        reader.Read();
                        break;
                    case "formula_result_type":
                    
                        target.FormulaResultType = reader.ReadAsInt32();
                        break;
                    case "id":
                    
                        // Id uses the same ?? 0 rule as field_id: "id": null stores 0, and "id":
                        // 42 stores 42.
                        target.Id = reader.ReadAsInt32() ?? 0;
                        break;
                    case "inline_image_associations":
                    
                        this.HandleEntityContainer(target.InlineImageAssociations, reader, VelteVik.Data.Storage.Model.InlineImageAssociationJsonSerializer.Instance);
                        reader.Read();
                        break;
                    case "json_value":
                    
                        reader.Read();
                        target.JsonValue = (string)this.GetJsonConverter(typeof(VelteVik.Common.RawJsonConverter)).ReadJson(reader, typeof(string), null, null);
                        reader.Read();
                        break;
                    case "linked_base_form_id":
                    
                        reader.Read();
                        target.LinkedBaseFormId = VelteVik.Data.Storage.Model.EntityReferenceConverter.Instance.ReadJson(reader, null, null, null) as VelteVik.Data.Storage.Model.EntityReference;
                        reader.Read();
                        break;
                    case "signature_file":
                    
                        // FileJsonSerializer.Deserialize receives the reader while it still sits
                        // on the property name. Its result replaces SignatureFile outright, unlike
                        // the association lists, which are filled in place.
                        target.SignatureFile = VelteVik.Data.Storage.Model.FileJsonSerializer.Instance.Deserialize(reader);
                        reader.Read();
                        break;
                    case "updated_at":
                    
                        reader.Read();
                        target.UpdatedAt = (DateTimeOffset)this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                        reader.Read();
                        break;
                    case "user_id":
                    
                        // No fallback is applied here, so "user_id": null keeps UserId null. This
                        // differs from id and field_id, where null becomes 0.
                        target.UserId = reader.ReadAsInt32();
                        break;
                    case "value":
                    
                        target.Value = reader.ReadAsString();
                        break;
                    default:
                            // Unrecognised keys are passed over with one Read, which moves the
                            // reader onto their value.
                            reader.Read();
                            break;
            }
        }

        /// <summary>
        /// A single shared instance created when the type is initialized. The getter returns that
        /// same object on every call.
        /// </summary>
        public static FormSectionFieldJsonSerializer Instance { get; } = new FormSectionFieldJsonSerializer();
    }
}

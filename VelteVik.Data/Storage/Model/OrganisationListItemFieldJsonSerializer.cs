/*
 * Converts OrganisationListItemField objects to and from JSON, and is the serializer that
 * OrganisationListItemJsonSerializer uses for each entry of organisation_list_item_field_values.
 * Writing skips any reference or nullable member that is null and always writes the value-type
 * members, while reading dispatches on the property name and lets each case advance the reader.
 * Besides plain values, work is handed to other converters: EntityReferenceConverter for the two
 * reference ids, RawJsonConverter for json_value, TIsoDateTimeConverter for the timestamps and
 * FileJsonSerializer for the nested signature file.
 */
namespace VelteVik.Data.Storage.Model
{
    using Newtonsoft.Json;
    using VelteVik.Common;
    using System;
    using System.Collections.Generic;
    
    public class OrganisationListItemFieldJsonSerializer : BaseJsonSerializer<OrganisationListItemField>
    {
        
        public static OrganisationListItemFieldJsonSerializer Instance { get; } = new OrganisationListItemFieldJsonSerializer();
            
        public override void SerializeToWriter(JsonWriter writer, OrganisationListItemField @object)
        {
            writer.WriteStartObject();
            
            // ActionId is written only when it is not null; EntityReferenceConverter sets its JSON
            // shape, and the same converter reads it back.
            if (@object.ActionId != default(EntityReference))
            {
                writer.WritePropertyName("action_id");
                EntityReferenceConverter.Instance.WriteJson(writer, @object.ActionId, null);
            }
            
            writer.WritePropertyName("created_at");
            GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            
            writer.WritePropertyName("field_id");
            writer.WriteValue((int)@object.FieldId);
            
            // Nullable ints are compared against null, so a FormulaResultType of 0 is still
            // written and only a missing value is skipped; UserId below follows the same rule.
            if (@object.FormulaResultType != default(System.Nullable<Int32>))
            {
                writer.WritePropertyName("formula_result_type");
                writer.WriteValue(@object.FormulaResultType);
            }
            
            writer.WritePropertyName("id");
            writer.WriteValue((int)@object.Id);
            
            if (@object.JsonValue != default(string))
            {
                writer.WritePropertyName("json_value");
                // JsonValue goes through RawJsonConverter instead of WriteValue, so that converter
                // decides how the string appears in the output, and the same converter reads it
                // back.
                GetJsonConverter(typeof(RawJsonConverter)).WriteJson(writer, @object.JsonValue, null);
            }
            
            if (@object.LinkedBaseFormId != default(EntityReference))
            {
                writer.WritePropertyName("linked_base_form_id");
                EntityReferenceConverter.Instance.WriteJson(writer, @object.LinkedBaseFormId, null);
            }
            
            // The file is written inline by FileJsonSerializer, which has to write exactly one
            // value after this property name to keep the output valid.
            if (@object.SignatureFile != default(File))
            {
                writer.WritePropertyName("signature_file");
                FileJsonSerializer.Instance.SerializeToWriter(writer, @object.SignatureFile);
            }
            
            writer.WritePropertyName("updated_at");
            GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
            
            if (@object.UserId != default(System.Nullable<Int32>))
            {
                writer.WritePropertyName("user_id");
                writer.WriteValue(@object.UserId);
            }
            
            writer.WritePropertyName("uuid");
            writer.WriteValue((Guid)@object.Uuid);
            
            if (@object.Value != default(string))
            {
                writer.WritePropertyName("value");
                writer.WriteValue(@object.Value);
            }
            
            writer.WriteEndObject();
        }
        
        protected override void HandleProperty(OrganisationListItemField target, JsonReader reader, string propertyName)
        {
            switch (propertyName ?? "")
            {
                case "action_id":
                    reader.Read();
                    // After the reader moves onto the value token, the converter's result is cast
                    // with as, so anything other than an EntityReference leaves ActionId null
                    // instead of throwing.
                    target.ActionId = EntityReferenceConverter.Instance.ReadJson(reader, null, null, null) as EntityReference;
                    reader.Read();
                    break;
                
                case "created_at":
                    reader.Read();
                    target.CreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                    reader.Read();
                    break;
                
                case "field_id":
                    target.FieldId = reader.ReadAsInt32().GetValueOrDefault();
                    break;
                
                case "formula_result_type":
                    // No GetValueOrDefault is applied here, unlike FieldId and Id, so a JSON null
                    // keeps FormulaResultType null; this matches the write side, which omits it.
                    target.FormulaResultType = (System.Nullable<Int32>)reader.ReadAsInt32();
                    break;
                
                case "id":
                    target.Id = reader.ReadAsInt32().GetValueOrDefault();
                    break;
                
                case "json_value":
                    reader.Read();
                    // The reader is moved onto the value before RawJsonConverter reads it, and
                    // moved once more afterwards.
                    target.JsonValue = (string)GetJsonConverter(typeof(RawJsonConverter)).ReadJson(reader, typeof(string), null, null);
                    reader.Read();
                    break;
                
                case "linked_base_form_id":
                    reader.Read();
                    target.LinkedBaseFormId = EntityReferenceConverter.Instance.ReadJson(reader, null, null, null) as EntityReference;
                    reader.Read();
                    break;
                
                case "signature_file":
                    // Unlike the converter cases, the reader is not advanced first:
                    // FileJsonSerializer.Deserialize receives the reader still on the property
                    // name, and one Read follows.
                    target.SignatureFile = FileJsonSerializer.Instance.Deserialize(reader);
                    reader.Read();
                    break;
                
                case "updated_at":
                    reader.Read();
                    target.UpdatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                    reader.Read();
                    break;
                
                case "user_id":
                    // A JSON null keeps UserId null, mirroring the write side, which skips it when
                    // null.
                    target.UserId = (System.Nullable<Int32>)reader.ReadAsInt32();
                    break;
                
                case "uuid":
                    // Guid.Parse throws on a null or malformed uuid, which stops the reading of
                    // this field entry.
                    target.Uuid = Guid.Parse(reader.ReadAsString());
                    break;
                
                case "value":
                    target.Value = reader.ReadAsString();
                    break;
                
                default:
                    reader.Read();
                    break;
            }
        }
    }
}

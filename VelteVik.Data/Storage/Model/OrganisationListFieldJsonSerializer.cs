/*
 * Converts OrganisationListField objects to and from JSON with Newtonsoft.Json, one field at a
 * time. SerializeToWriter writes a single JSON object whose property names are the same strings
 * that HandleProperty switches on, so a name changed on one side must be changed on the other or
 * that value is lost on the next read. HandleProperty is handed one property name at a time, and
 * each case moves the reader forward itself to consume the value. Both sides send timestamps
 * through the TIsoDateTimeConverter that GetJsonConverter returns, so that converter sets their
 * text format.
 */
namespace VelteVik.Data.Storage.Model
{
    using Newtonsoft.Json;
    using VelteVik.Common;
    using System;
    using System.Linq;
    using System.Collections.Generic;
    
    public class OrganisationListFieldJsonSerializer : BaseJsonSerializer<OrganisationListField>
    {
        
        /// <summary>
        /// A single shared instance that callers can use instead of constructing the serializer.
        /// </summary>
        public static OrganisationListFieldJsonSerializer Instance { get; } = new OrganisationListFieldJsonSerializer();
            
        public override void SerializeToWriter(JsonWriter writer, OrganisationListField @object)
        {
            writer.WriteStartObject();
            
            writer.WritePropertyName("control_type");
            // Enums are written as their integer value, not their name, so stored JSON depends on
            // the numeric values of FieldBase.ControlTypes and FieldBase.FieldTypes.
            writer.WriteValue((int)@object.ControlType);
            
            writer.WritePropertyName("created_at");
            GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            
            // Null strings are left out entirely rather than written as JSON null; an empty string
            // is not null and is still written.
            if (@object.Details != default(string))
            {
                writer.WritePropertyName("details");
                writer.WriteValue(@object.Details);
            }
            
            if (@object.DisplayName != default(string))
            {
                writer.WritePropertyName("display_name");
                writer.WriteValue(@object.DisplayName);
            }
            
            writer.WritePropertyName("field_type");
            writer.WriteValue((int)@object.FieldType);
            
            writer.WritePropertyName("hidden");
            // Hidden, Mandatory and ReadOnly are always written, even when false.
            writer.WriteValue((bool)@object.Hidden);
            
            writer.WritePropertyName("id");
            writer.WriteValue((int)@object.Id);
            
            // ListItems is omitted when null, while an empty list is still passed to
            // SerializeContainerToWriter; the callback writes each element as a plain JSON value.
            if (@object.ListItems != null)
            {
                writer.WritePropertyName("list_items");
                SerializeContainerToWriter(writer, @object.ListItems, (writer2, item) =>
                {
                    writer2.WriteValue(item);
                });
            }
            
            writer.WritePropertyName("mandatory");
            writer.WriteValue((bool)@object.Mandatory);
            
            writer.WritePropertyName("order");
            writer.WriteValue((int)@object.Order);
            
            writer.WritePropertyName("read_only");
            writer.WriteValue((bool)@object.ReadOnly);
            
            writer.WritePropertyName("updated_at");
            GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
            
            writer.WritePropertyName("uuid");
            writer.WriteValue((Guid)@object.Uuid);
            
            writer.WriteEndObject();
        }
        
        protected override void HandleProperty(OrganisationListField target, JsonReader reader, string propertyName)
        {
            // A null property name becomes "" and so falls through to the default case.
            switch (propertyName ?? "")
            {
                case "control_type":
                    // The branch is chosen from reader.TokenType before any ReadAs call, so it
                    // depends on the token the reader is on when HandleProperty is called. The
                    // integer branch maps a JSON null to 0 through GetValueOrDefault, and
                    // Enum.Parse in the string branch throws on a null or a name that is not a
                    // member.
                    target.ControlType = reader.TokenType == JsonToken.Integer
                        ? (FieldBase.ControlTypes)reader.ReadAsInt32().GetValueOrDefault()
                        : (FieldBase.ControlTypes)Enum.Parse(typeof(FieldBase.ControlTypes), reader.ReadAsString());
                    break;
                
                case "created_at":
                    // The reader is moved onto the date token first so the converter reads the
                    // value itself, and the Read afterwards moves it one token further once the
                    // converter returns.
                    reader.Read();
                    target.CreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                    reader.Read();
                    break;
                
                case "details":
                    target.Details = reader.ReadAsString();
                    break;
                
                case "display_name":
                    target.DisplayName = reader.ReadAsString();
                    break;
                
                case "field_type":
                    target.FieldType = reader.TokenType == JsonToken.Integer
                        ? (FieldBase.FieldTypes)reader.ReadAsInt32().GetValueOrDefault()
                        : (FieldBase.FieldTypes)Enum.Parse(typeof(FieldBase.FieldTypes), reader.ReadAsString());
                    break;
                
                case "hidden":
                    // GetValueOrDefault turns a JSON null into false, so null and false cannot be
                    // told apart after reading.
                    target.Hidden = reader.ReadAsBoolean().GetValueOrDefault();
                    break;
                
                case "id":
                    target.Id = reader.ReadAsInt32().GetValueOrDefault();
                    break;
                
                case "list_items":
                    // An existing list is kept and appended to, so if list_items appears twice in
                    // one object both sets of items end up in it. Elements that are not strings
                    // are added as null because of the as cast.
                    target.ListItems = target.ListItems ?? new List<string>();
                    HandleContainer(reader, readerState =>
                    {
                        target.ListItems.Add(readerState.Value as string);
                    });
                    break;
                
                case "mandatory":
                    target.Mandatory = reader.ReadAsBoolean().GetValueOrDefault();
                    break;
                
                case "order":
                    target.Order = reader.ReadAsInt32().GetValueOrDefault();
                    break;
                
                case "read_only":
                    target.ReadOnly = reader.ReadAsBoolean().GetValueOrDefault();
                    break;
                
                case "updated_at":
                    reader.Read();
                    target.UpdatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                    reader.Read();
                    break;
                
                case "uuid":
                    // Guid.Parse throws if the value is null or is not a valid GUID, so a null
                    // uuid fails the read instead of leaving Uuid unset.
                    target.Uuid = Guid.Parse(reader.ReadAsString());
                    break;
                
                default:
                    // An unknown property name only advances the reader one token, onto its value.
                    reader.Read();
                    break;
            }
        }
    }
}

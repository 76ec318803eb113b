/*
 * Converts OrganisationListItem objects to and from JSON, including the field values each item
 * carries. The item's own scalar members are handled here. Each element of Values is written and
 * read through OrganisationListItemFieldJsonSerializer.Instance by way of the base class's
 * entity-container helpers, so that serializer sets the nested JSON shape. Both sides use
 * organisation_list_item_field_values as the JSON name for Values.
 */
namespace VelteVik.Data.Storage.Model
{
    using Newtonsoft.Json;
    using VelteVik.Common;
    using System;
    using System.Collections.Generic;
    
    public class OrganisationListItemJsonSerializer : BaseJsonSerializer<OrganisationListItem>
    {
        
        public static OrganisationListItemJsonSerializer Instance { get; } = new OrganisationListItemJsonSerializer();
            
        public override void SerializeToWriter(JsonWriter writer, OrganisationListItem @object)
        {
            writer.WriteStartObject();
            
            writer.WritePropertyName("created_at");
            GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            
            writer.WritePropertyName("id");
            writer.WriteValue((int)@object.Id);
            
            if (@object.Name != default(string))
            {
                writer.WritePropertyName("name");
                writer.WriteValue(@object.Name);
            }
            
            // SequenceNumber is omitted only when null; a value of 0 is still written.
            if (@object.SequenceNumber != default(System.Nullable<int>))
            {
                writer.WritePropertyName("sequence_number");
                writer.WriteValue((System.Nullable<int>)@object.SequenceNumber);
            }
            
            writer.WritePropertyName("updated_at");
            GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
            
            writer.WritePropertyName("uuid");
            writer.WriteValue((Guid)@object.Uuid);
            
            // Values is left out when null, while an empty collection is still passed to
            // SerializeEntityContainerToWriter.
            if (@object.Values != null)
            {
                writer.WritePropertyName("organisation_list_item_field_values");
                SerializeEntityContainerToWriter(writer, @object.Values, OrganisationListItemFieldJsonSerializer.Instance);
            }
            
            writer.WriteEndObject();
        }
        
        protected override void HandleProperty(OrganisationListItem target, JsonReader reader, string propertyName)
        {
            switch (propertyName ?? "")
            {
                case "created_at":
                    reader.Read();
                    target.CreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                    reader.Read();
                    break;
                
                case "id":
                    target.Id = reader.ReadAsInt32().GetValueOrDefault();
                    break;
                
                case "name":
                    target.Name = reader.ReadAsString();
                    break;
                
                case "sequence_number":
                    // A JSON null keeps SequenceNumber null, mirroring the write side, which skips
                    // it.
                    target.SequenceNumber = (System.Nullable<int>)reader.ReadAsInt32();
                    break;
                
                case "updated_at":
                    reader.Read();
                    target.UpdatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                    reader.Read();
                    break;
                
                case "uuid":
                    // Guid.Parse throws if uuid is null or malformed, which stops the reading of
                    // this item.
                    target.Uuid = Guid.Parse(reader.ReadAsString());
                    break;
                
                case "organisation_list_item_field_values":
                    // Entries are read into the collection that target.Values already holds, which
                    // is passed as is; unlike the list_items handling for OrganisationListField,
                    // no new collection is created here. One Read follows the container.
                    HandleEntityContainer(target.Values, reader, OrganisationListItemFieldJsonSerializer.Instance);
                    reader.Read();
                    break;
                
                default:
                    reader.Read();
                    break;
            }
        }
    }
}

/*
 * Converts ProjectListItem objects to and from JSON, and is the serializer that
 * ProjectListJsonSerializer uses for each element of project_list_items. It handles only
 * created_at, id, name and updated_at. Name is written only when not null, and both sides pass the
 * timestamps through TIsoDateTimeConverter.
 */
namespace VelteVik.Data.Storage.Model
{
    using Newtonsoft.Json;
    using VelteVik.Common;
    using System;
    using System.Collections.Generic;
    
    public class ProjectListItemJsonSerializer : BaseJsonSerializer<ProjectListItem>
    {
        
        public static ProjectListItemJsonSerializer Instance { get; } = new ProjectListItemJsonSerializer();
            
        public override void SerializeToWriter(JsonWriter writer, ProjectListItem @object)
        {
            writer.WriteStartObject();
            
            writer.WritePropertyName("created_at");
            GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            
            writer.WritePropertyName("id");
            writer.WriteValue((int)@object.Id);
            
            // A null Name is omitted; an empty string is still written.
            if (@object.Name != default(string))
            {
                writer.WritePropertyName("name");
                writer.WriteValue(@object.Name);
            }
            
            writer.WritePropertyName("updated_at");
            GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
            
            writer.WriteEndObject();
        }
        
        protected override void HandleProperty(ProjectListItem target, JsonReader reader, string propertyName)
        {
            switch (propertyName ?? "")
            {
                case "created_at":
                    // The reader is moved onto the date token before the converter reads it, then
                    // advanced once more after the converter returns.
                    reader.Read();
                    target.CreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                    reader.Read();
                    break;
                
                case "id":
                    // A JSON null id becomes 0 through GetValueOrDefault.
                    target.Id = reader.ReadAsInt32().GetValueOrDefault();
                    break;
                
                case "name":
                    target.Name = reader.ReadAsString();
                    break;
                
                case "updated_at":
                    reader.Read();
                    target.UpdatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                    reader.Read();
                    break;
                
                default:
                    // Any other property only moves the reader forward by one token.
                    reader.Read();
                    break;
            }
        }
    }
}

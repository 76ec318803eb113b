/*
 * Converts ProjectList objects to and from JSON, including their items and transaction id lists.
 * The list's own members are written and read here. Each element of Items goes through
 * ProjectListItemJsonSerializer.Instance by way of the base class's entity-container helpers. As
 * in ProjectJsonSerializer, IsDeleted, TransactionIds, UnsubmittedId and UnsubmittedTransactionIds
 * keep PascalCase names and Guid is stored as dotnet_guid. Reading matches those exact strings, so
 * both sides must stay in step.
 */
namespace VelteVik.Data.Storage.Model
{
    using Newtonsoft.Json;
    using VelteVik.Common;
    using System;
    using System.Collections.Generic;
    
    public class ProjectListJsonSerializer : BaseJsonSerializer<ProjectList>
    {
        public static ProjectListJsonSerializer Instance { get; } = new ProjectListJsonSerializer();
            
        public override void SerializeToWriter(JsonWriter writer, ProjectList @object)
        {
            writer.WriteStartObject();
            
            writer.WritePropertyName("created_at");
            GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            
            writer.WritePropertyName("dotnet_guid");
            writer.WriteValue((Guid)@object.Guid);
            
            writer.WritePropertyName("id");
            writer.WriteValue((int)@object.Id);
            
            writer.WritePropertyName("IsDeleted");
            writer.WriteValue((bool)@object.IsDeleted);
            
            // Items is skipped when null and written under project_list_items, out of alphabetical
            // order with the other names; order does not matter on read, which matches by name.
            if (@object.Items != null)
            {
                writer.WritePropertyName("project_list_items");
                SerializeEntityContainerToWriter(writer, @object.Items, ProjectListItemJsonSerializer.Instance);
            }
            
            writer.WritePropertyName("lock_version");
            writer.WriteValue((int)@object.LockVersion);
            
            writer.WritePropertyName("project_id");
            // ProjectId and StandardProjectListId are always written, so a 0 appears in the output
            // rather than being omitted.
            writer.WriteValue((int)@object.ProjectId);
            
            writer.WritePropertyName("standard_project_list_id");
            writer.WriteValue((int)@object.StandardProjectListId);
            
            // A null list is skipped while an empty one is still written, each id as a plain
            // integer.
            if(@object.TransactionIds != null)
            {
                writer.WritePropertyName("TransactionIds");
                SerializeContainerToWriter(writer, @object.TransactionIds, (writer2, item) =>
                {
                    writer2.WriteValue(item);
                });
            }
            
            // The check is against null, so 0 is written and only a missing UnsubmittedId is
            // skipped.
            if (@object.UnsubmittedId != default(System.Nullable<Int32>))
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
            GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
            
            writer.WriteEndObject();
        }
        
        protected override void HandleProperty(ProjectList target, JsonReader reader, string propertyName)
        {
            switch (propertyName ?? "")
            {
                case "created_at":
                    reader.Read();
                    target.CreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                    reader.Read();
                    break;
                
                case "dotnet_guid":
                    // Guid.Parse throws on a null or malformed dotnet_guid, which stops the read.
                    target.Guid = Guid.Parse(reader.ReadAsString());
                    break;
                
                case "id":
                    target.Id = reader.ReadAsInt32().GetValueOrDefault();
                    break;
                
                case "IsDeleted":
                    target.IsDeleted = reader.ReadAsBoolean().GetValueOrDefault();
                    break;
                
                case "project_list_items":
                    // Items are read into the collection that target.Items already holds, which is
                    // passed as is and not created here if null; one Read follows the container.
                    HandleEntityContainer(target.Items, reader, ProjectListItemJsonSerializer.Instance);
                    reader.Read();
                    break;
                
                case "lock_version":
                    target.LockVersion = reader.ReadAsInt32().GetValueOrDefault();
                    break;
                
                case "project_id":
                    target.ProjectId = reader.ReadAsInt32().GetValueOrDefault();
                    break;
                
                case "standard_project_list_id":
                    target.StandardProjectListId = reader.ReadAsInt32().GetValueOrDefault();
                    break;
                
                case "TransactionIds":
                    target.TransactionIds = target.TransactionIds ?? new List<int>();
                    HandleContainer(reader, readerState =>
                    {
                        // The existing list is appended to. Non-integer elements become 0, and
                        // integers outside the Int32 range make Convert.ToInt32 throw.
                        target.TransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(int));
                    });
                    break;
                
                case "UnsubmittedId":
                    // ReadAsInt32 already returns a nullable int, so a JSON null leaves
                    // UnsubmittedId null without a cast.
                    target.UnsubmittedId = reader.ReadAsInt32();
                    break;
                
                case "UnsubmittedTransactionIds":
                    target.UnsubmittedTransactionIds = target.UnsubmittedTransactionIds ?? new List<int>();
                    HandleContainer(reader, readerState =>
                    {
                        // Follows the same rules as TransactionIds: append to the existing list,
                        // with 0 for each non-integer element.
                        target.UnsubmittedTransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(int));
                    });
                    break;
                
                case "updated_at":
                    reader.Read();
                    // The reader is moved onto the date token first, then advanced once more after
                    // the converter returns.
                    target.UpdatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                    reader.Read();
                    break;
                
                default:
                    // An unknown property only advances the reader one token, onto its value.
                    reader.Read();
                    break;
            }
        }
    }
}

/*
 * Converts Project objects to and from JSON. Most properties use snake_case names, but IsDeleted,
 * TransactionIds, UnsubmittedId and UnsubmittedTransactionIds are written and matched in
 * PascalCase, and Guid is stored under dotnet_guid. Reading matches these exact, case-sensitive
 * strings, so both sides must change together. Value-type members are always written and null
 * strings and null nullables are skipped. The two id lists are written element by element through
 * SerializeContainerToWriter and read back through HandleContainer into List<int>.
 */
namespace VelteVik.Data.Storage.Model
{
    using Newtonsoft.Json;
    using VelteVik.Common;
    using System;
    using System.Collections.Generic;
    
    public class ProjectJsonSerializer : BaseJsonSerializer<Project>
    {
        
        public static ProjectJsonSerializer Instance { get; } = new ProjectJsonSerializer();
            
        public override void SerializeToWriter(JsonWriter writer, Project @object)
        {
            writer.WriteStartObject();
            
            writer.WritePropertyName("active");
            writer.WriteValue((bool)@object.Active);
            
            if (@object.Address != default(string))
            {
                writer.WritePropertyName("address");
                writer.WriteValue(@object.Address);
            }
            
            writer.WritePropertyName("created_at");
            GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            
            if (@object.Description != default(string))
            {
                writer.WritePropertyName("description");
                writer.WriteValue(@object.Description);
            }
            
            writer.WritePropertyName("dotnet_guid");
            writer.WriteValue((Guid)@object.Guid);
            
            writer.WritePropertyName("id");
            writer.WriteValue((int)@object.Id);
            
            // InheritWbsItems is compared with null, so false is still written and only a missing
            // value is skipped; reading keeps a JSON null as null.
            if (@object.InheritWbsItems != default(System.Nullable<Boolean>))
            {
                writer.WritePropertyName("inherit_wbs_items");
                writer.WriteValue(@object.InheritWbsItems);
            }
            
            // The read side matches "IsDeleted" exactly, in this PascalCase form.
            writer.WritePropertyName("IsDeleted");
            writer.WriteValue((bool)@object.IsDeleted);
            
            if (@object.JobNumber != default(string))
            {
                writer.WritePropertyName("job_number");
                writer.WriteValue(@object.JobNumber);
            }
            
            writer.WritePropertyName("lock_version");
            // LockVersion is always written, even when 0.
            writer.WriteValue((int)@object.LockVersion);
            
            if (@object.Name != default(string))
            {
                writer.WritePropertyName("name");
                writer.WriteValue(@object.Name);
            }
            
            // A null list is skipped while an empty list is still written; the callback writes
            // each id as a plain integer.
            if(@object.TransactionIds != null)
            {
                writer.WritePropertyName("TransactionIds");
                SerializeContainerToWriter(writer, @object.TransactionIds, (writer2, item) =>
                {
                    writer2.WriteValue(item);
                });
            }
            
            // Only a null UnsubmittedId is skipped; 0 is written.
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
        
        protected override void HandleProperty(Project target, JsonReader reader, string propertyName)
        {
            switch (propertyName ?? "")
            {
                case "active":
                    target.Active = reader.ReadAsBoolean().GetValueOrDefault();
                    break;
                
                case "address":
                    target.Address = reader.ReadAsString();
                    break;
                
                case "created_at":
                    reader.Read();
                    target.CreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                    reader.Read();
                    break;
                
                case "description":
                    target.Description = reader.ReadAsString();
                    break;
                
                case "dotnet_guid":
                    // Guid.Parse throws on a null or malformed dotnet_guid, so such input stops
                    // the read instead of leaving Guid empty.
                    target.Guid = Guid.Parse(reader.ReadAsString());
                    break;
                
                case "id":
                    target.Id = reader.ReadAsInt32().GetValueOrDefault();
                    break;
                
                case "inherit_wbs_items":
                    target.InheritWbsItems = (System.Nullable<Boolean>)reader.ReadAsBoolean();
                    break;
                
                case "IsDeleted":
                    // A JSON null becomes false through GetValueOrDefault.
                    target.IsDeleted = reader.ReadAsBoolean().GetValueOrDefault();
                    break;
                
                case "job_number":
                    target.JobNumber = reader.ReadAsString();
                    break;
                
                case "lock_version":
                    target.LockVersion = reader.ReadAsInt32().GetValueOrDefault();
                    break;
                
                case "name":
                    target.Name = reader.ReadAsString();
                    break;
                    
                case "TransactionIds":
                    // The existing list is reused, so ids are appended to any already present. The
                    // callback adds 0 for any element whose token is not an integer, so elements
                    // 5, "x", 7 give 5, 0, 7. An integer outside the Int32 range makes
                    // Convert.ToInt32 throw an OverflowException.
                    target.TransactionIds = target.TransactionIds ?? new List<int>();
                    HandleContainer(reader, readerState =>
                    {
                        target.TransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(int));
                    });
                    break;
                
                case "UnsubmittedId":
                    // A JSON null stays null here, unlike Id and LockVersion, where
                    // GetValueOrDefault turns null into 0.
                    target.UnsubmittedId = (System.Nullable<Int32>)reader.ReadAsInt32();
                    break;
                
                case "UnsubmittedTransactionIds":
                    // Follows the same rules as TransactionIds: append to the existing list, with
                    // 0 for each non-integer element.
                    target.UnsubmittedTransactionIds = target.UnsubmittedTransactionIds ?? new List<int>();
                    HandleContainer(reader, readerState =>
                    {
                        target.UnsubmittedTransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(int));
                    });
                    break;
                
                case "updated_at":
                    reader.Read();
                    // The reader is moved onto the date token before the converter reads it, then
                    // advanced once more.
                    target.UpdatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                    reader.Read();
                    break;
                
                default:
                    // An unmapped property only moves the reader one token, onto its value.
                    reader.Read();
                    break;
            }
        }
    }
}

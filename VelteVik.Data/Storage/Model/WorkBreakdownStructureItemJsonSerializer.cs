/*
 * Converts a WorkBreakdownStructureItem to and from a JSON object one property at a time.
 * SerializeToWriter writes the timestamps through the converter that GetJsonConverter returns for
 * TIsoDateTimeConverter, and writes the ids, the deleted flag and the lock version every time. It
 * omits name, number, order, UnsubmittedId and the two transaction-id lists when they are null.
 * HandleProperty sets the field named by each property it receives and skips unknown names.
 */
using Newtonsoft.Json;
using VelteVik.Common;
using VelteVik.Data.Storage.DbModel;
using System;
using System.Collections.Generic;

namespace VelteVik.Data.Storage.Model
{
  public class WorkBreakdownStructureItemJsonSerializer :
    BaseJsonSerializer<WorkBreakdownStructureItem>
  {
    public static WorkBreakdownStructureItemJsonSerializer Instance { get;  } =
      new WorkBreakdownStructureItemJsonSerializer();
    public override void SerializeToWriter(
      JsonWriter writer,
      WorkBreakdownStructureItem @object)
    {
      writer.WriteStartObject();
      writer.WritePropertyName("created_at");
      GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(
        writer, @object.CreatedAt, null);
      writer.WritePropertyName("dotnet_guid");
      writer.WriteValue(@object.Guid);
      writer.WritePropertyName("id");
      writer.WriteValue(@object.Id);
      writer.WritePropertyName("IsDeleted");
      writer.WriteValue(@object.IsDeleted);
      writer.WritePropertyName("lock_version");
      writer.WriteValue(@object.LockVersion);
      // default(string) is null, so only null strings are omitted; an empty name is written as "".
      if (@object.Name != default(string))
      {
        writer.WritePropertyName("name");
        writer.WriteValue(@object.Name);
      }
      if (@object.Number != default(string))
      {
        writer.WritePropertyName("number");
        writer.WriteValue(@object.Number);
      }
      // order is a string, so its value is written and read back as text with no numeric
      // conversion.
      if (@object.Order != default(string))
      {
        writer.WritePropertyName("order");
        writer.WriteValue(@object.Order);
      }
      writer.WritePropertyName("project_id");
      // project_id is written unconditionally, including when it is 0.
      writer.WriteValue(@object.ProjectId);
      if (@object.TransactionIds != default(List<int>))
      {
        writer.WritePropertyName("TransactionIds");
        SerializeContainerToWriter(
          writer, @object.TransactionIds, (writer2, item) =>
            writer2.WriteValue(item));
      }
      if (@object.UnsubmittedId != default(int?))
      {
        writer.WritePropertyName("UnsubmittedId");
        writer.WriteValue(@object.UnsubmittedId);
      }
      if (@object.UnsubmittedTransactionIds != default(List<int>))
      {
        writer.WritePropertyName("UnsubmittedTransactionIds");
        SerializeContainerToWriter(
          writer, @object.UnsubmittedTransactionIds, (writer2, item) =>
            writer2.WriteValue(item));
      }
      writer.WritePropertyName("updated_at");
      GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(
        writer, @object.UpdatedAt, null);
      writer.WriteEndObject();
    }
    protected override void HandleProperty(
      WorkBreakdownStructureItem target,
      JsonReader reader,
      string propertyName)
    {
      switch (propertyName)
      {
        case "created_at":
          // The reader is stepped onto the value before the converter reads it, and Read is called
          // again after the conversion.
          reader.Read();
          target.CreatedAt = (DateTimeOffset) GetJsonConverter(
            typeof(TIsoDateTimeConverter)).ReadJson(
              reader, typeof(DateTimeOffset), null, null);
          reader.Read();
          break;
        case "dotnet_guid":
          // Guid.Parse throws ArgumentNullException on null and FormatException on malformed text.
          target.Guid = Guid.Parse(reader.ReadAsString());
          break;
        case "id":
          target.Id = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "IsDeleted":
          target.IsDeleted = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "lock_version":
          // A null lock_version reads back as 0 through GetValueOrDefault.
          target.LockVersion = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "name":
          target.Name = (string) reader.ReadAsString();
          break;
        case "number":
          target.Number = (string) reader.ReadAsString();
          break;
        case "order":
          target.Order = (string) reader.ReadAsString();
          break;
        case "project_id":
          target.ProjectId = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "TransactionIds":
          // The existing list is reused, so a repeated property appends to it. Non-integer
          // elements are stored as 0, and out-of-range integers make Convert.ToInt32 throw
          // OverflowException. For example, [9, true] adds 9, 0.
          target.TransactionIds = target.TransactionIds ??
            new List<int>();
          HandleContainer(
            reader, readerState =>
              target.TransactionIds.Add(
                readerState.TokenType == JsonToken.Integer ?
                  Convert.ToInt32(readerState.Value) :
                  default));
          break;
        case "UnsubmittedId":
          // A JSON null stays null here rather than becoming 0.
          target.UnsubmittedId = (int?) reader.ReadAsInt32();
          break;
        case "UnsubmittedTransactionIds":
          target.UnsubmittedTransactionIds =
            target.UnsubmittedTransactionIds ??
              new List<int>();
          HandleContainer(
            reader, readerState =>
              target.UnsubmittedTransactionIds.Add(
                readerState.TokenType == JsonToken.Integer ?
                  Convert.ToInt32(readerState.Value) :
                  default));
          break;
        case "updated_at":
          reader.Read();
          target.UpdatedAt = (DateTimeOffset) GetJsonConverter(
            typeof(TIsoDateTimeConverter)).ReadJson(
              reader, typeof(DateTimeOffset), null, null);
          reader.Read();
          break;
        default:
          reader.Read(); // advance the reader to the value
          break;
      }
    }
  }
}

/*
 * Converts a UserDrawingEvent to and from a JSON object one property at a time. SerializeToWriter
 * writes the properties in a fixed order, writes dates through the converter that GetJsonConverter
 * returns for TIsoDateTimeConverter, and writes the event type as its integer value.
 * HandleProperty receives each property name and fills the matching field of target, turning JSON
 * nulls in numbers and flags into 0 or false. Names it does not know are skipped.
 */
using Newtonsoft.Json;
using VelteVik.Common;
using VelteVik.Data.Storage.DbModel;
using System;
using System.Collections.Generic;

namespace VelteVik.Data.Storage.Model
{
  public class UserDrawingEventJsonSerializer :
    BaseJsonSerializer<UserDrawingEvent>
  {
    public static UserDrawingEventJsonSerializer Instance { get; } =
      new UserDrawingEventJsonSerializer();
    public override void SerializeToWriter(
      JsonWriter writer,
      UserDrawingEvent @object)
    {
      writer.WriteStartObject();
      writer.WritePropertyName("created_at");
      GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(
        writer, @object.CreatedAt, null);
      writer.WritePropertyName("drawing_id");
      writer.WriteValue(@object.DrawingId);
      writer.WritePropertyName("event_type");
      writer.WriteValue((int) @object.EventType);
      writer.WritePropertyName("dotnet_guid");
      writer.WriteValue(@object.Guid);
      writer.WritePropertyName("id");
      writer.WriteValue(@object.Id);
      writer.WritePropertyName("IsDeleted");
      writer.WriteValue(@object.IsDeleted);
      writer.WritePropertyName("occurred_at");
      GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(
        writer, @object.OccurredAt, null);
      // Null strings and lists are omitted rather than written as null, so an empty list still
      // appears as [] and an empty string as "".
      if (@object.OpenedInApp != default(string))
      {
        writer.WritePropertyName("opened_in_app");
        writer.WriteValue(@object.OpenedInApp);
      }
      if (@object.TransactionIds != default(List<int>))
      {
        writer.WritePropertyName("TransactionIds");
        SerializeContainerToWriter(
          writer, @object.TransactionIds, (writer2, item) =>
            writer2.WriteValue(item));
      }
      // Only null is skipped, so an UnsubmittedId of 0 is still written.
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
      writer.WritePropertyName("user_id");
      writer.WriteValue(@object.UserId);
      writer.WriteEndObject();
    }
    protected override void HandleProperty(
      UserDrawingEvent target,
      JsonReader reader,
      string propertyName)
    {
      switch (propertyName)
      {
        case "created_at":
          // The date cases step onto the value with Read before handing it to the converter, then
          // call Read once more. The ReadAs cases advance and read in a single call instead.
          reader.Read();
          target.CreatedAt = (DateTimeOffset) GetJsonConverter(
            typeof(TIsoDateTimeConverter)).ReadJson(
              reader, typeof(DateTimeOffset), null, null);
          reader.Read();
          break;
        case "drawing_id":
          // GetValueOrDefault turns a JSON null into 0, so a null drawing_id reads the same as 0.
          target.DrawingId = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "event_type":
          // The branch is picked from the reader's current token before it advances. The string
          // branch relies on Enum.Parse, which accepts a member name or a numeric string such as
          // "2" and throws on anything else.
          target.EventType = reader.TokenType == JsonToken.Integer ?
            (UserDrawingEventType) reader.ReadAsInt32().GetValueOrDefault() :
            (UserDrawingEventType) Enum.Parse(
              typeof(UserDrawingEventType), reader.ReadAsString());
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
        case "occurred_at":
          reader.Read();
          target.OccurredAt = (DateTimeOffset) GetJsonConverter(
            typeof(TIsoDateTimeConverter)).ReadJson(
              reader, typeof(DateTimeOffset), null, null);
          reader.Read();
          break;
        case "opened_in_app":
          target.OpenedInApp = (string) reader.ReadAsString();
          break;
        case "TransactionIds":
          // An existing list is kept, so elements are appended to it. Any element that is not a
          // JSON integer is stored as 0, and Convert.ToInt32 throws OverflowException outside the
          // int range. For example, [4, null, 7] adds 4, 0, 7.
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
          // Unlike the other ids, a null here stays null and does not become 0.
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
        case "user_id":
          target.UserId = reader.ReadAsInt32().GetValueOrDefault();
          break;
        default:
          reader.Read(); // advance the reader to the value
          break;
      }
    }
  }
}

/*
 * Converts a UserProfileTemplateSelection to and from a JSON object holding four properties:
 * created_at, draft_template_id, id and updated_at. All four are written every time, with the
 * dates going through the converter that GetJsonConverter returns for TIsoDateTimeConverter.
 * HandleProperty fills one field per call, and any other name is skipped.
 */
using Newtonsoft.Json;
using VelteVik.Common;
using VelteVik.Data.Storage.DbModel;
using System;
using System.Collections.Generic;

namespace VelteVik.Data.Storage.Model
{
  public class UserProfileTemplateSelectionJsonSerializer :
    BaseJsonSerializer<UserProfileTemplateSelection>
  {
    public static UserProfileTemplateSelectionJsonSerializer Instance { get; } =
      new UserProfileTemplateSelectionJsonSerializer();
    public override void SerializeToWriter(
      JsonWriter writer,
      UserProfileTemplateSelection @object)
    {
      writer.WriteStartObject();
      writer.WritePropertyName("created_at");
      GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(
        writer, @object.CreatedAt, null);
      writer.WritePropertyName("draft_template_id");
      // draft_template_id and id are written even when 0, and they are read back with a JSON null
      // turned into 0.
      writer.WriteValue(@object.DraftTemplateId);
      writer.WritePropertyName("id");
      writer.WriteValue(@object.Id);
      writer.WritePropertyName("updated_at");
      GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(
        writer, @object.UpdatedAt, null);
      writer.WriteEndObject();
    }
    protected override void HandleProperty(
      UserProfileTemplateSelection target,
      JsonReader reader,
      string propertyName)
    {
      switch (propertyName)
      {
        case "created_at":
          // Read steps onto the value before the converter reads it, and the second Read follows
          // the conversion. This differs from the integer cases, where ReadAsInt32 advances and
          // reads in one call.
          reader.Read();
          target.CreatedAt = (DateTimeOffset) GetJsonConverter(
            typeof(TIsoDateTimeConverter)).ReadJson(
              reader, typeof(DateTimeOffset), null, null);
          reader.Read();
          break;
        case "draft_template_id":
          target.DraftTemplateId = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "id":
          target.Id = reader.ReadAsInt32().GetValueOrDefault();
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

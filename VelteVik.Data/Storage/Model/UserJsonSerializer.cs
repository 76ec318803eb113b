/*
 * Converts a User to and from a JSON object property by property. SerializeToWriter writes the
 * permission flags, timestamps, ids, lock version and user type unconditionally. It omits email,
 * name, name_to_use, time_zone, uuid, UnsubmittedId and the two transaction-id lists when they are
 * null. HandleProperty reads one named property per call into target. Because each call sets only
 * the field named by propertyName, fields whose names never arrive keep whatever target already
 * held.
 */
using Newtonsoft.Json;
using VelteVik.Common;
using VelteVik.Data.Storage.DbModel;
using System;
using System.Collections.Generic;

namespace VelteVik.Data.Storage.Model
{
  public class UserJsonSerializer : BaseJsonSerializer<User>
  {
    public static UserJsonSerializer Instance { get; } =
      new UserJsonSerializer();
    public override void SerializeToWriter(JsonWriter writer, User @object)
    {
      writer.WriteStartObject();
      // The eleven flags from active to confirmed are written unconditionally, so false is sent
      // explicitly rather than omitted.
      writer.WritePropertyName("active");
      writer.WriteValue(@object.Active);
      writer.WritePropertyName("can_create_projects");
      writer.WriteValue(@object.CanCreateProjects);
      writer.WritePropertyName("can_export");
      writer.WriteValue(@object.CanExport);
      writer.WritePropertyName("can_manage_all_projects");
      writer.WriteValue(@object.CanManageAllProjects);
      writer.WritePropertyName("can_manage_companies");
      writer.WriteValue(@object.CanManageCompanies);
      writer.WritePropertyName("can_manage_insights");
      writer.WriteValue(@object.CanManageInsights);
      writer.WritePropertyName("can_manage_organisation");
      writer.WriteValue(@object.CanManageOrganisation);
      writer.WritePropertyName("can_manage_templates");
      writer.WriteValue(@object.CanManageTemplates);
      writer.WritePropertyName("can_manage_users");
      writer.WriteValue(@object.CanManageUsers);
      writer.WritePropertyName("can_view_diagnostics");
      writer.WriteValue(@object.CanViewDiagnostics);
      writer.WritePropertyName("confirmed");
      writer.WriteValue(@object.Confirmed);
      writer.WritePropertyName("created_at");
      GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(
        writer, @object.CreatedAt, null);
      // default(string) is null, so only a null email is omitted. An empty email is written as "".
      if (@object.Email != default(string))
      {
        writer.WritePropertyName("email");
        writer.WriteValue(@object.Email);
      }
      writer.WritePropertyName("email_verified");
      writer.WriteValue(@object.EmailVerified);
      writer.WritePropertyName("dotnet_guid");
      writer.WriteValue(@object.Guid);
      writer.WritePropertyName("id");
      writer.WriteValue(@object.Id);
      writer.WritePropertyName("IsDeleted");
      writer.WriteValue(@object.IsDeleted);
      // lock_version is always written, including when it is 0.
      writer.WritePropertyName("lock_version");
      writer.WriteValue(@object.LockVersion);
      if (@object.Name != default(string))
      {
        writer.WritePropertyName("name");
        writer.WriteValue(@object.Name);
      }
      if (@object.NameToUse != default(string))
      {
        writer.WritePropertyName("name_to_use");
        writer.WriteValue(@object.NameToUse);
      }
      if (@object.TimeZone != default(string))
      {
        writer.WritePropertyName("time_zone");
        writer.WriteValue(@object.TimeZone);
      }
      if (@object.TransactionIds != default(List<int>))
      {
        writer.WritePropertyName("TransactionIds");
        SerializeContainerToWriter(
          writer, @object.TransactionIds, (writer2, item) =>
            writer2.WriteValue(item));
      }
      // Skipped only when null; an UnsubmittedId of 0 is written.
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
      writer.WritePropertyName("user_type");
      // The cast to int makes the JSON carry the enum's numeric value rather than its name.
      // HandleProperty accepts either form back.
      writer.WriteValue((int) @object.UserType);
      if (@object.Uuid != default(string))
      {
        writer.WritePropertyName("uuid");
        writer.WriteValue(@object.Uuid);
      }
      writer.WriteEndObject();
    }
    protected override void HandleProperty(
      User target, JsonReader reader, string propertyName)
    {
      switch (propertyName)
      {
        case "active":
          // ReadAsBoolean returns null for a JSON null, and GetValueOrDefault turns that into
          // false. The same holds for every flag below.
          target.Active = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "can_create_projects":
          target.CanCreateProjects = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "can_export":
          target.CanExport = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "can_manage_all_projects":
          target.CanManageAllProjects = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "can_manage_companies":
          target.CanManageCompanies = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "can_manage_insights":
          target.CanManageInsights = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "can_manage_organisation":
          target.CanManageOrganisation = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "can_manage_templates":
          target.CanManageTemplates = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "can_manage_users":
          target.CanManageUsers = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "can_view_diagnostics":
          target.CanViewDiagnostics = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "confirmed":
          target.Confirmed = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "created_at":
          // The reader is stepped onto the value with Read before the converter reads it, and Read
          // is called again after the conversion. This differs from the single-call ReadAs cases.
          reader.Read();
          target.CreatedAt = (DateTimeOffset) GetJsonConverter(
            typeof(TIsoDateTimeConverter)).ReadJson(
              reader, typeof(DateTimeOffset), null, null);
          reader.Read();
          break;
        case "email":
          // A JSON null leaves Email null, which SerializeToWriter then omits again.
          target.Email = (string) reader.ReadAsString();
          break;
        case "email_verified":
          target.EmailVerified = reader.ReadAsBoolean().GetValueOrDefault();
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
          // A null lock_version reads back as 0.
          target.LockVersion = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "name":
          target.Name = (string) reader.ReadAsString();
          break;
        case "name_to_use":
          target.NameToUse = (string) reader.ReadAsString();
          break;
        case "time_zone":
          target.TimeZone = (string) reader.ReadAsString();
          break;
        case "TransactionIds":
          // An existing list is reused, so elements are appended to it. Any non-integer element
          // becomes 0, and integers outside the int range make Convert.ToInt32 throw
          // OverflowException. For example, [1, "a", 2] adds 1, 0, 2.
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
          // The nullable cast keeps a JSON null as null instead of 0.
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
        case "user_type":
          // The branch depends on the reader's current token before it advances. The string branch
          // uses Enum.Parse, which takes a member name or a numeric string and throws on anything
          // else.
          target.UserType = reader.TokenType == JsonToken.Integer ?
            (UserType) reader.ReadAsInt32().GetValueOrDefault() :
            (UserType) Enum.Parse(typeof(UserType), reader.ReadAsString());
          break;
        case "uuid":
          target.Uuid = (string) reader.ReadAsString();
          break;
        default:
          reader.Read(); // advance the reader to the value
          break;
      }
    }
  }
}

/*
 * Reads and writes Transaction with Newtonsoft.Json by hand, mapping each property to a fixed
 * snake_case key in both directions. SerializeToWriter emits one object. While reading, the base
 * class calls HandleProperty once per key, and each case must move the reader onto the value
 * itself. TransactionsJsonSerializer reaches this class through the shared Instance for every list
 * element.
 */
using System;
using System.Collections.Generic;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.JsonValues;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VelteVik.Common;

namespace VelteVik.Data.Api
{
    public class TransactionJsonSerializer : BaseJsonSerializer<Transaction>
    {
        /// <summary>
        /// Null properties are left out of the object. Enums are written as their integer values,
        /// so a status read back from that integer becomes the same member.
        /// </summary>
        public override void SerializeToWriter(JsonWriter writer, Transaction @object)
        {
            writer.WriteStartObject();
            if (@object.ClientIpAddress != null) { writer.WritePropertyName("client_ip_address"); writer.WriteValue(@object.ClientIpAddress); }
            if (@object.ClientPlatformInfo != null) { writer.WritePropertyName("client_platform_info"); writer.WriteValue(@object.ClientPlatformInfo); }
            if (@object.Committed != null) { writer.WritePropertyName("committed"); writer.WriteValue(@object.Committed); }
            if (@object.CreatedAt != null) { writer.WritePropertyName("created_at"); writer.WriteValue(@object.CreatedAt); }
            if (@object.ErrorCode != null) { writer.WritePropertyName("error_code"); writer.WriteValue(@object.ErrorCode); }
            // ErrorInfo goes through the same RawJsonConverter that the Transaction attribute
            // names, so reading and writing use one format.
            if (@object.ErrorInfo != null) { writer.WritePropertyName("error_info"); GetJsonConverter(typeof(RawJsonConverter)).WriteJson(writer, @object.ErrorInfo, null); }
            if (@object.ErrorMessage != null) { writer.WritePropertyName("error"); writer.WriteValue(@object.ErrorMessage); }
            if (@object.Id != null) { writer.WritePropertyName("id"); writer.WriteValue(@object.Id); }
            if (@object.IsCore != null) { writer.WritePropertyName("core"); writer.WriteValue(@object.IsCore); }
            if (@object.NewsFeedMessage != null) { writer.WritePropertyName("news_feed_message"); writer.WriteValue(@object.NewsFeedMessage); }
            if (@object.ProjectId != null) { writer.WritePropertyName("project_id"); writer.WriteValue(@object.ProjectId); }
            if (@object.Status != null) { writer.WritePropertyName("status"); writer.WriteValue((int)@object.Status); }
            if (@object.SubmittedFromDevice != null) { writer.WritePropertyName("submitted_from_device"); writer.WriteValue(@object.SubmittedFromDevice); }
            if (@object.SubmitterTransactionId != null) { writer.WritePropertyName("submitter_transaction_id"); writer.WriteValue(@object.SubmitterTransactionId); }
            // The location object is serialized separately with default settings and inserted
            // unquoted through WriteRawValue.
            if (@object.TransactionLocation != null) { writer.WritePropertyName("location"); writer.WriteRawValue(JsonConvert.SerializeObject(@object.TransactionLocation)); }
            if (@object.TransactionType != null) { writer.WritePropertyName("transaction_type"); writer.WriteValue((int)@object.TransactionType); }
            if (@object.UpdatedAt != null) { writer.WritePropertyName("updated_at"); writer.WriteValue(@object.UpdatedAt); }
            if (@object.UserId != null) { writer.WritePropertyName("user_id"); writer.WriteValue(@object.UserId); }
            writer.WriteEndObject();
        }

        /// <summary>
        /// Each ReadAs call moves the reader from the key to its value. Because of
        /// GetValueOrDefault, a JSON null becomes 0, false or the default DateTimeOffset and
        /// overwrites the old value. Only project_id keeps null, because ProjectId is nullable.
        /// </summary>
        protected override void HandleProperty(Transaction target, JsonReader reader, string propertyName)
        {

            switch (propertyName)
            {
                case "client_ip_address": target.ClientIpAddress = reader.ReadAsString(); break;
                case "client_platform_info": target.ClientPlatformInfo = reader.ReadAsString(); break;
                case "committed": target.Committed = reader.ReadAsString(); break;
                case "created_at": target.CreatedAt = reader.ReadAsDateTimeOffset().GetValueOrDefault(); break;
                case "error_code": target.ErrorCode = reader.ReadAsInt32().GetValueOrDefault(); break;
                // The reader is stepped onto the value by hand for the converter, and the second
                // Read then moves it past that value.
                case "error_info": reader.Read(); target.ErrorInfo = (string)GetJsonConverter(typeof(RawJsonConverter)).ReadJson(reader, typeof(string), null, null); reader.Read(); break;
                case "error": target.ErrorMessage = reader.ReadAsString(); break;
                case "id": target.Id = reader.ReadAsInt32().GetValueOrDefault(); break;
                case "core": target.IsCore = reader.ReadAsBoolean().GetValueOrDefault(); break;
                case "news_feed_message": target.NewsFeedMessage = reader.ReadAsString(); break;
                case "project_id": target.ProjectId = reader.ReadAsInt32(); break;
                // A null status keeps the current value. An integer such as 3 is cast straight to
                // the enum. Any other token is treated as a member name for Enum.Parse, which
                // throws if no member matches.
                case "status": reader.Read(); target.Status = reader.TokenType == JsonToken.Null ? target.Status : reader.TokenType == JsonToken.Integer ? (TransactionStatus)Convert.ToInt32(reader.Value) : (TransactionStatus)Enum.Parse(typeof(TransactionStatus), (string)reader.Value); break;
                case "submitted_from_device": target.SubmittedFromDevice = reader.ReadAsString(); break;
                case "submitter_transaction_id": target.SubmitterTransactionId = reader.ReadAsInt32().GetValueOrDefault(); break;
                // JObject.Load consumes the whole location object, which is turned back into text
                // and deserialized as GeolocationValue. A null token sets the location to null.
                case "location": reader.Read(); target.TransactionLocation = reader.TokenType == JsonToken.Null ? null : JsonConvert.DeserializeObject<GeolocationValue>(JObject.Load(reader).ToString()); reader.Read(); break;
                // Follows the same rules as status: null keeps the old type, integers are cast,
                // and strings are parsed by name.
                case "transaction_type": reader.Read(); target.TransactionType = reader.TokenType == JsonToken.Null ? target.TransactionType : reader.TokenType == JsonToken.Integer ? (TransactionType)Convert.ToInt32(reader.Value) : (TransactionType)Enum.Parse(typeof(TransactionType), (string)reader.Value); break;
                case "updated_at": target.UpdatedAt = reader.ReadAsDateTimeOffset().GetValueOrDefault(); break;
                case "user_id": target.UserId = reader.ReadAsInt32().GetValueOrDefault(); break;
                // An unknown key gets one Read and is otherwise ignored.
                default: reader.Read(); return;
            }
        }

        /// <summary>
        /// One shared instance, reused for every transaction by TransactionsJsonSerializer.
        /// </summary>
        public static TransactionJsonSerializer Instance { get; } = new TransactionJsonSerializer();
    }
}

/*
 * Models the metadata of an uploaded file as a JSON entity and offers three ways to identify it:
 * by client reference against a raw JSON token, by a display reference, and by content hash plus
 * name through a nested equality comparer. FromDictionary builds an instance from string key/value
 * data.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using VelteVik.Common;
using System.Linq;
using VelteVik.Data.Extensions;


namespace VelteVik.Data.Storage.Model {
    public class File : Entity, IMatchesJToken {
        [ServerManaged, JsonIgnoreNull]
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("client_created_at"), JsonConverter(typeof(TIsoDateTimeConverter))]
        public DateTimeOffset? ClientCreatedAt { get; set; }
        [JsonProperty("client_updated_at"), JsonConverter(typeof(TIsoDateTimeConverter))]
        public DateTimeOffset? ClientUpdatedAt { get; set; }

        [JsonProperty("client_reference")]
        public string ClientReference { get; set; }

        [JsonProperty("user_id")]
        public int UserId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("content_type")]
        public string ContentType { get; set; }
        [JsonProperty("content_length"), ServerManaged]
        public int ContentLength { get; set; }

        [JsonProperty("attachment_name"), JsonIgnoreNull]
        public string AttachmentName { get; set; }

        [JsonProperty("data_md5"), JsonIgnoreNull]
        public string DataMD5 { get; set; }

        [ServerManaged]
        public string Data { get; set; }

        /// <summary>
        /// Excluded from JSON, so it lives only on the in-memory object.
        /// </summary>
        [JsonIgnore]
        public int? Length { get; set; }

        public bool MatchesJToken(JToken jToken) {
            // Only the token's direct properties are searched, and the first one named
            // client_reference is used. A missing property, a null value or a blank string never
            // matches, even when ClientReference is blank too, and the comparison is
            // case-sensitive.
            var child = jToken
                .Children<JProperty>()
                .FirstOrDefault(item => item.Name == "client_reference");

            var clientRef = child?.Value?.Value<string>();

            return !String.IsNullOrWhiteSpace(clientRef) && clientRef == this.ClientReference;
        }

        public string GetUIReference() {
            // Falls back to the numeric Id whenever the client reference fails the entropy check
            // in ApeConstants.
            return ApeConstants.DoesClientReferenceMeetMinimumEntropyForUseAsId(ClientReference) ? ClientReference : this.Id.ToString();
        }

        /// <summary>
        /// Only five properties are filled. A content_length that GetAsInt yields as null becomes
        /// 0.
        /// </summary>
        public static File FromDictionary(IDictionary<string, string> data) {
            return new File {
                DataMD5 = data.GetValue("data_md5", null),
                ClientReference = data.GetValue("client_reference", null),
                ContentLength = data.GetAsInt("content_length").GetValueOrDefault(),
                Name = data.GetValue("name", null),
                ContentType = data.GetValue("content_type", "binary/octet-stream")
            };
        }

        public class MD5FileComparer : IEqualityComparer<File> {
            public bool Equals(File x, File y) {
                // A null or empty hash on x makes the pair unequal, even for the same object, so
                // files without a hash never count as duplicates.
                return !String.IsNullOrEmpty(x.DataMD5) &&
                    x.DataMD5 == y.DataMD5 &&
                    x.Name == y.Name;
            }

            public int GetHashCode(File obj) {
                // Equal files share hash and name, so they hash the same string, for example
                // "abc:report.pdf". Null parts become empty strings first.
                return String.Format("{0}:{1}", obj.DataMD5 ?? "", obj.Name ?? "").GetHashCode();
            }
        }
    }
}

/*
 * Holds an attachment's metadata as JSON with snake_case keys, while the raw Data bytes are
 * excluded from serialization and exist only in memory.
 */
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;

namespace VelteVik.Data.Api
{
    public class Attachment
    {
        public int? Id { get; set; }
        [JsonProperty("file_name")]
        public string FileName { get; set; }
        [JsonProperty("attachment_name")]
        public string AttachmentName { get; set; }
        [JsonProperty("content_type")]
        public string ContentType { get; set; }
        [JsonProperty("data_md5")]
        public string DataMD5 { get; set; }
        [JsonIgnore]
        public byte[] Data { get; set; }
    }
}

/*
 * A file entity of a template holding its name, content type, type string and the id of its user,
 * with no behaviour of its own.
 */
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class TemplateFile : Entity
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("content_type")]
        public string ContentType { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("user_id")]
        public int UserId { get; set; }
    }
}

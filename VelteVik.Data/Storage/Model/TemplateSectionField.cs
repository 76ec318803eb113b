/*
 * A template field that can carry a table definition on top of the shared field members.
 */
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class TemplateSectionField : TemplateSectionFieldBase
    {
        [JsonProperty("table")]
        public TemplateSectionFieldTable Table { get; set; }
    }
}

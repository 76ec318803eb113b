/*
 * Custom filter label record holding a uuid, an active flag and a name, bound to JSON by these
 * keys, and tagged with the CustomFilterLabel entity root code.
 */
namespace VelteVik.Data.Storage.Model
{
    using Newtonsoft.Json;
    using SQLite.Net.Attributes;
    using System.Collections.Concurrent;

    public class CustomFilterLabel : EntityRoot
    {
        [JsonProperty("uuid")]
        public string Uuid { get; set; }

        [JsonProperty("active")]
        public bool Active { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.CustomFilterLabel;
        }
    }
}

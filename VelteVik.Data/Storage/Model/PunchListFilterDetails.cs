/*
 * Display names that describe a punch list filter's choices, as lists of plain strings under
 * snake_case JSON names. It holds text only, with no ids, so nothing here links a name back to its
 * filter entry. SearchText carries the search text itself.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    /// <summary>
    /// The names shown for the choices of a <see cref="PunchListFilter"/>.
    /// </summary>
    public class PunchListFilterDetails
    {
        [JsonProperty("companies")]
        public List<string> Companies { get; set; }

        [JsonProperty("owners")]
        public List<string> Owners { get; set; }

        [JsonProperty("search_text")]
        public string SearchText { get; set; }

        [JsonProperty("statuses")]
        public List<string> Statuses { get; set; }

        [JsonProperty("templates")]
        public List<string> Templates { get; set; }

        [JsonProperty("types")]
        public List<string> Types { get; set; }

        [JsonProperty("wbs_items")]
        public List<string> WbsItems { get; set; }
    }
}

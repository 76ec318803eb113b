/*
 * A single punch list report row read from JSON. The company and wbs item come as display strings
 * rather than ids, and the id and status are plain integers.
 */
using System;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage
{
    /// <summary>
    /// One row of a punch list report (kept as JSON in <see cref="Model.PunchList.Items"/>).
    /// </summary>
    public class PunchListItem
    {
        /// <summary>
        /// Nullable, so a row with no action date keeps null; DateRaised and SequenceNumber behave
        /// the same way.
        /// </summary>
        [JsonProperty("action_by")]
        public DateTime? ActionBy { get; set; }

        [JsonProperty("action_required")]
        public string ActionRequired { get; set; }

        [JsonProperty("company")]
        public string Company { get; set; }

        [JsonProperty("date_raised")]
        public DateTime? DateRaised { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("external_reference")]
        public string ExternalReference { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("sequence_number")]
        public int? SequenceNumber { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("wbs_item")]
        public string WbsItem { get; set; }
    }
}

using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    /// <summary>
    /// Values a template field puts into an action raised from it.
    /// </summary>
    public class ActionPrefill
    {
        /// <summary>
        /// The JSON key strings are what is read and written. Properties can be renamed, but the
        /// keys must stay.
        /// </summary>
        [JsonProperty("action_required")]
        public string ActionRequired { get; set; }

        [JsonProperty("action_type")]
        public string ActionType { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("external_reference")]
        public string ExternalReference { get; set; }

        [JsonProperty("short_description")]
        public string ShortDescription { get; set; }
    }
}

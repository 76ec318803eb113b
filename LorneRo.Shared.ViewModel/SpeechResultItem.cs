using Newtonsoft.Json;

namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// Type representing a speech result item in speech recognition events
    /// </summary>
    public class SpeechResultItem
    {
        /// <summary>
        /// JSON names are fixed by these attributes, so renaming properties keeps deserialization
        /// working.
        /// </summary>
        [JsonProperty("isFinal")]
        public bool IsFinal { get; set; }

        [JsonProperty("transcript")]
        public string Transcript { get; set; }

        [JsonProperty("confidence")]
        public double Confidence { get; set; }
    }
}

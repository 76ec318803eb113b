/*
 * Maps the responses of the user connect and magic-link calls. ConnectResult is excluded from
 * JSON, so it holds only what is set in memory.
 */
using Newtonsoft.Json;

namespace VelteVik.Data.Api
{
    public class UserConnectResult
    {
        [JsonIgnore]
        public ConnectResult ConnectResult { get; set; }

        [JsonProperty("uuid")]
        public string Uuid { get; set; }

        [JsonProperty("intercom_environment")]
        public string IntercomEnvironment { get; set; }
    }

    public class SendMagicLinkResult
    {
        [JsonProperty("ok")]
        public bool Ok { get; set; }

        [JsonProperty("matches")]
        public int Matches { get; set; }

        [JsonProperty("errors")]
        public string[] Errors { get; set; }
    }
}

/*
 * Approver type record with a uuid, an active flag and a name, bound to JSON by these keys, and
 * tagged with the ApproverType entity root code.
 */
namespace VelteVik.Data.Storage.Model
{
    using Newtonsoft.Json;

    public class ApproverType : EntityRoot
    {
        [JsonProperty("uuid")]
        public string Uuid { get; set; }

        [JsonProperty("active")]
        public bool Active { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.ApproverType;
        }
    }
}

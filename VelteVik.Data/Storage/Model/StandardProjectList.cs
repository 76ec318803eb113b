/*
 * A named project list root entity with the StandardProjectList type code. Managed is nullable, so
 * an absent value stays distinct from false.
 */
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class StandardProjectList : EntityRoot
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("managed")]
        public bool? Managed { get; set; }

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.StandardProjectList;
        }
    }
}

/*
 * Holds a project's job number, name, description, address and active flag, plus a nullable
 * InheritWbsItems switch, and reports its type code as Project.
 */
using Newtonsoft.Json;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Common;

namespace VelteVik.Data.Storage.Model
{
    public class Project : EntityRoot
    {

        [JsonProperty("job_number")]
        public string JobNumber { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("active")]
        public bool Active { get; set; }

        /// <summary>
        /// Being nullable, this lets JSON leave the choice unset, which is distinct from an
        /// explicit false.
        /// </summary>
        [JsonProperty("inherit_wbs_items")]
        public bool? InheritWbsItems { get; set; }

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.Project;
        }
    }
}

/*
 * A company root entity holding a name, an active flag and a container of email patterns.
 */
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class Company : EntityRoot
    {
        /// <summary>
        /// Always reads as -1 and ignores writes, and JsonIgnore keeps it out of the JSON.
        /// </summary>
        [JsonIgnore]
        public override int LockVersion
        {
            get { return -1; }
            set { }
        }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("active")]
        [ServerManaged]
        public bool IsActive { get; set; } = true; /* default to active until we're told something different */

        [JsonProperty("email_patterns")]
        [ServerManaged]
        public EntityContainer<CompanyEmailPattern> EmailPatterns { get; set; } = new EntityContainer<CompanyEmailPattern>();

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.Company;
        }
    }

    /// <summary>
    /// One email pattern of a company, tied to it by CompanyId.
    /// </summary>
    public class CompanyEmailPattern : Entity
    {
        [JsonProperty("company_id")]
        public int CompanyId { get; set; }

        [JsonProperty("email_pattern")]
        public string EmailPattern { get; set; }
    }
}

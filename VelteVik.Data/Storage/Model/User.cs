/*
 * Holds a stored user record that Newtonsoft.Json reads and writes under snake_case keys:
 * identity, contact details, a set of boolean capability flags and account status. GetTypeCode
 * reports the record's storage kind as User. OwnsOrCreatedForm decides access to a form: an
 * operator passes for any non-null form, and any other user passes only when their Id matches the
 * form's creator or owner.
 */
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class User : EntityRoot
    {
        [JsonProperty("user_type")]
        public UserType UserType { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("name_to_use")]
        public string NameToUse { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("email_verified")]
        public bool EmailVerified { get; set; }

        /// <summary>
        /// Each capability flag is stored on its own; nothing here derives one flag from another.
        /// </summary>
        [JsonProperty("can_create_projects")]
        public bool CanCreateProjects { get; set; }
        [JsonProperty("can_manage_all_projects")]
        public bool CanManageAllProjects { get; set; }
        [JsonProperty("can_manage_users")]
        public bool CanManageUsers { get; set; }
        [JsonProperty("can_manage_templates")]
        public bool CanManageTemplates { get; set; }
        [JsonProperty("can_manage_companies")]
        public bool CanManageCompanies { get; set; }
        [JsonProperty("can_manage_organisation")]
        public bool CanManageOrganisation { get; set; }
        [JsonProperty("can_view_diagnostics")]
        public bool CanViewDiagnostics { get; set; }
        [JsonProperty("can_manage_insights")]
        public bool CanManageInsights { get; set; }
        [JsonProperty("can_export")]
        public bool CanExport { get; set; }

        [JsonProperty("active")]
        public bool Active { get; set; }
        [JsonProperty("time_zone")]
        public string TimeZone { get; set; }
        [JsonProperty("confirmed")]
        public bool Confirmed { get; set; }
        [JsonProperty("uuid")]
        public string Uuid { get; set; }

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.User;
        }

        public bool OwnsOrCreatedForm(IFormBase baseForm)
        {
            // This runs before the operator check, so a null form returns false even for an
            // operator.
            if (baseForm == null) return false;
            // For example, a non-operator with Id 7 passes for a form with CreatedByUserId 3 and
            // OwnedByUserId 7.
            return UserType == UserType.Operator || (baseForm.CreatedByUserId == Id || baseForm.OwnedByUserId == Id);
        }
    }
}

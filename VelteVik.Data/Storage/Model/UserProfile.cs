/*
 * Defines profiles that hold a user type and a list of template selections. There are two concrete
 * kinds, a default profile and a profile tied to a project by ProjectId, and each reports its own
 * type code.
 */
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public abstract class UserProfile : EntityRoot
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("user_type")]
        public UserType UserType { get; set; }

        /// <summary>
        /// The initializer gives a new profile an empty container instead of null.
        /// </summary>
        [JsonProperty("template_selections")]
        public EntityContainer<UserProfileTemplateSelection> TemplateSelections { get; set; } = new EntityContainer<UserProfileTemplateSelection>();
    }

    public class DefaultUserProfile : UserProfile
    {
        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.DefaultUserProfile;
        }
    }

    public class ProjectUserProfile : UserProfile
    {
        [JsonProperty("project_id")]
        public int ProjectId { get; set; }

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.ProjectUserProfile;
        }
    }
}

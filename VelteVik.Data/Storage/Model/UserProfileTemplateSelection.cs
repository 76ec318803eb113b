/*
 * Records a selected draft template and checks whether a JSON token names the same selection by
 * comparing its draft_template_id.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VelteVik.Data.Storage.Model
{
    public class UserProfileTemplateSelection : Entity, IMatchesJToken
    {
        [JsonProperty("draft_template_id")]
        public int DraftTemplateId { get; set; }

        public UserProfileTemplateSelection()
        {
        }

        public UserProfileTemplateSelection(int draftTemplateId)
        {
            // The Id is the negated draft template id, so 12 gives -12.
            Id = draftTemplateId*-1;
            DraftTemplateId = draftTemplateId;
        }

        public bool MatchesJToken(Newtonsoft.Json.Linq.JToken jToken)
        {
            // If the property is missing, the result is null, which never equals an int, so the
            // method returns false.
            return jToken.Children<JProperty>().FirstOrDefault(item => item.Name == "draft_template_id")?.Value?.Value<int>() == DraftTemplateId;
        }
    }
}

using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VelteVik.Data.Storage.Model
{
    public class ProjectListItem : Entity, IListEntityItem, IMatchesJToken
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Items are submitted by name only (<see cref="ProjectListItemsSubmittedTransactionConverter"/>), so the server's copy is matched by name.
        /// </summary>
        public bool MatchesJToken(JToken jToken)
        {
            // A missing "name" property gives null here rather than an exception.
            var name = jToken.Children<JProperty>().FirstOrDefault(item => item.Name == "name")?.Value?.Value<string>();
            // Blank names never match, so two unnamed items are not taken as the same item.
            return !string.IsNullOrWhiteSpace(name) && name == this.Name;
        }
    }
}

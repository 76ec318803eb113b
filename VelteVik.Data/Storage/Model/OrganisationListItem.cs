/*
 * Represents one entry of an organisation list: a name, an optional sequence number and its field
 * values. The Uuid is freshly generated for each new instance unless deserialization sets it.
 */
using VelteVik.Common;
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace VelteVik.Data.Storage.Model
{
    public class OrganisationListItem : Entity, IListEntityItem, IMatchesJToken
    {
        [JsonProperty("uuid")]
        public Guid Uuid { get; set; } = Guid.NewGuid();

        [JsonProperty("organisation_list_item_field_values")]
        public EntityContainer<OrganisationListItemField> Values { get; set; } = new EntityContainer<OrganisationListItemField>();

        [JsonProperty("sequence_number")]
        public int? SequenceNumber { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        public bool MatchesJToken(JToken jToken)
        {
            // Only the JSON "name" property is compared. A missing or blank name never matches;
            // otherwise it must equal Name exactly, including case.
            var name = jToken.Children<JProperty>().FirstOrDefault(item => item.Name == "name")?.Value?.Value<string>();
            return !string.IsNullOrWhiteSpace(name) && name == this.Name;
        }
    }
}

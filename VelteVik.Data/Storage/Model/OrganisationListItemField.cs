/*
 * Adds the Uuid by which the converter pairs each value with a list field.
 */
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class OrganisationListItemField : FormFieldBase
    {
        [JsonProperty("uuid")]
        public System.Guid Uuid { get; set; }
    }
}

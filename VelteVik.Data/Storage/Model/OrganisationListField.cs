/*
 * Adds a Uuid and a list of strings to the base field. The item converter pairs each item value
 * with a field through that Uuid.
 */
using VelteVik.Common;
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace VelteVik.Data.Storage.Model
{
    public class OrganisationListField : FieldBase
    {
        [JsonProperty("uuid")]
        public Guid Uuid { get; set; }

        [JsonProperty("list_items")]
        public List<string> ListItems { get; set; } = new List<string>();
    }
}

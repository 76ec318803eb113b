/*
 * A template reporting field entity identified by uuid, with a name, a type and an integer status.
 * TableTrfId is optional and stays null when absent.
 */
using System;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class TemplateReportingField : Entity
    {
        [JsonProperty("uuid")]
        public Guid Uuid { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("table_trf_id")]
        public int? TableTrfId { get; set; }
    }
}

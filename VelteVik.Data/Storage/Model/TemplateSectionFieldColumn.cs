/*
 * A table column: the shared field members plus an optional flag to total the column.
 */
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class TemplateSectionFieldColumn : TemplateSectionFieldBase
    {
        [JsonProperty("calculate_total")]
        public bool? CalculateTotal { get; set; }
    }
}

/*
 * A table attached to a template field. It holds its field id, a row count, row labels as a single
 * string, and a column container that starts empty.
 */
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class TemplateSectionFieldTable : Entity
    {
        [JsonProperty("field_id")]
        public int FieldId { get; set; }

        [JsonProperty("number_of_rows")]
        public int NumberOfRows { get; set; }

        [JsonProperty("row_labels")]
        public string RowLabels { get; set; }

        [JsonProperty("columns")]
        public EntityContainer<TemplateSectionFieldColumn> Columns { get; set; } = new EntityContainer<TemplateSectionFieldColumn>();
    }
}

/*
 * Converts a FormSectionFieldRow, one row of a field's field_value_rows list, to and from a JSON
 * object. The row carries its id, row number and timestamps, and its cells are nested under
 * column_values through FormSectionFieldRowFieldJsonSerializer. Null properties are left out when
 * writing. Keys are matched by name when reading.
 */
using System;
using VelteVik.Data;

namespace VelteVik.Data.Storage.Model {
    public class FormSectionFieldRowJsonSerializer: BaseJsonSerializer<FormSectionFieldRow>
    {

        /// <summary>
        /// Writes the row as one object, with column_values first. Each key is emitted only when
        /// its property is not null.
        /// </summary>
        public override void SerializeToWriter(Newtonsoft.Json.JsonWriter writer, FormSectionFieldRow @object) {
            writer.WriteStartObject();
            if(@object.ColumnValues != null) {
                writer.WritePropertyName("column_values");
                this.SerializeEntityContainerToWriter(writer, @object.ColumnValues, VelteVik.Data.Storage.Model.FormSectionFieldRowFieldJsonSerializer.Instance);
            }
            if(@object.CreatedAt != null) {
                writer.WritePropertyName("created_at");
                this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            }
            if(@object.Id != null) {
                writer.WritePropertyName("id");
                writer.WriteValue(@object.Id);
            }
            if(@object.RowNumber != null) {
                writer.WritePropertyName("row_number");
                writer.WriteValue(@object.RowNumber);
            }
            if(@object.UpdatedAt != null) {
                writer.WritePropertyName("updated_at");
                this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
            }
            writer.WriteEndObject();
        }

        protected override void HandleProperty(FormSectionFieldRow target, Newtonsoft.Json.JsonReader reader, string propertyName) {
            switch (propertyName) {
                    case "column_values":
                    
                        // The cells are read into the row's existing ColumnValues container, with
                        // FormSectionFieldRowFieldJsonSerializer reading each element. The Read
                        // afterwards advances the reader once more.
                        this.HandleEntityContainer(target.ColumnValues, reader, VelteVik.Data.Storage.Model.FormSectionFieldRowFieldJsonSerializer.Instance);
                        reader.Read();
                        break;
                    case "created_at":
                    
                        reader.Read();
                        target.CreatedAt = (DateTimeOffset)this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                        reader.Read();
                        break;
                    case "id":
                    
                        target.Id = reader.ReadAsInt32() ?? 0;
                        break;
                    case "row_number":
                    
                        // RowNumber falls back to 0 on a JSON null: "row_number": null stores 0,
                        // and "row_number": 3 stores 3.
                        target.RowNumber = reader.ReadAsInt32() ?? 0;
                        break;
                    case "updated_at":
                    
                        reader.Read();
                        target.UpdatedAt = (DateTimeOffset)this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                        reader.Read();
                        break;
                    default:
                            // Any other key is passed over with one Read, which moves the reader
                            // onto its value.
                            reader.Read();
                            break;
            }
        }

        /// <summary>
        /// Shared instance that FormSectionFieldJsonSerializer uses for each entry of
        /// field_value_rows.
        /// </summary>
        public static FormSectionFieldRowJsonSerializer Instance { get; } = new FormSectionFieldRowJsonSerializer();
    }
}

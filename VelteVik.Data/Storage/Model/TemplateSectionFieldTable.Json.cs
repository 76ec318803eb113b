/*
 * Converts a TemplateSectionFieldTable to and from JSON and passes its columns collection through
 * TemplateSectionFieldColumnJsonSerializer. field_id, id, number_of_rows and both timestamps are
 * always written, while columns and row_labels are skipped when null.
 * TemplateSectionFieldJsonSerializer calls this class for a field's table key.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using VelteVik.Common;

namespace VelteVik.Data.Storage.Model
{
	public class TemplateSectionFieldTableJsonSerializer : BaseJsonSerializer<TemplateSectionFieldTable>
	{
		public static TemplateSectionFieldTableJsonSerializer Instance { get; } = new TemplateSectionFieldTableJsonSerializer();
		
		public override void SerializeToWriter(JsonWriter writer, TemplateSectionFieldTable @object)
		{
			writer.WriteStartObject();
			if (@object.Columns != null)
			{
				writer.WritePropertyName("columns");
				// Each column becomes a nested object written by the column serializer.
				SerializeEntityContainerToWriter(writer, @object.Columns, TemplateSectionFieldColumnJsonSerializer.Instance);
			}
			writer.WritePropertyName("created_at");
			GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
			writer.WritePropertyName("field_id");
			// FieldId is written unconditionally, so a table always carries the id of the field it
			// belongs to, even when that id is 0.
			writer.WriteValue(@object.FieldId);
			writer.WritePropertyName("id");
			writer.WriteValue(@object.Id);
			writer.WritePropertyName("number_of_rows");
			writer.WriteValue(@object.NumberOfRows);
			if (@object.RowLabels != null)
			{
				writer.WritePropertyName("row_labels");
				// row_labels is written as a single string; nothing here checks or splits its
				// contents.
				writer.WriteValue((string)@object.RowLabels);
			}
			writer.WritePropertyName("updated_at");
			GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
			writer.WriteEndObject();
		}
		
		protected override void HandleProperty(TemplateSectionFieldTable target, JsonReader reader, string propertyName)
		{
			switch (propertyName)
			{
				case "columns":
					// Columns are read into the collection the target already holds; this case
					// does not create one.
					HandleEntityContainer(target.Columns, reader, TemplateSectionFieldColumnJsonSerializer.Instance);
					reader.Read();
					break;
				case "created_at":
					reader.Read();
					target.CreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
					reader.Read();
					break;
				case "field_id":
					target.FieldId = reader.ReadAsInt32().GetValueOrDefault();
					break;
				case "id":
					target.Id = reader.ReadAsInt32().GetValueOrDefault();
					break;
				case "number_of_rows":
					// A JSON null for number_of_rows, like field_id and id, reads as 0 through
					// GetValueOrDefault.
					target.NumberOfRows = reader.ReadAsInt32().GetValueOrDefault();
					break;
				case "row_labels":
					target.RowLabels = reader.ReadAsString();
					break;
				case "updated_at":
					reader.Read();
					target.UpdatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
					reader.Read();
					break;
				default:
					// Unknown keys move the reader by one token and leave the table unchanged.
					reader.Read();
					break;
			}
		}
	}
}

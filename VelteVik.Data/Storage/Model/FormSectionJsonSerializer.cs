/*
 * Converts a form section to and from JSON. FormJsonSerializer reaches it through Instance when it
 * writes or reads a form's sections. The section's fields travel under the key field_values and
 * are handed to FormSectionFieldJsonSerializer. Timestamps go through TIsoDateTimeConverter, and
 * null properties are left out of the output.
 */
namespace VelteVik.Data.Storage.Model
{
    public class FormSectionJsonSerializer : BaseJsonSerializer<FormSection>
    {
        public static FormSectionJsonSerializer Instance { get; } = new FormSectionJsonSerializer();

        public override void SerializeToWriter(Newtonsoft.Json.JsonWriter writer, FormSection @object)
        {
            writer.WriteStartObject();

            if (@object.Collapsed != null)
            {
                writer.WritePropertyName("collapsed");
                writer.WriteValue(@object.Collapsed);
            }

            if (@object.CreatedAt != null)
            {
                writer.WritePropertyName("created_at");
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            }

            if (@object.Fields != null)
            {
                writer.WritePropertyName("field_values");
                // Each field is written by FormSectionFieldJsonSerializer, so the shape of an
                // entry in field_values is decided there.
                SerializeEntityContainerToWriter(writer, @object.Fields, global::VelteVik.Data.Storage.Model.FormSectionFieldJsonSerializer.Instance);
            }

            if (@object.Id != null)
            {
                writer.WritePropertyName("id");
                writer.WriteValue(@object.Id);
            }

            if (@object.SectionId != null)
            {
                writer.WritePropertyName("section_id");
                writer.WriteValue(@object.SectionId);
            }

            if (@object.UpdatedAt != null)
            {
                writer.WritePropertyName("updated_at");
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
            }

            writer.WriteEndObject();
        }

        protected override void HandleProperty(global::VelteVik.Data.Storage.Model.FormSection target, Newtonsoft.Json.JsonReader reader, string propertyName)
        {
            switch (propertyName)
            {
                case "collapsed":
                    // A null collapsed value reads as false.
                    target.Collapsed = reader.ReadAsBoolean() ?? default(bool);
                    break;

                case "created_at":
                    reader.Read();
                    target.CreatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
                    reader.Read();
                    break;

                case "field_values":
                    // Fields are added to the section's existing Fields collection rather than a
                    // new one. The Read then steps past the container.
                    HandleEntityContainer(target.Fields, reader, global::VelteVik.Data.Storage.Model.FormSectionFieldJsonSerializer.Instance);
                    reader.Read();
                    break;

                case "id":
                    target.Id = reader.ReadAsInt32() ?? default(int);
                    break;

                case "section_id":
                    // The section_id key is separate from id, and both fall back to 0 when null.
                    target.SectionId = reader.ReadAsInt32() ?? default(int);
                    break;

                case "updated_at":
                    reader.Read();
                    target.UpdatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
                    reader.Read();
                    break;

                default:
                    // An unknown key is skipped by advancing one token.
                    reader.Read();
                    break;
            }
        }
    }
}

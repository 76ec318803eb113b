/*
 * Serializes a stored file record to and from JSON; the drawing annotation and attachment
 * serializers call its Instance to embed files as nested objects. Writing emits only non-null
 * properties and formats the four timestamps with TIsoDateTimeConverter. Reading maps each key
 * back onto the target. It reads both client timestamps as nullable and the created and updated
 * timestamps as non-nullable, and skips keys it does not know.
 */
namespace VelteVik.Data.Storage.Model
{
    public class FileJsonSerializer : BaseJsonSerializer<File>
    {
        /// <summary>
        /// DrawingAnnotationJsonSerializer and FileAttachmentAssociationJsonSerializer use this
        /// instance directly for their nested file properties.
        /// </summary>
        public static FileJsonSerializer Instance { get; } = new FileJsonSerializer();

        public override void SerializeToWriter(Newtonsoft.Json.JsonWriter writer, File @object)
        {
            writer.WriteStartObject();

            if (@object.AttachmentName != null)
            {
                writer.WritePropertyName("attachment_name");
                writer.WriteValue(@object.AttachmentName);
            }

            if (@object.ClientCreatedAt != null)
            {
                writer.WritePropertyName("client_created_at");
                // The client timestamps use the same converter as created_at and updated_at, so
                // all four share one format.
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.ClientCreatedAt, null);
            }

            if (@object.ClientReference != null)
            {
                writer.WritePropertyName("client_reference");
                writer.WriteValue(@object.ClientReference);
            }

            if (@object.ClientUpdatedAt != null)
            {
                writer.WritePropertyName("client_updated_at");
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.ClientUpdatedAt, null);
            }

            if (@object.ContentLength != null)
            {
                writer.WritePropertyName("content_length");
                // Written as a number. On reading it goes through ReadAsInt32, so the value must
                // fit in an int.
                writer.WriteValue(@object.ContentLength);
            }

            if (@object.ContentType != null)
            {
                writer.WritePropertyName("content_type");
                writer.WriteValue(@object.ContentType);
            }

            if (@object.CreatedAt != null)
            {
                writer.WritePropertyName("created_at");
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            }

            if (@object.Data != null)
            {
                // The key is Data with a capital letter, unlike the snake_case keys around it, and
                // reading uses the same spelling.
                writer.WritePropertyName("Data");
                writer.WriteValue(@object.Data);
            }

            if (@object.DataMD5 != null)
            {
                // The digest is passed through as a plain string; nothing here computes it or
                // checks it against Data.
                writer.WritePropertyName("data_md5");
                writer.WriteValue(@object.DataMD5);
            }

            if (@object.Id != null)
            {
                writer.WritePropertyName("id");
                writer.WriteValue(@object.Id);
            }

            if (@object.Name != null)
            {
                writer.WritePropertyName("name");
                writer.WriteValue(@object.Name);
            }

            if (@object.Type != null)
            {
                writer.WritePropertyName("type");
                writer.WriteValue(@object.Type);
            }

            if (@object.UpdatedAt != null)
            {
                writer.WritePropertyName("updated_at");
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
            }

            if (@object.UserId != null)
            {
                writer.WritePropertyName("user_id");
                writer.WriteValue(@object.UserId);
            }

            writer.WriteEndObject();
        }

        protected override void HandleProperty(global::VelteVik.Data.Storage.Model.File target, Newtonsoft.Json.JsonReader reader, string propertyName)
        {
            switch (propertyName)
            {
                case "attachment_name":
                    target.AttachmentName = reader.ReadAsString();
                    break;

                case "client_created_at":
                    reader.Read();
                    // The nullable cast lets a null returned by the converter be stored as null.
                    target.ClientCreatedAt = (System.DateTimeOffset?)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset?), null, null);
                    reader.Read();
                    break;

                case "client_reference":
                    target.ClientReference = reader.ReadAsString();
                    break;

                case "client_updated_at":
                    reader.Read();
                    target.ClientUpdatedAt = (System.DateTimeOffset?)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset?), null, null);
                    reader.Read();
                    break;

                case "content_length":
                    // A null content_length reads as 0.
                    target.ContentLength = reader.ReadAsInt32() ?? default(int);
                    break;

                case "content_type":
                    target.ContentType = reader.ReadAsString();
                    break;

                case "created_at":
                    reader.Read();
                    // created_at uses a non-nullable cast, so it expects a value, whereas the
                    // client timestamps above accept null.
                    target.CreatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
                    reader.Read();
                    break;

                case "Data":
                    target.Data = reader.ReadAsString();
                    break;

                case "data_md5":
                    target.DataMD5 = reader.ReadAsString();
                    break;

                case "id":
                    target.Id = reader.ReadAsInt32() ?? default(int);
                    break;

                case "name":
                    target.Name = reader.ReadAsString();
                    break;

                case "type":
                    // The type is read as free text, with no mapping to an enum.
                    target.Type = reader.ReadAsString();
                    break;

                case "updated_at":
                    reader.Read();
                    target.UpdatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
                    reader.Read();
                    break;

                case "user_id":
                    // A null user_id becomes 0.
                    target.UserId = reader.ReadAsInt32() ?? default(int);
                    break;

                default:
                    // Skips the value of an unrecognised key by advancing one token.
                    reader.Read();
                    break;
            }
        }
    }
}

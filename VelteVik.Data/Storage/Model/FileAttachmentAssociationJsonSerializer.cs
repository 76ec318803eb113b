/*
 * Maps a file attachment association to and from JSON. It writes only non-null properties and
 * embeds the blob file as a nested object through FileJsonSerializer. HandleProperty reads each
 * known key back into the target, sends timestamps through TIsoDateTimeConverter and skips keys it
 * does not know.
 */
namespace VelteVik.Data.Storage.Model
{
    public class FileAttachmentAssociationJsonSerializer : BaseJsonSerializer<FileAttachmentAssociation>
    {
        public static FileAttachmentAssociationJsonSerializer Instance { get; } = new FileAttachmentAssociationJsonSerializer();

        public override void SerializeToWriter(Newtonsoft.Json.JsonWriter writer, FileAttachmentAssociation @object)
        {
            writer.WriteStartObject();

            if (@object.BlobFile != null)
            {
                writer.WritePropertyName("blob_file");
                // The nested file and BlobFileId are written independently, so both can appear,
                // and nothing here checks that the id matches the file.
                FileJsonSerializer.Instance.SerializeToWriter(writer, @object.BlobFile);
            }

            if (@object.BlobFileId != null)
            {
                writer.WritePropertyName("blob_file_id");
                writer.WriteValue(@object.BlobFileId);
            }

            if (@object.Caption != null)
            {
                writer.WritePropertyName("caption");
                writer.WriteValue(@object.Caption);
            }

            if (@object.CreatedAt != null)
            {
                writer.WritePropertyName("created_at");
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            }

            if (@object.Id != null)
            {
                writer.WritePropertyName("id");
                writer.WriteValue(@object.Id);
            }

            if (@object.Position != null)
            {
                writer.WritePropertyName("position");
                writer.WriteValue(@object.Position);
            }

            if (@object.UpdatedAt != null)
            {
                writer.WritePropertyName("updated_at");
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
            }

            if (@object.Uuid != null)
            {
                writer.WritePropertyName("uuid");
                writer.WriteValue(@object.Uuid);
            }

            writer.WriteEndObject();
        }

        protected override void HandleProperty(global::VelteVik.Data.Storage.Model.FileAttachmentAssociation target, Newtonsoft.Json.JsonReader reader, string propertyName)
        {
            switch (propertyName)
            {
                case "blob_file":
                    // A fresh File is built from the nested object and replaces BlobFile. The
                    // extra Read moves past the object, as in the other nested-object cases.
                    target.BlobFile = FileJsonSerializer.Instance.Deserialize(reader);
                    reader.Read();
                    break;

                case "blob_file_id":
                    // Unlike id and position, a null blob_file_id is kept as null instead of
                    // becoming 0.
                    target.BlobFileId = reader.ReadAsInt32();
                    break;

                case "caption":
                    target.Caption = reader.ReadAsString();
                    break;

                case "created_at":
                    // The reader is moved onto the value for the converter, then past it. The
                    // non-nullable cast expects a non-null timestamp.
                    reader.Read();
                    target.CreatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
                    reader.Read();
                    break;

                case "id":
                    target.Id = reader.ReadAsInt32() ?? default(int);
                    break;

                case "position":
                    // A null position reads as 0, so after loading it cannot be told apart from an
                    // explicit 0.
                    target.Position = reader.ReadAsInt32() ?? default(int);
                    break;

                case "updated_at":
                    reader.Read();
                    target.UpdatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
                    reader.Read();
                    break;

                case "uuid":
                    // The uuid is kept as a string rather than parsed as the dotnet_guid keys are
                    // elsewhere, so any text is accepted.
                    target.Uuid = reader.ReadAsString();
                    break;

                default:
                    // An unrecognised key costs one token advance and is otherwise ignored.
                    reader.Read();
                    break;
            }
        }
    }
}

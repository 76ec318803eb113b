/*
 * Converts an InlineImageAssociation to and from a JSON object. It is the element serializer that
 * all three form section field serializers here use for their inline_image_associations lists. The
 * object carries a nested blob file plus its numeric blob_file_id, a caption, a position,
 * timestamps and a uuid string. Writing leaves out null properties. Reading matches each key by
 * name and sets the matching property on the target.
 */
using System;
using VelteVik.Data;

namespace VelteVik.Data.Storage.Model {
    public class InlineImageAssociationJsonSerializer: BaseJsonSerializer<InlineImageAssociation>
    {

        /// <summary>
        /// Writes one object per association. The container helpers in the field serializers call
        /// this once for every element of an inline_image_associations list.
        /// </summary>
        public override void SerializeToWriter(Newtonsoft.Json.JsonWriter writer, InlineImageAssociation @object) {
            writer.WriteStartObject();
            // blob_file and blob_file_id are written independently, so the nested file and its id
            // can both appear, or just one of them.
            if(@object.BlobFile != null) {
                writer.WritePropertyName("blob_file");
                VelteVik.Data.Storage.Model.FileJsonSerializer.Instance.SerializeToWriter(writer, @object.BlobFile);
            }
            if(@object.BlobFileId != null) {
                writer.WritePropertyName("blob_file_id");
                writer.WriteValue(@object.BlobFileId);
            }
            if(@object.Caption != null) {
                writer.WritePropertyName("caption");
                writer.WriteValue(@object.Caption);
            }
            if(@object.CreatedAt != null) {
                writer.WritePropertyName("created_at");
                this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            }
            if(@object.Id != null) {
                writer.WritePropertyName("id");
                writer.WriteValue(@object.Id);
            }
            if(@object.Position != null) {
                writer.WritePropertyName("position");
                writer.WriteValue(@object.Position);
            }
            if(@object.UpdatedAt != null) {
                writer.WritePropertyName("updated_at");
                this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
            }
            // Uuid is written as an ordinary JSON value with WriteValue and read back with
            // ReadAsString.
            if(@object.Uuid != null) {
                writer.WritePropertyName("uuid");
                writer.WriteValue(@object.Uuid);
            }
            writer.WriteEndObject();
        }

        /// <summary>
        /// Reads one key of an inline image association. The text and integer cases consume the
        /// value with ReadAs calls. The date and file cases call Read around the converter or
        /// serializer they use.
        /// </summary>
        protected override void HandleProperty(InlineImageAssociation target, Newtonsoft.Json.JsonReader reader, string propertyName) {
            switch (propertyName) {
                    case "blob_file":
                    
                        // FileJsonSerializer.Deserialize starts from the property name and returns
                        // a new file object that replaces BlobFile.
                        target.BlobFile = VelteVik.Data.Storage.Model.FileJsonSerializer.Instance.Deserialize(reader);
                        reader.Read();
                        break;
                    case "blob_file_id":
                    
                        target.BlobFileId = reader.ReadAsInt32();
                        break;
                    case "caption":
                    
                        // A JSON null caption is stored as null, and a missing caption key leaves
                        // Caption unchanged.
                        target.Caption = reader.ReadAsString();
                        break;
                    case "created_at":
                    
                        reader.Read();
                        target.CreatedAt = (DateTimeOffset)this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                        reader.Read();
                        break;
                    case "id":
                    
                        target.Id = reader.ReadAsInt32() ?? 0;
                        break;
                    case "position":
                    
                        // Position follows the ?? 0 rule: "position": null stores 0.
                        target.Position = reader.ReadAsInt32() ?? 0;
                        break;
                    case "updated_at":
                    
                        reader.Read();
                        target.UpdatedAt = (DateTimeOffset)this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                        reader.Read();
                        break;
                    case "uuid":
                    
                        target.Uuid = reader.ReadAsString();
                        break;
                    default:
                            // Any other key is passed over with a single Read, which moves the
                            // reader onto its value.
                            reader.Read();
                            break;
            }
        }

        /// <summary>
        /// Shared instance that the FormSectionFieldBase, FormSectionField and
        /// FormSectionFieldRowField serializers pass to their container helpers for
        /// inline_image_associations.
        /// </summary>
        public static InlineImageAssociationJsonSerializer Instance { get; } = new InlineImageAssociationJsonSerializer();
    }
}

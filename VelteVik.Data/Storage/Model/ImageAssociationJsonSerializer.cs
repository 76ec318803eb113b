/*
 * Converts an ImageAssociation to and from a JSON object holding its id, position, timestamps and
 * image file. The image file can appear both as a nested object written by FileJsonSerializer and
 * as a plain image_file_id number. SerializeToWriter writes whichever of these are not null.
 * HandleProperty reads one named key at a time into the target.
 */
using System;
using VelteVik.Data;

namespace VelteVik.Data.Storage.Model {
    public class ImageAssociationJsonSerializer: BaseJsonSerializer<ImageAssociation>
    {

        public override void SerializeToWriter(Newtonsoft.Json.JsonWriter writer, ImageAssociation @object) {
            writer.WriteStartObject();
            if(@object.CreatedAt != null) {
                writer.WritePropertyName("created_at");
                this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            }
            if(@object.Id != null) {
                writer.WritePropertyName("id");
                writer.WriteValue(@object.Id);
            }
            // image_file and image_file_id are checked separately, so the output may hold both,
            // either one, or neither.
            if(@object.ImageFile != null) {
                writer.WritePropertyName("image_file");
                VelteVik.Data.Storage.Model.FileJsonSerializer.Instance.SerializeToWriter(writer, @object.ImageFile);
            }
            if(@object.ImageFileId != null) {
                writer.WritePropertyName("image_file_id");
                writer.WriteValue(@object.ImageFileId);
            }
            if(@object.Position != null) {
                writer.WritePropertyName("position");
                writer.WriteValue(@object.Position);
            }
            if(@object.UpdatedAt != null) {
                writer.WritePropertyName("updated_at");
                this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
            }
            writer.WriteEndObject();
        }

        /// <summary>
        /// Reads one key of an image association. The date cases call Read before and after the
        /// converter. The integer cases read the value directly with ReadAsInt32.
        /// </summary>
        protected override void HandleProperty(ImageAssociation target, Newtonsoft.Json.JsonReader reader, string propertyName) {
            switch (propertyName) {
                    case "created_at":
                    
                        reader.Read();
                        target.CreatedAt = (DateTimeOffset)this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                        reader.Read();
                        break;
                    case "id":
                    
                        target.Id = reader.ReadAsInt32() ?? 0;
                        break;
                    case "image_file":
                    
                        // Deserialize receives the reader on the property name and returns a new
                        // file object, which replaces ImageFile outright.
                        target.ImageFile = VelteVik.Data.Storage.Model.FileJsonSerializer.Instance.Deserialize(reader);
                        reader.Read();
                        break;
                    case "image_file_id":
                    
                        // ImageFileId keeps a JSON null as null, while id and position below turn
                        // null into 0.
                        target.ImageFileId = reader.ReadAsInt32();
                        break;
                    case "position":
                    
                        // "position": null stores 0, and "position": 2 stores 2.
                        target.Position = reader.ReadAsInt32() ?? 0;
                        break;
                    case "updated_at":
                    
                        reader.Read();
                        target.UpdatedAt = (DateTimeOffset)this.GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
                        reader.Read();
                        break;
                    default:
                            // Unrecognised keys are passed over with one Read, which moves the
                            // reader onto their value.
                            reader.Read();
                            break;
            }
        }

        /// <summary>
        /// A single shared instance created when the type is initialized.
        /// </summary>
        public static ImageAssociationJsonSerializer Instance { get; } = new ImageAssociationJsonSerializer();
    }
}

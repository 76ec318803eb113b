/*
 * Converts a drawing annotation to and from JSON for the storage layer. SerializeToWriter writes
 * one object and emits a key only when its value is non-null, so a missing value leaves the key
 * out rather than writing null. Timestamps go through TIsoDateTimeConverter, and the nested PDF
 * file is handed to FileJsonSerializer. HandleProperty is the reading half: it receives the
 * current property name, assigns one target property for each key it knows and advances the reader
 * past keys it does not. The key strings in both methods must stay identical, or a written value
 * will not be read back.
 */
namespace VelteVik.Data.Storage.Model
{
    public class DrawingAnnotationJsonSerializer : BaseJsonSerializer<DrawingAnnotation>
    {
        /// <summary>
        /// Shared instance, in the same way that nested serializers such as
        /// FileJsonSerializer.Instance are reached below.
        /// </summary>
        public static DrawingAnnotationJsonSerializer Instance { get; } = new DrawingAnnotationJsonSerializer();

        public override void SerializeToWriter(Newtonsoft.Json.JsonWriter writer, DrawingAnnotation @object)
        {
            writer.WriteStartObject();

            // Every block follows this rule: the key is written only when the value is non-null. A
            // null property is left out, so on reading the target keeps whatever value it already
            // had for it.
            if (@object.Annotations != null)
            {
                writer.WritePropertyName("annotations");
                writer.WriteValue(@object.Annotations);
            }

            if (@object.ClientCreatedAt != null)
            {
                writer.WritePropertyName("client_created_at");
                // Timestamps are written through the converter, not WriteValue, so they all get
                // that converter's format, and the same converter type parses them back in
                // HandleProperty.
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.ClientCreatedAt, null);
            }

            if (@object.ClientUpdatedAt != null)
            {
                writer.WritePropertyName("client_updated_at");
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.ClientUpdatedAt, null);
            }

            if (@object.CreatedAt != null)
            {
                writer.WritePropertyName("created_at");
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
            }

            if (@object.DrawingId != null)
            {
                writer.WritePropertyName("drawing_id");
                writer.WriteValue(@object.DrawingId);
            }

            if (@object.Guid != null)
            {
                // The Guid property is stored under the key dotnet_guid, not guid, and
                // HandleProperty reads that same key.
                writer.WritePropertyName("dotnet_guid");
                writer.WriteValue(@object.Guid);
            }

            if (@object.Id != null)
            {
                writer.WritePropertyName("id");
                writer.WriteValue(@object.Id);
            }

            if (@object.IsDeleted != null)
            {
                // Some keys keep the C# property casing (IsDeleted, TransactionIds, UnsubmittedId,
                // UnsubmittedTransactionIds) while the others are snake_case. The reader matches
                // them exactly, so the casing matters.
                writer.WritePropertyName("IsDeleted");
                writer.WriteValue(@object.IsDeleted);
            }

            if (@object.LockVersion != null)
            {
                writer.WritePropertyName("lock_version");
                writer.WriteValue(@object.LockVersion);
            }

            if (@object.Name != null)
            {
                writer.WritePropertyName("name");
                writer.WriteValue(@object.Name);
            }

            if (@object.OwnerId != null)
            {
                writer.WritePropertyName("owner_id");
                writer.WriteValue(@object.OwnerId);
            }

            if (@object.PdfFile != null)
            {
                writer.WritePropertyName("pdf_file");
                // The PDF file is written inline as a nested object by the file serializer, right
                // after its key.
                FileJsonSerializer.Instance.SerializeToWriter(writer, @object.PdfFile);
            }

            if (@object.TransactionIds != null)
            {
                writer.WritePropertyName("TransactionIds");
                // Writes each id through the callback as a plain JSON value. An empty list is
                // still written; only a null list is skipped.
                SerializeContainerToWriter(writer, @object.TransactionIds, (writer2, item) => writer2.WriteValue(item));
            }

            if (@object.UnsubmittedId != null)
            {
                writer.WritePropertyName("UnsubmittedId");
                writer.WriteValue(@object.UnsubmittedId);
            }

            if (@object.UnsubmittedTransactionIds != null)
            {
                writer.WritePropertyName("UnsubmittedTransactionIds");
                SerializeContainerToWriter(writer, @object.UnsubmittedTransactionIds, (writer2, item) => writer2.WriteValue(item));
            }

            if (@object.UpdatedAt != null)
            {
                writer.WritePropertyName("updated_at");
                GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
            }

            writer.WriteEndObject();
        }

        protected override void HandleProperty(global::VelteVik.Data.Storage.Model.DrawingAnnotation target, Newtonsoft.Json.JsonReader reader, string propertyName)
        {
            switch (propertyName)
            {
                case "annotations":
                    // ReadAsString moves the reader onto the value token and returns it as text,
                    // so this case needs no separate Read, unlike the timestamp cases.
                    target.Annotations = reader.ReadAsString();
                    break;

                case "client_created_at":
                    // The converter reads the token the reader is already on. So the reader is
                    // first moved onto the value, and after conversion it is moved once more, past
                    // it.
                    reader.Read();
                    // The cast to a non-nullable DateTimeOffset expects the converter to return a
                    // value, because unboxing a null result throws. Compare client_updated_at
                    // below, whose nullable cast keeps null.
                    target.ClientCreatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
                    reader.Read();
                    break;

                case "client_updated_at":
                    reader.Read();
                    // The target type here is nullable, so a null returned by the converter is
                    // stored as null instead of failing the cast.
                    target.ClientUpdatedAt = (System.DateTimeOffset?)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset?), null, null);
                    reader.Read();
                    break;

                case "created_at":
                    reader.Read();
                    target.CreatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
                    reader.Read();
                    break;

                case "drawing_id":
                    // A JSON null becomes 0 through the coalesce. For example, "drawing_id": null
                    // leaves DrawingId at 0, not unset.
                    target.DrawingId = reader.ReadAsInt32() ?? default(int);
                    break;

                case "dotnet_guid":
                    // Guid.Parse throws on a null or malformed string, so a bad dotnet_guid stops
                    // the read instead of falling back to a default.
                    target.Guid = System.Guid.Parse(reader.ReadAsString());
                    break;

                case "id":
                    target.Id = reader.ReadAsInt32() ?? default(int);
                    break;

                case "IsDeleted":
                    target.IsDeleted = reader.ReadAsBoolean() ?? default(bool);
                    break;

                case "lock_version":
                    target.LockVersion = reader.ReadAsInt32() ?? default(int);
                    break;

                case "name":
                    target.Name = reader.ReadAsString();
                    break;

                case "owner_id":
                    target.OwnerId = reader.ReadAsInt32() ?? default(int);
                    break;

                case "pdf_file":
                    // Deserialize builds a new File from the nested object and replaces any
                    // existing PdfFile. The Read that follows steps past that object.
                    target.PdfFile = FileJsonSerializer.Instance.Deserialize(reader);
                    reader.Read();
                    break;

                case "TransactionIds":
                    // The list is created only if it is missing; otherwise the ids are appended to
                    // the existing list. If the key appears twice, both sets end up in the list.
                    target.TransactionIds = target.TransactionIds ?? new System.Collections.Generic.List<int>();
                    // Integer tokens go through Convert.ToInt32, which throws OverflowException
                    // above the int range (for example 3000000000). Any other token type adds 0
                    // rather than being skipped.
                    HandleContainer(reader, readerState => target.TransactionIds.Add(readerState.TokenType == Newtonsoft.Json.JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int)));
                    break;

                case "UnsubmittedId":
                    // There is no coalesce here, so a JSON null is kept as null, unlike id and
                    // drawing_id.
                    target.UnsubmittedId = reader.ReadAsInt32();
                    break;

                case "UnsubmittedTransactionIds":
                    target.UnsubmittedTransactionIds = target.UnsubmittedTransactionIds ?? new System.Collections.Generic.List<int>();
                    HandleContainer(reader, readerState => target.UnsubmittedTransactionIds.Add(readerState.TokenType == Newtonsoft.Json.JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int)));
                    break;

                case "updated_at":
                    reader.Read();
                    target.UpdatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
                    reader.Read();
                    break;

                default:
                    // An unknown key is skipped by advancing one token, which is enough to pass
                    // over a scalar value.
                    reader.Read();
                    break;
            }
        }
    }
}

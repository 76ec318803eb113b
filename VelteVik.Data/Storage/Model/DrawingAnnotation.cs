/*
 * Annotation set on a drawing, kept as a lazily loaded entity root paired with a database model
 * type. It stores the drawing and owner ids, a name, client-side created and updated times, the
 * annotations as a single string, and a linked PDF file.
 */
namespace VelteVik.Data.Storage.Model
{
    using VelteVik.Common;
    using VelteVik.Data.Storage.DbModel;
    using Newtonsoft.Json;
    using System;

    public class DrawingAnnotation : LazyEntityRoot<DrawingAnnotation, DbDrawingAnnotation>
    {
        [JsonProperty("drawing_id")]
        public int DrawingId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Both client times go through the ISO date converter; the updated time is nullable for
        /// annotations never changed.
        /// </summary>
        [JsonProperty("client_created_at")]
        [JsonConverter(typeof(TIsoDateTimeConverter))]
        public DateTimeOffset ClientCreatedAt { get; set; }

        [JsonProperty("client_updated_at")]
        [JsonConverter(typeof(TIsoDateTimeConverter))]
        public DateTimeOffset? ClientUpdatedAt { get; set; }

        [JsonProperty("owner_id")]
        public int OwnerId { get; set; }

        [JsonProperty("annotations")]
        public string Annotations { get; set; }

        [JsonProperty("pdf_file")]
        public File PdfFile { get; set; }

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.DrawingAnnotation;
        }

        /// <summary>
        /// Hands back one shared binder instance, which the lazy base uses to map between this
        /// entity and its database model.
        /// </summary>
        protected override VelteVik.Data.Storage.Model.LazyEntityRootBindBase<DrawingAnnotation, DbDrawingAnnotation> GetLazyEntityRootBinder()
        {
            return VelteVik.Data.Storage.Model.DrawingAnnotationLazyEntityRootBind.Instance;
        }
    }
}

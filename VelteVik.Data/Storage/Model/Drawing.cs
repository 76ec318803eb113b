/*
 * A lazily bound drawing record carrying its project, revision, status, document metadata, and the
 * drawing and PDF files. Lazy loading goes through DrawingLazyEntityRootBind. After each applied
 * transaction, UploadedById is recomputed from the drawing file's user.
 */
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class Drawing : LazyEntityRoot<Drawing, DbDrawing>, IHandleTransactionApplied
    {
        [JsonAlwaysEmit]
        [JsonProperty("project_id")]
        public int ProjectId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("revision")]
        public string Revision { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("wbs_item_id")]
        public int? WbsItemId { get; set; }

        [JsonProperty("doc_type")]
        public string DocumentType { get; set; }

        [JsonProperty("current")]
        public bool Current { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("discipline")]
        public string Discipline { get; set; }

        [JsonProperty("auto_push")]
        public bool AutoPush { get; set; }

        [JsonProperty("drawing_file")]
        public File DrawingFile { get; set; }

        [JsonProperty("pdf_file")]
        public File PdfFile { get; set; }

        /// <summary>
        /// Written by TransactionApplied from DrawingFile's UserId rather than taken from a named
        /// JSON property.
        /// </summary>
        [ServerManaged]
        public int? UploadedById { get; set; }

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.Drawing;
        }

        protected override LazyEntityRootBindBase<Drawing, DbDrawing> GetLazyEntityRootBinder()
        {
            return DrawingLazyEntityRootBind.Instance;
        }

        void IHandleTransactionApplied.TransactionApplied(StateContainerBase state)
        {
            // Recomputed on every applied transaction, so it becomes null whenever DrawingFile is
            // null.
            UploadedById = DrawingFile?.UserId;
        }
    }
}

/*
 * Copies Drawing property values into an existing Drawing, either from another Drawing or from a
 * DbDrawing row, by direct property assignment. The shared Instance serves every caller, since the
 * class keeps no state. The row-based copy omits the file references and version fields that the
 * model-to-model copy carries across.
 */
namespace VelteVik.Data.Storage.Model
{
    using VelteVik.Data.Storage.DbModel;
    using System;

    public class DrawingLazyEntityRootBind : LazyEntityRootBindBase<Drawing, DbDrawing>
    {
        public static DrawingLazyEntityRootBind Instance { get; } = new DrawingLazyEntityRootBind();

        /// <summary>
        /// Assigns each listed property from source to target. A null argument throws
        /// NullReferenceException, and reference-typed values such as DrawingFile and PdfFile
        /// become shared between the two objects rather than copied.
        /// </summary>
        public override void BindToSelf(Drawing target, Drawing source)
        {
            target.ApplyVersion = source.ApplyVersion;
            target.AutoPush = source.AutoPush;
            target.CreatedAt = source.CreatedAt;
            target.Current = source.Current;
            target.Discipline = source.Discipline;
            target.DocumentType = source.DocumentType;
            target.DrawingFile = source.DrawingFile;
            target.Guid = source.Guid;
            target.Id = source.Id;
            target.IsDeleted = source.IsDeleted;
            target.LockVersion = source.LockVersion;
            target.Name = source.Name;
            target.Number = source.Number;
            target.PdfFile = source.PdfFile;
            target.ProjectId = source.ProjectId;
            target.Revision = source.Revision;
            target.Status = source.Status;
            target.TransactionIds = source.TransactionIds;
            target.UnsubmittedId = source.UnsubmittedId;
            target.UnsubmittedTransactionIds = source.UnsubmittedTransactionIds;
            target.UpdatedAt = source.UpdatedAt;
            target.UploadedById = source.UploadedById;
            target.WbsItemId = source.WbsItemId;
        }

        /// <summary>
        /// Fills the Drawing model from the DbDrawing row. Unlike the other row binds shown, this
        /// one does copy CreatedAt. ApplyVersion, DrawingFile, PdfFile and UpdatedAt are not
        /// assigned, so they keep whatever the target already held.
        /// </summary>
        public override void BindToDbEntity(Drawing target, DbDrawing source)
        {
            target.AutoPush = source.AutoPush;
            target.CreatedAt = source.CreatedAt;
            target.Current = source.Current;
            target.Discipline = source.Discipline;
            target.DocumentType = source.DocumentType;
            target.Guid = source.Guid;
            target.Id = source.Id;
            target.IsDeleted = source.IsDeleted;
            target.LockVersion = source.LockVersion;
            target.Name = source.Name;
            target.Number = source.Number;
            target.ProjectId = source.ProjectId;
            target.Revision = source.Revision;
            target.Status = source.Status;
            target.TransactionIds = source.TransactionIds;
            target.UnsubmittedId = source.UnsubmittedId;
            target.UnsubmittedTransactionIds = source.UnsubmittedTransactionIds;
            target.UploadedById = source.UploadedById;
            target.WbsItemId = source.WbsItemId;
        }
    }
}

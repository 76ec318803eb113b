/*
 * Copies DrawingAnnotation property values into an existing DrawingAnnotation, either from another
 * model instance or from a DbDrawingAnnotation row. Both methods mutate the target in place, and
 * the row-based copy covers fewer properties than the model-to-model copy.
 */
namespace VelteVik.Data.Storage.Model
{
    using VelteVik.Data.Storage.DbModel;
    using System;

    public class DrawingAnnotationLazyEntityRootBind : LazyEntityRootBindBase<DrawingAnnotation, DbDrawingAnnotation>
    {
        public static DrawingAnnotationLazyEntityRootBind Instance { get; } = new DrawingAnnotationLazyEntityRootBind();

        /// <summary>
        /// Overwrites each listed property with the source's value. A null argument throws at the
        /// first assignment, and any reference-typed value, such as Annotations, ends up shared
        /// rather than copied.
        /// </summary>
        public override void BindToSelf(DrawingAnnotation target, DrawingAnnotation source)
        {
            target.Annotations = source.Annotations;
            target.ApplyVersion = source.ApplyVersion;
            target.ClientCreatedAt = source.ClientCreatedAt;
            target.ClientUpdatedAt = source.ClientUpdatedAt;
            target.CreatedAt = source.CreatedAt;
            target.DrawingId = source.DrawingId;
            target.Guid = source.Guid;
            target.Id = source.Id;
            target.IsDeleted = source.IsDeleted;
            target.LockVersion = source.LockVersion;
            target.Name = source.Name;
            target.OwnerId = source.OwnerId;
            target.PdfFile = source.PdfFile;
            target.TransactionIds = source.TransactionIds;
            target.UnsubmittedId = source.UnsubmittedId;
            target.UnsubmittedTransactionIds = source.UnsubmittedTransactionIds;
            target.UpdatedAt = source.UpdatedAt;
        }

        /// <summary>
        /// Reads from the DbDrawingAnnotation row into the model. Annotations, ApplyVersion,
        /// ClientUpdatedAt, CreatedAt, PdfFile and UpdatedAt are left untouched, so the target
        /// keeps its earlier values for those properties.
        /// </summary>
        public override void BindToDbEntity(DrawingAnnotation target, DbDrawingAnnotation source)
        {
            target.ClientCreatedAt = source.ClientCreatedAt;
            target.DrawingId = source.DrawingId;
            target.Guid = source.Guid;
            target.Id = source.Id;
            target.IsDeleted = source.IsDeleted;
            target.LockVersion = source.LockVersion;
            target.Name = source.Name;
            target.OwnerId = source.OwnerId;
            target.TransactionIds = source.TransactionIds;
            target.UnsubmittedId = source.UnsubmittedId;
            target.UnsubmittedTransactionIds = source.UnsubmittedTransactionIds;
        }
    }
}

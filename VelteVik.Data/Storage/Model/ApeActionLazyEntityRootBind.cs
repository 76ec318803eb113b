/*
 * Copies ApeAction property values into an existing ApeAction, taking them either from another
 * ApeAction or from a DbAction storage row. Both methods overwrite the target in place and return
 * nothing. BindToSelf copies the longer list of properties, while BindToDbEntity copies a subset
 * and leaves the rest of the target as it was.
 */
namespace VelteVik.Data.Storage.Model
{
    using VelteVik.Data.Storage.DbModel;
    using System;

    /// <summary>
    /// Specialises LazyEntityRootBindBase for the ApeAction model and its DbAction row type; the
    /// two overrides hold all of its per-property copying.
    /// </summary>
    public class ApeActionLazyEntityRootBind : LazyEntityRootBindBase<ApeAction, DbAction>
    {
        /// <summary>
        /// A single shared instance, created when the class is first used. The class has no fields,
        /// so callers who share it carry no state from one call to the next.
        /// </summary>
        public static ApeActionLazyEntityRootBind Instance { get; } = new ApeActionLazyEntityRootBind();

        /// <summary>
        /// Consists only of plain assignments. A null target or source throws
        /// NullReferenceException at the first line, and a property added to ApeAction later is not
        /// copied until a matching line is added here.
        /// </summary>
        public override void BindToSelf(ApeAction target, ApeAction source)
        {
            target.ActionType = source.ActionType;
            target.ApplyVersion = source.ApplyVersion;
            target.ClientCreatedAt = source.ClientCreatedAt;
            target.ClientUpdatedAt = source.ClientUpdatedAt;
            target.ClosedReason = source.ClosedReason;
            target.CompanyId = source.CompanyId;
            target.CreatedAt = source.CreatedAt;
            target.CreatedByUserId = source.CreatedByUserId;
            target.CustomFilterValuesJson = source.CustomFilterValuesJson;
            target.DateRaised = source.DateRaised;
            target.Description = source.Description;
            target.Guid = source.Guid;
            target.Id = source.Id;
            // If ImageAssociations, Sections and the transaction id properties are reference
            // types, target and source share the same objects afterwards rather than copies, so a
            // change made through one is visible through the other.
            target.ImageAssociations = source.ImageAssociations;
            target.IsDeleted = source.IsDeleted;
            target.LockVersion = source.LockVersion;
            target.Name = source.Name;
            target.OwnedByUserId = source.OwnedByUserId;
            target.ProjectId = source.ProjectId;
            target.Sections = source.Sections;
            target.SequenceNumber = source.SequenceNumber;
            target.Status = source.Status;
            target.TemplateId = source.TemplateId;
            target.TransactionIds = source.TransactionIds;
            target.Type = source.Type;
            target.UnsubmittedId = source.UnsubmittedId;
            target.UnsubmittedTransactionIds = source.UnsubmittedTransactionIds;
            target.UpdatedAt = source.UpdatedAt;
            target.WbsItemDescription = source.WbsItemDescription;
            target.WbsItemId = source.WbsItemId;
            target.WbsItemNumber = source.WbsItemNumber;
            target.WbsProjectId = source.WbsProjectId;
        }

        /// <summary>
        /// Data flows from the DbAction source into the ApeAction target. ApplyVersion,
        /// ClientUpdatedAt, ClosedReason, CreatedAt, ImageAssociations, Sections, Type and
        /// UpdatedAt are not assigned here, so they keep whatever values the target already held.
        /// </summary>
        public override void BindToDbEntity(ApeAction target, DbAction source)
        {
            target.ActionType = source.ActionType;
            target.ClientCreatedAt = source.ClientCreatedAt;
            target.CompanyId = source.CompanyId;
            target.CreatedByUserId = source.CreatedByUserId;
            target.CustomFilterValuesJson = source.CustomFilterValuesJson;
            target.DateRaised = source.DateRaised;
            target.Description = source.Description;
            target.Guid = source.Guid;
            target.Id = source.Id;
            target.IsDeleted = source.IsDeleted;
            target.LockVersion = source.LockVersion;
            target.Name = source.Name;
            target.OwnedByUserId = source.OwnedByUserId;
            target.ProjectId = source.ProjectId;
            target.SequenceNumber = source.SequenceNumber;
            target.Status = source.Status;
            target.TemplateId = source.TemplateId;
            target.TransactionIds = source.TransactionIds;
            target.UnsubmittedId = source.UnsubmittedId;
            target.UnsubmittedTransactionIds = source.UnsubmittedTransactionIds;
            target.WbsItemDescription = source.WbsItemDescription;
            target.WbsItemId = source.WbsItemId;
            target.WbsItemNumber = source.WbsItemNumber;
            target.WbsProjectId = source.WbsProjectId;
        }
    }
}

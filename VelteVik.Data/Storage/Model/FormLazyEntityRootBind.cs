/*
 * Copies Form property values into an existing Form, taking them either from another Form or from
 * a DbForm storage row. Both overrides mutate the target in place and return nothing. BindToSelf
 * covers the longer list, including the approval, section and image properties, while
 * BindToDbEntity copies only the subset the row supplies and leaves the rest of the target
 * unchanged.
 */
namespace VelteVik.Data.Storage.Model
{
    using VelteVik.Data.Storage.DbModel;
    using System;

    /// <summary>
    /// Binds the Form model to its DbForm row type through LazyEntityRootBindBase; the two
    /// overrides hold all of its per-property copying.
    /// </summary>
    public class FormLazyEntityRootBind : LazyEntityRootBindBase<Form, DbForm>
    {
        /// <summary>
        /// A single shared instance built on first use of the class; no fields are declared here,
        /// so sharing it keeps no per-call state.
        /// </summary>
        public static FormLazyEntityRootBind Instance { get; } = new FormLazyEntityRootBind();

        /// <summary>
        /// Consists of plain assignments only. A null target or source throws at the first line,
        /// and a property newly added to Form stays uncopied until it is listed here too.
        /// </summary>
        public override void BindToSelf(Form target, Form source)
        {
            target.ApplyVersion = source.ApplyVersion;
            target.ApprovalApproverUserId = source.ApprovalApproverUserId;
            target.ApprovalRequesterUserId = source.ApprovalRequesterUserId;
            target.ApprovalStatus = source.ApprovalStatus;
            target.ClientCreatedAt = source.ClientCreatedAt;
            target.ClientUpdatedAt = source.ClientUpdatedAt;
            target.ClosedReason = source.ClosedReason;
            target.CreatedAt = source.CreatedAt;
            target.CreatedByUserId = source.CreatedByUserId;
            target.CustomFilterValuesJson = source.CustomFilterValuesJson;
            target.DateRaised = source.DateRaised;
            target.Guid = source.Guid;
            target.Id = source.Id;
            // If ImageAssociations and Sections are reference types, target and source hold the
            // same objects after this call rather than separate copies.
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
        /// Data flows from the DbForm source into the Form target. ApplyVersion, ClientUpdatedAt,
        /// ClosedReason, CreatedAt, ImageAssociations, Sections, Type and UpdatedAt are not
        /// assigned, so those properties keep their prior values on the target.
        /// </summary>
        public override void BindToDbEntity(Form target, DbForm source)
        {
            target.ApprovalApproverUserId = source.ApprovalApproverUserId;
            target.ApprovalRequesterUserId = source.ApprovalRequesterUserId;
            target.ApprovalStatus = source.ApprovalStatus;
            target.ClientCreatedAt = source.ClientCreatedAt;
            target.CreatedByUserId = source.CreatedByUserId;
            target.CustomFilterValuesJson = source.CustomFilterValuesJson;
            target.DateRaised = source.DateRaised;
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

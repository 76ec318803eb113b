/*
 * Wraps one project Form and its template for display and editing, giving list views their status
 * and approval text, icon and command set. Commands are enabled by write permission, approver
 * role, project and item sync state, and form status. Close, SaveToDraft and SaveToProject each
 * call EnsureFormClonedForEditing, set Status, and then call the base Save. Forms are read from
 * the project state container, which also supplies PDF checks and bytes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using NodaTime;
using NodaTime.Text;

using VelteVik.Common;
using VelteVik.Data;
using VelteVik.Data.Api;
using VelteVik.Data.Extensions;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.ViewModel
{
    public class ProjectFormViewModel : ProjectTemplatedItemViewModelBase<Form>
    {
        #region Properties
        
        #region ProjectFormSearchViewModel
        public bool CanDone { get; set; }
        public string ApprovalStatus
        {
            get
            {
                // When TemplatedItem is null or has no approval status, the status reads as None
                // and the property returns null.
                var status = (TemplatedItem?.ApprovalStatus).ToEnum(ApprovalStatuses.None);
                if (status == ApprovalStatuses.None)
                    return null;
                // for to-approve, show special text
                if (ProjectFormsViewModel.DoesItemMatchApprovalsFilter(this, @"ToApprove", _app.CurrentUser.Id))
                    return "To Approve";
                return status.ToDisplayString();
            }
        }
        public bool HasApprovalStatus
        {
            get { return (TemplatedItem?.ApprovalStatus).ToEnum(ApprovalStatuses.None) != ApprovalStatuses.None; }
        }
        public bool RequiresApprovalAction
        {
            get { return ProjectFormsViewModel.DoesItemMatchApprovalsFilter(this, @"ToAction", _app.CurrentUser.Id); }
        }
        /// <summary>
        /// With a null owner the name part is empty, giving e.g. "Open - Owned by ".
        /// </summary>
        public string StatusLine1 { get { return string.Format("{0} - Owned by {1}", Status, OwnedBy?.Name); } }
        public string StatusLine2 { get { return string.Format("Raised on {0:dddd dd MMM yyyy} by {1}", TemplatedItem?.DateRaised.ToDisplayTime(), CreatedBy?.Name); } }
        public override string Status { get { return TemplatedItem?.Status.ToString(); } }
        #endregion

        public override TransactionType NewTransactionType { get { return TransactionType.NEW_FORM; } }
        public override TransactionType UpdateTransactionType { get { return TransactionType.UPDATE_FORM; } }
        public override TransactionType DeleteTransactionType { get { return TransactionType.DELETE_FORM; } }
        #endregion

        public ProjectFormViewModel(IApp app, IProjectStateContainer projectStateContainer)
            : base(app, projectStateContainer)
        { }

        protected override ProjectTemplatedItemViewModelBase<Form> Clone()
        {
            return new ProjectFormViewModel(_app, ProjectStateContainer) { Template = Template, TemplatedItem = TemplatedItem};
        }

        #region Commands
        protected override void EnsureActions()
        {
            base.EnsureActions();
            
            // The project counts as synced only if this server's subscription list has an entry
            // for this project with SyncCompleted true; a missing entry counts as not synced.
            Func<bool> isProjectSynced = () => _app.GetSubscribedProjectsForServer(_projectStateContainer.ServerApi).FirstOrDefault(item => item.ProjectId == _projectStateContainer.Project.Id)?.SyncCompleted == true;
            Func<bool> isItemSynced = () => ErrorResponse == ErrorResponse.None;
            // True only while the current user is the assigned approver and the approval is
            // SUBMITTED, which lets Edit be offered to approvers who lack write access.
            Func<bool> isApprover = () => TemplatedItem.ApprovalApproverUserId == _app.CurrentUser.Id && TemplatedItem.IsApprovalStatus(ApprovalStatuses.SUBMITTED);
            // canWrite is passed only to the PDF commands; the other commands use UserHasWrite
            // instead.
            Func<bool> canWrite = () => isItemSynced() && isProjectSynced() && _projectStateContainer.GetPermissionLevelForUser(_app.CurrentUser) >= PermissionLevel.CreateRecords;
            Func<bool> canCreateTemplate = () => ProjectStateContainer.GetAllowedTemplatesForUser(_app.CurrentUser).Contains(TemplatedItem.TemplateId);

            Commands[@"Details"] = new DelegateCommand(() => true, () => NavigateTo(false));
            // Edit is offered only while the view is read-only and the form is not Closed.
            Commands[@"Edit"] = new DelegateCommand(() => (UserHasWrite() || isApprover()) && TemplatedItem?.Status != FormStatus.Closed && ReadOnly, () => NavigateTo(true));
            Commands[@"Cancel"] = new DelegateCommand(() => !ReadOnly && !IsInModal, Cancel);
            Commands[@"Delete"] = new DelegateCommand(() => (UserHasWrite() && TemplatedItem?.Status == FormStatus.Draft), Delete);
            Commands[@"Duplicate"] = new DelegateCommand(() => canCreateTemplate() && UserHasWrite(), Duplicate);
            Commands[@"Close"] = new DelegateCommand(() => (UserHasWrite() && TemplatedItem?.Status == FormStatus.Open), Close);
            // Save to Draft needs a Draft form, while Save to Project below also accepts an Open
            // form, as long as it is not Closed.
            Commands[@"Save"] = new DelegateCommand(() => Writeable && !DisableSave && UserHasWrite() && TemplatedItem?.Status == FormStatus.Draft, SaveToDraft) { Label = "Save to Draft" };
            Commands[@"SaveToProject"] = new DelegateCommand(() => Writeable && !DisableSave && UserHasWrite() && TemplatedItem?.Status != FormStatus.Closed, SaveToProject) { Label = "Save to Project" };
            Commands[@"Done"] = new DelegateCommand(() => CanDone, Back);

            // The first predicate limits the PDF commands to Closed forms.
            EnsurePdfCommands(() => TemplatedItem?.Status == FormStatus.Closed, canWrite);
        }

        protected override void OnIsSelectedChanged()
        {
            base.OnIsSelectedChanged();

            ICommand cmd;
            // When a selection change occurs, the GetPdf command's executing state is bound to a
            // new GetPdf task if an existing attachment task is found, and to null otherwise.
            if (Commands.TryGetValue(@"GetPdf", out cmd))
                (cmd as DelegateCommand)?.BindIsExecutingToTask(GetExistingAttachmentTask(TemplatedItem) == null ? null : GetPdf(), true);
        }
        #endregion
        protected override void OnTemplatedItemChanged(Form entity)
        {
            OnPropertyChanged(@"StatusLine1");
            OnPropertyChanged(@"StatusLine2");
            OnPropertyChanged(@"ApprovalStatus");
            OnPropertyChanged(@"HasApprovalStatus");
            OnPropertyChanged(@"RequiresApprovalAction");
            // HasPdf is recomputed only for a non-null entity; a null entity leaves the previous
            // value.
            if (entity != null)
                HasPdf = _projectStateContainer.CheckFormPdf(entity);
        }

        protected override ApeIcon GetIcon(Form entity)
        {
            // The primary glyph shows whether a PDF exists; the info glyph maps Draft to Blank,
            // Closed to CheckCircle and any other status, such as Open, to Check.
            var a = HasPdf ? ApeIconGlyph.FilePdf : ApeIconGlyph.File;
            var b = entity.Status == FormStatus.Draft
                ? ApeIconGlyph.Blank
                : entity.Status == FormStatus.Closed
                    ? ApeIconGlyph.CheckCircle
                    : ApeIconGlyph.Check;
            return new ApeIcon(a, null, b.WithType(ApeIconGlyphType.Info));
        }
        protected override EntityContainer<Form> GetEntityContainer()
        {
            return _projectStateContainer.Forms;
        }
        protected override List<Form> GetEntities()
        {
            return _projectStateContainer.GetForms();
        }

        protected override bool IsEntityDraft(Form entity)
        {
            return entity.Status == FormStatus.Draft;
        }

        public override Form CreateNewEntity()
        {
            // The new form has Id -1, today's date and the current user as owner, and is tied to
            // the current template.
            var form = new Form
            {
                Id = -1,
                ProjectId = _projectStateContainer.Project.Id,
                OwnedByUserId = _app.CurrentUser.Id,
                DateRaised = DateTime.Today,
                TemplateId = Template.Id,
                Type = @"Form",
                ClientCreatedAt = DateTimeOffset.Now,
            };
            return form;
        }

        protected override ProjectTemplatedItemViewModelBase<Form> CreateViewModelFromEntity(Form entity)
        {
            return new ProjectFormViewModel(_app, ProjectStateContainer)
            {
                Template = ProjectStateContainer.CoreStateContainer.Templates.GetById(entity.TemplateId),
                TemplatedItem = entity
            };
        }

        protected override void Duplicating(Form duplicateForm)
        {
            base.Duplicating(duplicateForm);
            // The copy starts with no approval status, approver or requester.
            duplicateForm.ApprovalStatus = null;
            duplicateForm.ApprovalApproverUserId = null;
            duplicateForm.ApprovalRequesterUserId = null;

            // Fields from every section of the copy are indexed by FieldId; the template is
            // materialized before its sections are read.
            var topLevelFields = duplicateForm.Sections.GetItems().SelectMany(item => item.Fields.GetItems()).ToLookup(item => item.FieldId);
            Template.Materialize();
            // Only fields from Regular template sections are cleared, so fields in other section
            // types keep their copied values; where several form fields share an id, only the
            // first is cleared.
            Template.Sections.GetItems().Where(item => item.SectionType == TemplateSection.SectionTypes.Regular).SelectMany(item => item.Fields.GetItems()).ToList()
                .ForEach(item =>
                {
                    var formField = topLevelFields[item.Id].FirstOrDefault();
                    formField?.Clear();
                });
        }

        

        public async Task Close()
        {
            // A form with a SUBMITTED approval is not closed; the user gets a message and nothing
            // changes.
            if (TemplatedItem.IsApprovalStatus(ApprovalStatuses.SUBMITTED))
            {
                await _app.ShowMessage(new AppMessage
                {
                    Title = @"Approval Pending",
                    Text = @"This Form has a pending approval. Please complete or clear it before closing."
                });
                return;
            }
            EnsureFormClonedForEditing();
            TemplatedItem.Status = FormStatus.Closed;
            // Closing through this method marks the reason as UserForced.
            TemplatedItem.ClosedReason = ClosedReason.UserForced;
            await Save();
        }

        public async Task SaveToDraft()
        {
            EnsureFormClonedForEditing();

            TemplatedItem.Status = FormStatus.Draft;
            await Save();
        }
        public async Task SaveToProject()
        {
            EnsureFormClonedForEditing();
            var originalStatus = TemplatedItem.Status;
            TemplatedItem.Status = FormStatus.Open;
            // If Save returns null, the earlier status is put back, so a Draft form stays Draft.
            if (await Save() == null)
                TemplatedItem.Status = originalStatus;
        }

        protected override byte[] GetPdf(Form item)
        {
            return _projectStateContainer.GetFormPdf(item);
        }
    }
}

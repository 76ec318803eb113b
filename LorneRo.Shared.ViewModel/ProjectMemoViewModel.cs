/*
 * Presents one project memo to the UI by deriving its status text, icon and named commands from
 * the memo's Status and RfiResponseStatus, and by carrying out the status changes that saving,
 * closing and sending bring. Project data such as memos, companies, permissions, templates and
 * PDFs comes from the project state container held by the base class. Every status-changing action
 * first calls EnsureFormClonedForEditing, then sets the new status, then awaits Save. Sending ends
 * with a confirmation prompt that can move the memo to Sent. A new memo gets its Type string and
 * its initial RFI state from the template type.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.ViewModel
{
    public class ProjectMemoViewModel : ProjectTemplatedItemViewModelBase<Memo>
    {
        /// <summary>
        /// Uses the overridden Status below, so an RFI that is awaiting a response shows that state
        /// here. A null OwnedBy leaves the name part empty.
        /// </summary>
        public string StatusLine1 => $"{Status} - Owned by {OwnedBy?.Name}";

        /// <summary>
        /// If TemplatedItem is null, the date part formats as empty text rather than throwing.
        /// </summary>
        public string StatusLine2 => $"Raised on {TemplatedItem?.DateRaised.ToDisplayTime():dddd dd MMM yyy} by {CreatedBy?.Name}";

        /// <summary>
        /// Closed takes priority over any RFI state. Otherwise an AwaitingResponse or Late RFI
        /// state replaces the memo status. For example, an Open memo whose RfiResponseStatus is
        /// Late shows Late's display string, and a Closed memo that is Late shows Closed.
        /// </summary>
        public override string Status
        {
            get
            {
                if (TemplatedItem == null)
                    return null;

                if (TemplatedItem.Status == MemoStatus.Closed)
                    return TemplatedItem.Status.ToDisplayString();

                if (TemplatedItem.RfiResponseStatus == MemoRequestForInformationResponseStatus.AwaitingResponse ||
                    TemplatedItem.RfiResponseStatus == MemoRequestForInformationResponseStatus.Late)
                    return TemplatedItem.RfiResponseStatus.ToDisplayString();
                return TemplatedItem.Status.ToDisplayString();
            }
        }

        public override TransactionType NewTransactionType => TransactionType.NEW_MEMO;
        public override TransactionType UpdateTransactionType => TransactionType.UPDATE_MEMO;
        public override TransactionType DeleteTransactionType => TransactionType.DELETE_MEMO;

        private Company _company;
        public Company Company
        {
            // The company is looked up from the recipient email on first read and cached,
            // including the empty fallback Company. A later change to RecipientEmail therefore
            // doesn't refresh it. TemplatedItem must be non-null on the first read.
            get { return _company = _company ?? _projectStateContainer.GetCompanyForRecipientEmail(TemplatedItem.RecipientEmail) ?? new Company(); }
        }

        public string CompanyName => Company.Name;
        /// <summary>
        /// An Id of 0 is reported as null, so callers get no id for a company that has Id 0.
        /// </summary>
        public int? CompanyId => Company.Id != 0 ? (int?)Company.Id : null;

        public ProjectMemoViewModel(IApp app, IProjectStateContainer projectStateContainer) : base(app, projectStateContainer)
        {
        }

        /// <summary>
        /// The copy shares the same Memo instance; it does not copy it.
        /// </summary>
        protected override ProjectTemplatedItemViewModelBase<Memo> Clone()
        {
            return new ProjectMemoViewModel(_app, ProjectStateContainer)
            {
                Template = this.Template,
                TemplatedItem = this.TemplatedItem
            };
        }

        protected override void EnsureActions()
        {
            base.EnsureActions();
            // Gives false when the project is not in the server's subscribed list or when
            // SyncCompleted is null.
            Func<bool> isProjectSynced = () => _app.GetSubscribedProjectsForServer(_projectStateContainer.ServerApi)
                                                        .FirstOrDefault(item => item.ProjectId == _projectStateContainer.Project.Id)?.SyncCompleted ?? false;
            Func<bool> isItemSynced = () => this.ErrorResponse == ErrorResponse.None;

            // Used only as the edit predicate handed to EnsurePdfCommands.
            Func<bool> canEdit = () => isItemSynced() && isProjectSynced() && _projectStateContainer.GetPermissionLevelForUser(_app.CurrentUser) >= PermissionLevel.CreateRecords;

            Commands["Details"] = new DelegateCommand(() => true,
                () => NavigateTo(false));

            // Edit is offered only while the view is read-only, and it is hidden for Closed or
            // Sent memos and for late RFIs.
            Commands["Edit"] = new DelegateCommand(() => UserHasWrite() &&
                                                     !(TemplatedItem?.Status == MemoStatus.Closed) &&
                                                     !(TemplatedItem?.Status == MemoStatus.Sent) &&
                                                     !(TemplatedItem?.RfiResponseStatus == MemoRequestForInformationResponseStatus.Late) &&
                                                     ReadOnly,
                () => NavigateTo(true));

            // Cancel applies only while editing and not inside a modal.
            Commands["Cancel"] = new DelegateCommand(() => !ReadOnly && !IsInModal,
                () => Cancel());

            // Only drafts can be deleted.
            Commands["Delete"] = new DelegateCommand(() => UserHasWrite() && TemplatedItem?.Status == MemoStatus.Draft,
                () => Delete());

            // Reads TemplatedItem.TemplateId without a null check, so TemplatedItem must be set
            // whenever this predicate is evaluated.
            Func<bool> canCreateTemplate = () => ProjectStateContainer.GetAllowedTemplatesForUser(_app.CurrentUser).Contains(TemplatedItem.TemplateId);

            Commands["Duplicate"] = new DelegateCommand(
                () => canCreateTemplate() &&
                      UserHasWrite(),
                Duplicate);

            Commands["Close"] = new DelegateCommand(() => UserHasWrite() && (TemplatedItem?.Status == MemoStatus.Open || TemplatedItem?.Status == MemoStatus.Sent),
                () => Close());

            // Save to Draft appears only for drafts. The two commands after it allow any memo that
            // is not Closed.
            Commands["Save"] = new DelegateCommand(() => Writeable && !DisableSave && UserHasWrite() && TemplatedItem?.Status == MemoStatus.Draft,
                () => SaveToDraft()) { Label = "Save to Draft" };

            Commands["SaveToProject"] = new DelegateCommand(() => Writeable && !DisableSave && UserHasWrite() && TemplatedItem?.Status != MemoStatus.Closed,
                () => SaveToProject()) { Label = "Save to Project" };

            Commands["SaveAndPrepareToSend"] = new DelegateCommand(() => Writeable && !DisableSave && UserHasWrite() &&
                                                                         TemplatedItem?.Status != MemoStatus.Closed,
                () => SaveAndPrepareToSend()) { Label = "Save and Prepare to Send" };

            // PDF commands are disabled for drafts.
            EnsurePdfCommands(() => TemplatedItem?.Status != MemoStatus.Draft, canEdit);

            // The registered Send command is captured before it is replaced, so both Send and
            // Resend keep its CanExecute check and add an RFI condition on top. Send covers
            // RfiNotSent and ResponseReceived, while Resend covers AwaitingResponse and Late. Both
            // commands open the same ShowSend flow.
            var originalSend = Commands["Send"];
            Commands["Send"] = new DelegateCommand(
                () => originalSend.CanExecute(null) &&
                      (TemplatedItem?.RfiResponseStatus == MemoRequestForInformationResponseStatus.ResponseReceived ||
                       TemplatedItem?.RfiResponseStatus == MemoRequestForInformationResponseStatus.RfiNotSent),
                ShowSend);

            Commands["Resend"] = new DelegateCommand(
                () => originalSend.CanExecute(null) &&
                      (TemplatedItem?.RfiResponseStatus == MemoRequestForInformationResponseStatus.AwaitingResponse ||
                       TemplatedItem?.RfiResponseStatus == MemoRequestForInformationResponseStatus.Late),
                ShowSend);
        }

        protected override void OnIsSelectedChanged()
        {
            // Binds the GetPdf command's busy state to a fresh GetPdf task only when an attachment
            // task already exists for the item. Otherwise it binds to null.
            base.OnIsSelectedChanged();
            (Commands["GetPdf"] as DelegateCommand)?.BindIsExecutingToTask(GetExistingAttachmentTask(TemplatedItem) == null ? null : GetPdf(), true); 
        }

        protected override ApeIcon GetIcon(Memo entity)
        {
            // The file glyph reflects HasPdf, the colour glyph reflects Status, and the badge
            // reflects Sent or the RFI state.
            var icon = HasPdf ? ApeIconGlyph.FilePdf : ApeIconGlyph.File;
            ApeIconGlyph colour, badge = ApeIconGlyph.Blank;

            switch (entity.Status)
            {
                case MemoStatus.Draft:
                    colour = ApeIconGlyph.Blank;
                    break;
                case MemoStatus.Closed:
                    colour = ApeIconGlyph.CheckCircle;
                    break;
                case MemoStatus.Sent:
                    colour = ApeIconGlyph.Check;
                    badge = ApeIconGlyph.RightCircle;
                    break;
                default:
                    colour = ApeIconGlyph.Check;
                    break;
            }

            // RFI badges override the Sent badge but never apply to Closed memos. For example, a
            // Sent RFI awaiting a response gets colour Check and badge Clock, not RightCircle.
            if (entity.Status != MemoStatus.Closed)
                switch (entity.RfiResponseStatus)
                {
                    case MemoRequestForInformationResponseStatus.AwaitingResponse:
                        badge = ApeIconGlyph.Clock;
                        break;
                    case MemoRequestForInformationResponseStatus.Late:
                        badge = ApeIconGlyph.LeftCircle;
                        break;
                }

            return new ApeIcon(icon, badge.WithType(ApeIconGlyphType.Info), colour.WithType(ApeIconGlyphType.Info));
        }

        protected override void OnTemplatedItemChanged(Memo entity)
        {
            // Both status lines depend on TemplatedItem, so they are re-announced whenever it
            // changes.
            OnPropertyChanged(nameof(StatusLine1));
            OnPropertyChanged(nameof(StatusLine2));

            if (entity != null)
                HasPdf = _projectStateContainer.CheckMemoPdf(entity);
        }

        protected override EntityContainer<Memo> GetEntityContainer()
        {
            return _projectStateContainer.Memos;
        }

        protected override List<Memo> GetEntities()
        {
            return _projectStateContainer.GetMemos();
        }
        protected override bool IsEntityDraft(Memo entity)
        {
            return entity.Status == MemoStatus.Draft;
        }

        public override Memo CreateNewEntity()
        {
            // Owner, project and template come from the current user, the open project and this
            // view model's Template, and DateRaised is today's local date.
            var form = new Memo
            {
                Id = -1,
                ProjectId = _projectStateContainer.Project.Id,
                OwnedByUserId = _app.CurrentUser.Id,
                DateRaised = DateTime.Today,
                TemplateId = this.Template.Id,
                ClientCreatedAt = DateTimeOffset.Now,
            };

            // Any template type other than MEMO_ISSUE and MEMO_RFI becomes GeneralMemo. Only RFIs
            // start at RfiNotSent, which is one of the states that enables the Send command.
            switch (Template.TemplateType)
            {
                default:
                    form.Type = "GeneralMemo";
                    break;
                case TemplateType.MEMO_ISSUE:
                    form.Type = "Issue";
                    break;
                case TemplateType.MEMO_RFI:
                    form.Type = "RFI";
                    form.RfiResponseStatus = MemoRequestForInformationResponseStatus.RfiNotSent;
                    break;
            }

            return form;
        }

        protected override void CreateSectionFieldSpecialFieldTypeHandling(Memo form, SectionFieldBase sectionField)
        {
            base.CreateSectionFieldSpecialFieldTypeHandling(form, sectionField);

            TemplateSectionFieldBase templateField = sectionField.Field;
            FormFieldBase formField = sectionField.FormField;

            // A recipient field shows "Name <email>" when a name is present and the bare email
            // otherwise.
            if (templateField.FieldType == FieldBase.FieldTypes.FT_RECIPIENT)
            {
                if (!string.IsNullOrWhiteSpace(form.RecipientName))
                {
                    formField.Value = $"{form.RecipientName} <{form.RecipientEmail}>";
                }
                else
                {
                    formField.Value = form.RecipientEmail;
                }
                
                // Each later DisplayValue change parses the field's Value back into the memo's
                // RecipientEmail and RecipientName. The subscription is disposed together with
                // this view model.
                sectionField.ObserveProperty(nameof(sectionField.DisplayValue))
                            .Subscribe(item =>
                            {
                                var memo = sectionField.Form as Memo;
                                Memo.ExtractEmailAndNameFromString(sectionField.FormField.Value,
                                                                    email =>
                                                                    {
                                                                        memo.RecipientEmail = email;
                                                                    },
                                                                    name =>
                                                                    {
                                                                        memo.RecipientName = name;
                                                                    });
                            })
                            .DisposeWith(this);
            }
        }

        protected override void Duplicating(Memo duplicateForm)
        {
            base.Duplicating(duplicateForm);
            // The template is materialized before SetFieldValue searches its fields.
            this.Template.Materialize();

            // A duplicate keeps the other field values but clears its attach-to, enforce-response,
            // estimated response date and copy-to fields.
            duplicateForm.SetFieldValue(Template, field => field.FieldType == FieldBase.FieldTypes.AttachTo, null);
            duplicateForm.SetFieldValue(Template, field => field.FieldType == FieldBase.FieldTypes.EnforceResponse, null);
            duplicateForm.SetFieldValue(Template, field => field.FieldType == FieldBase.FieldTypes.EstDateOfResponse, null);
            duplicateForm.SetFieldValue(Template, field => field.FieldType == FieldBase.FieldTypes.SendCopyTo, null);
        }

        protected override ProjectTemplatedItemViewModelBase<Memo> CreateViewModelFromEntity(Memo entity)
        {
            // The template is resolved from the entity's TemplateId rather than taken from this
            // view model.
            return new ProjectMemoViewModel(_app, ProjectStateContainer) { Template = ProjectStateContainer.CoreStateContainer.Templates.GetById(entity.TemplateId), TemplatedItem = entity };
        }

        public async Task Close()
        {
            EnsureFormClonedForEditing();

            // Closing always records ClosedByUser as the reason.
            TemplatedItem.Status = MemoStatus.Closed;
            TemplatedItem.ClosedReason = ClosedReason.ClosedByUser;
            await Save();
        }

        public async Task SaveToDraft()
        {
            EnsureFormClonedForEditing();
            TemplatedItem.Status = MemoStatus.Draft;

            await Save();
        }

        public async Task SaveToProject()
        {
            EnsureFormClonedForEditing();

            // If Save returns null, the status is put back. For example, a Draft that fails to
            // save returns to Draft instead of staying Open in memory.
            var originalStatus = TemplatedItem.Status;
            TemplatedItem.Status = MemoStatus.Open;

            if (await Save() == null)
            {
                TemplatedItem.Status = originalStatus;
            }
        }

        public async Task SaveAndPrepareToSend()
        {
            EnsureFormClonedForEditing();
            var originalStatus = TemplatedItem.Status;
            TemplatedItem.Status = MemoStatus.Open;

            if (await Save() == null)
            {
                TemplatedItem.Status = originalStatus;
            }
            else
            {
                // Only after a successful save does it trigger the PDF fetch and refresh command
                // states, because the Open status changes which commands apply.
                Commands["GetPdf"].Execute(null);
                RefreshAllCommands();
            }
        }

        protected override byte[] GetPdf(Memo item)
        {
            return _projectStateContainer.GetMemoPdf(item);
        }

        public override async Task SendFiltered(List<int> withFiles, List<int> withForms)
        {
            // The confirmation step runs only when InternalSend reports true.
            if (await InternalSend(TemplatedItem.RecipientEmail, withFiles, withForms))
            {
                // The prompt appears only for the first send: an RFI still at RfiNotSent, or a
                // non-RFI memo that is Open.
                if ((Template.TemplateType == TemplateType.MEMO_RFI && TemplatedItem?.RfiResponseStatus == MemoRequestForInformationResponseStatus.RfiNotSent) ||
                    (Template.TemplateType != TemplateType.MEMO_RFI && TemplatedItem?.Status == MemoStatus.Open))
                {
                    var message = new AppMessage
                    {
                        Title = "Confirm Send",
                        Text = "Did you actually send the composed email?",
                    };

                    var yes = new AppMessageCommand("Yes (Change to Sent)");

                    if (Template.TemplateType == TemplateType.MEMO_RFI)
                        yes = new AppMessageCommand("Yes (Change to Awaiting Response)");

                    message.Commands.Add(yes);
                    message.Commands.Add(new AppMessageCommand("No"));
                    
                    // The returned command is compared by reference with the yes instance, so any
                    // other answer leaves the memo unchanged.
                    if (await _app.ShowMessage(message) == yes)
                    {
                        this.EnsureFormClonedForEditing();
                        // Every confirmed send marks the memo Sent, and an RFI also moves to
                        // AwaitingResponse.
                        TemplatedItem.Status = MemoStatus.Sent;

                        if (Template.TemplateType == TemplateType.MEMO_RFI)
                            TemplatedItem.RfiResponseStatus = MemoRequestForInformationResponseStatus.AwaitingResponse;

                        await Save();
                    }
                }
            }
        }

        public async Task MoveToDefect()
        {
            // Simply closes the memo, so ClosedReason is set to ClosedByUser.
            await Close();
        }
    }
}

/*
 * Tracks a record's approval status in a form section and offers submit, approve, reject and clear
 * actions as commands, each enabled by the user's permission level, approver flag and the current
 * status. The status is stored as the enum name in FormField.Value and parsed back on read. Each
 * action checks its own prerequisites, asks Root.ViewModel.CanSave about the proposed status
 * change and gets the user's confirmation. It then saves with a callback that edits sibling fields
 * and sets the new status last. Setting the status raises notifications so that the commands, the
 * siblings' visibility and display, and enablement across the whole tree are read again.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using VelteVik.Data.Extensions;
using VelteVik.Data.Storage.Model;
using VelteVik.Common;

namespace LorneRo.Shared.ViewModel
{
    public class ApprovalStatusSectionField : SectionFieldBase<ApprovalStatuses>
    {
        /// <summary>
        /// Built once, on the first read of Commands. The command delegates read TypedValue and the
        /// current user each time they are evaluated, so the cached set does not go stale.
        /// </summary>
        public Dictionary<string, ICommand> _commands;

        public Dictionary<string, ICommand> Commands
        {
            get
            {
                if (_commands == null)
                {
                    _commands = new Dictionary<String, ICommand>();
                    SetupCommands(_commands);
                }

                // Only the dictionary is copied; the ICommand instances inside are shared with the
                // cache.
                return new Dictionary<String, ICommand>(_commands); //New instance to trigger UI update
            }
        }

        public override string DisplayValue
        {
            get
            {
                return TypedValue.ToDisplayDescription();
            }
        }

        protected override ApprovalStatuses GetTypedValue()
        {
            // NOT_SUBMITTED is the default value passed to ToEnum.
            return FormField.Value.ToEnum(ApprovalStatuses.NOT_SUBMITTED);
        }

        protected override void SetTypedValue(ApprovalStatuses value)
        {
            // Stores the enum name, which GetTypedValue parses back.
            FormField.Value = value.ToString();

            OnPropertyChanged("Commands");
            // Siblings re-read visibility and display text, and every item under Root, not just
            // this section, re-reads IsEnabled.
            Parent.Items.ForEach(item => { item.OnPropertyChanged("IsVisible"); item.OnPropertyChanged("DisplayValue"); });
            Root.Flatten().ForEach(item => { item.OnPropertyChanged("IsEnabled"); });
        }

        protected void SetupCommands(Dictionary<String, ICommand> commands)
        {
            var app = Container.Get<IApp>();
            // Levels are compared as integers, so any level whose value is at or above ReadWrite
            // counts as write access.
            var hasWrite = new Func<Boolean>(() => (int)ProjectStateContainer.GetPermissionLevelForUser(app.CurrentUser) >= (int)ProjectMember.PermissionLevels.ReadWrite);
            var canSubmit = new Func<Boolean>(() => hasWrite());
            var isAnApprover = new Func<Boolean>(() => ProjectStateContainer.GetProjectMemberForUser(app.CurrentUser)?.CanApprove == true);
            // Needs both the member's CanApprove flag and the section's approver field set to the
            // current user. With no approver selected, GetApproverUserId is null and the
            // comparison is false.
            var isTheApprover = new Func<Boolean>(() => isAnApprover() && GetApproverUserId() == app.CurrentUser.Id);
            // Resulting state table: NOT_SUBMITTED offers Submit. SUBMITTED offers Cancel to
            // writers who are not the assigned approver, and Approve or Reject to the assigned
            // approver. REJECTED and APPROVED offer Cancel to writers.
            commands["SubmitForApproval"] = new DelegateCommand(() => canSubmit() && TypedValue == ApprovalStatuses.NOT_SUBMITTED, () => Submit()) { Label = "Submit for Approval" };
            // The assigned approver cannot withdraw a submission, even with write access.
            commands["CancelSubmit"] = new DelegateCommand(() => canSubmit() && !isTheApprover() && TypedValue == ApprovalStatuses.SUBMITTED, () => Cancel()) { Label = "Cancel Submission" };
            commands["Approve"] = new DelegateCommand(() => isTheApprover() && TypedValue == ApprovalStatuses.SUBMITTED, () => Approve()) { Label = "Approve" };
            commands["Reject"] = new DelegateCommand(() => isTheApprover() && TypedValue == ApprovalStatuses.SUBMITTED, () => Reject()) { Label = "Reject" };
            commands["CancelReject"] = new DelegateCommand(() => canSubmit() && TypedValue == ApprovalStatuses.REJECTED, () => Cancel()) { Label = "Clear Rejection" };
            commands["CancelApproval"] = new DelegateCommand(() => canSubmit() && TypedValue == ApprovalStatuses.APPROVED, () => Cancel()) { Label = "Clear Approval" };
        }

        protected int? GetApproverUserId()
        {
            // FirstOrDefault gives null when the section has no approver item; a null passes
            // through the cast and yields a null id.
            var item = Parent.Items.FirstOrDefault(item2 => item2.Field.FieldType == FieldBase.FieldTypes.FT_APPROVAL_APPROVER);
            var field = (UserSectionField)item;

            return field?.FormField?.UserId;
        }

        protected async void Submit()
        {
            var app = Container.Get<IApp>();

            var approverUserId = GetApproverUserId();
            // Submitting requires an approver to be chosen first.
            if (!approverUserId.HasValue)
            {
                await app.ShowMessage(new AppMessage { Title = "Approver Required", Text = "Please select an Approver before submitting for approval." });
                return;
            }

            // The confirmation only appears when CanSave accepts the prospective change to
            // SUBMITTED. A refusal or any answer other than OK saves nothing.
            if (!await Root.ViewModel.CanSave(true, tree => new[] { tree.CreateChange(this, ApprovalStatuses.SUBMITTED) })
                || await app.ShowMessage(new AppMessage { Title = "Submit for Approval", Text = "This will Save to Project and submit the record for Approval. Are you sure you want to continue?", Commands = AppMessage.OkCancelCommands }) != AppMessage.OkCommand)
            {
                return;
            }

            // Submit passes true as Save's second argument, where the other actions pass false.
            await Root.ViewModel.Save(() =>
            {
                // The section is cleared before the requester is marked, so an earlier requester,
                // signature or date is wiped while the approver is kept. If no requester option
                // matches the current user's id, IfDefined selects nothing.
                ClearApprovalSection();

                //Save the submitting user ID to the system field
                var submitterItem = Parent.Items.FirstOrDefault(item => item.Field.FieldType == FieldBase.FieldTypes.FT_APPROVAL_REQUESTER);
                ((UserSectionField)submitterItem).FieldOptions.FirstOrDefault(item => item.Id == app.CurrentUser.Id.ToString()).IfDefined(item => item.IsSelected = true);

                // Set last, so its notifications fire after the sibling edits above.
                TypedValue = ApprovalStatuses.SUBMITTED;
            }, true);
        }

        protected async void Approve()
        {
            var app = Container.Get<IApp>();
            // Approval needs both the first signature box and the first date field in the section
            // to hold values.
            var sigItem = (SignatureSectionField)Parent.Items.FirstOrDefault(item => item.Field.ControlType == FieldBase.ControlTypes.CT_SIGNATURE_BOX);
            var dateItem = (DateSectionField)Parent.Items.FirstOrDefault(item => item.Field.ControlType == FieldBase.ControlTypes.CT_DATE);
            if (!sigItem.FieldHasValue() || !dateItem.FieldHasValue())
            {
                await app.ShowMessage(new AppMessage { Title = sigItem.DisplayName + " Required", Text = "Please Sign and Date the Approval before approving." });
                return;
            }

            if (!await Root.ViewModel.CanSave(true, tree => new[] { tree.CreateChange(this, ApprovalStatuses.APPROVED) })
                || await app.ShowMessage(new AppMessage { Title = "Approve", Text = "Are you sure you want to Approve this record?", Commands = AppMessage.OkCancelCommands }) != AppMessage.OkCommand)
            {
                return;
            }

            await Root.ViewModel.Save(() =>
            {
                TypedValue = ApprovalStatuses.APPROVED;
            }, false);
        }

        /// <summary>
        /// Unlike Approve, there are no field prerequisites, and the section is not cleared.
        /// </summary>
        protected async void Reject()
        {
            var app = Container.Get<IApp>();
            if (!await Root.ViewModel.CanSave(true, tree => new[] { tree.CreateChange(this, ApprovalStatuses.REJECTED) })
                || await app.ShowMessage(new AppMessage { Title = "Reject", Text = "Are you sure you want to Reject this record?", Commands = AppMessage.OkCancelCommands }) != AppMessage.OkCommand)
            {
                return;
            }

            await Root.ViewModel.Save(() =>
            {
                TypedValue = ApprovalStatuses.REJECTED;
            }, false);
        }

        /// <summary>
        /// Shared by CancelSubmit, CancelReject and CancelApproval. It wipes the section and
        /// returns the status to NOT_SUBMITTED.
        /// </summary>
        protected async void Cancel()
        {
            var app = Container.Get<IApp>();
            if (!await Root.ViewModel.CanSave(true, tree => new[] { tree.CreateChange(this, ApprovalStatuses.NOT_SUBMITTED) })
                || await app.ShowMessage(new AppMessage { Title = "Clear", Text = "Are you sure you want to clear this approval section and reset to Not Submitted?", Commands = AppMessage.OkCancelCommands }) != AppMessage.OkCommand)
            {
                return;
            }

            await Root.ViewModel.Save(() =>
            {
                ClearApprovalSection();

                TypedValue = ApprovalStatuses.NOT_SUBMITTED;
            }, false);
        }

        /// <summary>
        /// Callers set the status after calling this, so the final status holds even though this
        /// item is among those cleared.
        /// </summary>
        protected void ClearApprovalSection()
        {
            //Do not clear the approver and statement fields
            Parent.Items.Where(item => item.Field.FieldType != FieldBase.FieldTypes.FT_APPROVAL_APPROVER
                                        && !(item.Field.FieldType == FieldBase.FieldTypes.Statement)).ToList().ForEach(item => { item.Clear(); });
        }
    }
}

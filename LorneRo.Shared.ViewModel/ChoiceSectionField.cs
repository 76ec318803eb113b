/*
 * Backs a choice question (yes/no, yes/no/N/A, A/B/C or multiple choice) that can also link one
 * attached action, form or memo, whose kind is set by a draft template. The attached item is
 * looked up lazily from FormField.LinkedBaseFormId and cached in _attachedForm. The setter writes
 * the reference back, raises change notifications that also clear the cache, and rebuilds
 * Commands. SetupCommands creates the View/Create/Attach/Detach/Edit commands when a draft
 * template exists and registers this object as a transaction observer on both state containers.
 * Later transactions of the listed types post a command rebuild onto the app's synchronization
 * context. Creating an item opens the matching editor, whose PreSave commits the transaction and
 * attaches the saved entity here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using VelteVik.Common;
using System.Windows.Input;
using System.Threading.Tasks;

namespace LorneRo.Shared.ViewModel
{
    public class ChoiceSectionField : ListSectionField, ITransactionObserver
    {
        /// <summary>
        /// Transaction types that make HandleTransactionApplied rebuild the commands and refresh
        /// the action text properties; transactions of any other type are ignored.
        /// </summary>
        static readonly TransactionType[] ResetupCommandsTransactions = new[] { TransactionType.NEW_ACTION, TransactionType.UPDATE_ACTION, TransactionType.SyncDown, TransactionType.SyncUp };

        public ChoiceSectionField()
        {
            // Listening to its own PropertyChanged lets every "AttachedForm" notification,
            // including the one raised by the setter and by Reset, drop the cached entity.
            PropertyChanged += ChoiceSectionField_PropertyChanged;
        }

        void ChoiceSectionField_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Clearing the cache forces the next read of AttachedForm to resolve LinkedBaseFormId
            // again; without it the getter would keep returning the entity found before the link
            // changed.
            if (e.PropertyName == "AttachedForm")
            {
                _attachedForm = null;
            }
        }

        public Dictionary<string, ICommand> Commands { get; protected set; }

        public override string DisplayValue
        {
            get
            {
                // For example, Question "Guard fitted?" and a base display value of "Yes" give
                // "Guard fitted? Yes".
                return string.Format("{0} {1}", Question, base.DisplayValue);
            }
        }

        public string Question
        {
            get
            {
                // For related-form choices the question text is the field's stored value, not the
                // template details.
                if (Field.FieldType == FieldBase.FieldTypes.RelatedFormChoice)
                {
                    return FormField.Value;
                }

                // With a per-row question, Details holds a bracketed list and FormulaRowIndex
                // selects the entry, so the index must fall inside that list; otherwise the whole
                // Details string is the question.
                return HasUniqueQuestionPerRow ? Field.DetailsAsArray()[FormulaRowIndex] : Field.Details;
            }
        }

        public bool HasUniqueQuestionPerRow
        {
            get
            {
                if (Parent != null)
                {
                    // Only a field inside a numbered row qualifies, and Details must be bracketed
                    // and contain a comma: "[Q1,Q2]" gives true, while "[Q1]" gives false.
                    if (Parent.RowNumber.HasValue
                        && Field.Details.StartsWith("[") && Field.Details.EndsWith("]"))
                    {
                        return Field.Details.Contains(",");
                    }
                }
                return false;
            }
        }
        
        public bool HasActionAndNoDraftActionTemplate
        {
            get
            {
                return HasAction && !HasDraftAttachedFormTemplate;
            }
        }

        public bool HasDraftAttachedFormTemplate
        {
            get
            {
                return DraftAttachedFormTemplate != null;
            }
        }

        public int? LinkedDraftTemplateId
        {
            get
            {
                // The linked template id takes precedence, falling back to the draft action
                // template id; it is null when both are unset.
                return Field.LinkedDraftTemplateId ?? Field.DraftActionTemplateId;
            }
        }

        public Template DraftAttachedFormTemplate
        {
            get
            {
                // Whether this lookup finds a template decides if the question supports an
                // attached item at all, and so whether any commands are built.
                return ProjectStateContainer.CoreStateContainer.Templates.GetById(LinkedDraftTemplateId);
            }
        }

        public bool HasAction
        {
            get
            {
                return AttachedForm != null;
            }
        }

        IFormBase _attachedForm;

        public IFormBase AttachedForm
        {
            get
            {
                if (_attachedForm == null)
                {
                    // The draft template's type decides which collection LinkedBaseFormId is
                    // resolved against. A missing template yields no attached item, and any
                    // unlisted type throws. A lookup that returns null leaves the cache empty, so
                    // the lookup runs again on the next read.
                    switch (DraftAttachedFormTemplate?.TemplateType)
                    {
                        case TemplateType.ACTION:
                            _attachedForm = ProjectStateContainer.FindEntityForEntityReference(ProjectStateContainer.Actions, FormField.LinkedBaseFormId);
                            break;
                        case TemplateType.FORM:
                            _attachedForm = ProjectStateContainer.FindEntityForEntityReference(ProjectStateContainer.Forms, FormField.LinkedBaseFormId);
                            break;
                        case TemplateType.MEMO_GENERAL:
                        case TemplateType.GenericMemo:
                        case TemplateType.GenericMemoJP:
                            _attachedForm = ProjectStateContainer.FindEntityForEntityReference(ProjectStateContainer.Memos, FormField.LinkedBaseFormId);
                            break;
                        case null:
                            _attachedForm = null;
                            break;
                        default:
                            throw new InvalidOperationException(string.Format("Cannot have attached form of type {0}", DraftAttachedFormTemplate.TemplateType));
                    }
                }
                return _attachedForm;
            }
            set
            {
                // An entity with no transaction ids yet but with unsubmitted ones is referenced by
                // its first unsubmitted transaction id instead of by Id.
                var withTransactionIds = value as EntityRoot;
                if (withTransactionIds != null && withTransactionIds.TransactionIds.Count == 0 && withTransactionIds.UnsubmittedTransactionIds.Count > 0)
                {
                    FormField.LinkedBaseFormId = new EntityReference { SubmitterTransactionId = withTransactionIds.UnsubmittedTransactionIds.First() };
                }
                else if (value != null)
                {
                    FormField.LinkedBaseFormId = new EntityReference { Id = value.Id };
                }
                else
                {
                    FormField.LinkedBaseFormId = null;
                }

                // Raising "AttachedForm" also clears _attachedForm through the constructor's
                // handler, so dependent properties read the newly stored reference.
                OnPropertyChanged("AttachedForm");
                OnPropertyChanged("HasAction");
                OnPropertyChanged("ActionText");
                OnPropertyChanged("HasActionShortDescription");
                OnPropertyChanged("ActionShortDescription");
                OnPropertyChanged("DisplayValue");

                // Rebuilding the commands lets their CanExecute conditions reflect the new
                // attachment state.
                SetupCommands();
            }
        }

        public string ActionText
        {
            get
            {
                // For example, template name "Corrective Action" and sequence number 12 give
                // "Corrective Action - 12". With nothing attached, only the name is returned,
                // which is null when no published template exists.
                var publishedTemplate = ProjectStateContainer.CoreStateContainer.GetLatestPublishedTemplate(LinkedDraftTemplateId);
                if (!HasAction)
                {
                    return publishedTemplate?.Name;
                }
                // Boxing SequenceNumber to object lets ?? fall back to StatusText when the
                // sequence number is null.
                return string.Format("{0} - {1}", publishedTemplate?.Name, (object)AttachedForm.SequenceNumber ?? AttachedForm.StatusText);
            }
        }

        public string ActionShortDescription
        {
            get
            {
                return AttachedForm?.Name;
            }
        }

        public bool HasActionShortDescription
        {
            get
            {
                return !string.IsNullOrWhiteSpace(ActionShortDescription);
            }
        }

        [DependsOn("TypedValue", "HasAction", "HasDraftAttachedFormTemplate")]
        public bool CanInteractWithAction
        {
            get
            {
                // True only when a draft template exists and either an answer has been typed or an
                // item is already attached.
                return (!string.IsNullOrWhiteSpace(TypedValue) || HasAction) && HasDraftAttachedFormTemplate;
            }
        }

        List<string> Options
        {
            get
            {
                // The built-in control types use fixed option lists, multiple choice uses the
                // field's configured answers, and every other control type offers no options.
                switch (Field.ControlType)
                {
                    case FieldBase.ControlTypes.CT_YES_NO_QUESTION:
                        return new List<string> { "Yes", "No" };
                    case FieldBase.ControlTypes.CT_YES_NO_NA_QUESTION:
                        return new List<string> { "Yes", "No", "N/A" };
                    case FieldBase.ControlTypes.ABC_CS:
                        return new List<string> { "A", "B", "C" };
                    case FieldBase.ControlTypes.CT_MULTIPLE_CHOICE_QUESTION:
                        return Field.Answers;
                    default:
                        return new List<string>();
                }
            }
        }

        protected override SectionFieldOptions CreateOptions()
        {
            // Commands are set up before options are built. The stored value is split on commas to
            // mark the selected options, so "Yes,N/A" selects two entries.
            SetupCommands();
            var selectedOptions = FormField.Value.SplitAndTrim(',');
            return new SectionFieldOptions(this).SetOptions(Options, selectedOptions);
        }

        void SetupCommands()
        {
            if (HasDraftAttachedFormTemplate)
            {
                // The dictionary is created, and the observers are registered, only when Commands
                // is null. Later calls therefore reuse the same command objects instead of
                // registering again.
                if (Commands == null)
                {
                    Commands = new Dictionary<string, ICommand>();
                    Commands["ViewAction"] = new DelegateCommand(() => HasAction, ViewAction) { Label = "View" };
                    Commands["CreateAction"] = new DelegateCommand(() => !HasAction && CanAccessActionTemplate() && DraftAttachedFormTemplate.IsActive, () => CreateAttachedForm()) { Label = "Create" };
                    Commands["AttachAction"] = new DelegateCommand(() => !HasAction && CanAccessActionTemplate(), AttachAction) { Label = "Attach" };
                    Commands["DetachAction"] = new DelegateCommand(() => HasAction, DetachAction) { Label = "Detach" };
                    Commands["EditAction"] = new DelegateCommand(() => CanAccessAction() && !AttachedForm.IsClosed, EditAction) { Label = "Edit" };

                    ProjectStateContainer.RegisterTransactionObserver(this);
                    ProjectStateContainer.CoreStateContainer.RegisterTransactionObserver(this);
                }
                else
                {
                    // A new dictionary that holds the same commands gives the "Commands"
                    // notification a different reference than before.
                    Commands = Commands == null ? null : new Dictionary<string, ICommand>(Commands);
                }
            }
            else
            {
                // Without a draft template there are no commands, so no actions can be offered for
                // this question.
                Commands = null;
            }
            OnPropertyChanged("Commands");
        }

        protected bool CanAccessActionTemplate()
        {
            // The user may use the template only if its id is in the list of templates allowed for
            // the current user.
            return HasDraftAttachedFormTemplate && ProjectStateContainer.GetAllowedTemplatesForUser(App.CurrentUser).Contains((int)DraftAttachedFormTemplate.Id);
        }

        protected bool CanAccessAction()
        {
            // Editing also requires that the current user owns or created the attached item.
            return HasAction && App.CurrentUser.OwnsOrCreatedForm(AttachedForm);
        }
        
        protected override SectionFieldOptions PrepareOptions(SectionFieldOptions options)
        {
            // Options are returned unchanged, with no extra preparation for choice fields.
            return options;
        }

        public override void Reset()
        {
            // After the base reset, these notifications make bindings re-read the options and
            // attachment state. Raising "AttachedForm" also clears the cache.
            base.Reset();
            OnPropertyChanged("Options");
            OnPropertyChanged("AttachedForm");
            OnPropertyChanged("HasAction");
            OnPropertyChanged("ActionText");
            OnPropertyChanged("HasActionShortDescription");
            OnPropertyChanged("ActionShortDescription");
        }

        protected override void SetTypedValue(string value)
        {
            base.SetTypedValue(value);

            // Auto-creation runs only when nothing is attached, a draft template exists and the
            // user may use it. The answer is matched case-insensitively against the
            // comma-separated AutoPopupActionOn list, so a list of "No,N/A" with the answer "no"
            // opens the create flow.
            if (AttachedForm == null && DraftAttachedFormTemplate != null && CanAccessActionTemplate())
            {
                var autoPopupActionOn = Field.AutoPopupActionOn.SplitAndTrim(',');
                if (autoPopupActionOn.Count > 0 && autoPopupActionOn.ContainsIgnoreCase(value))
                {
                    CreateAttachedForm();
                }
            }

            // Notifying "Commands" makes bindings re-evaluate which commands are available after
            // the answer changes.
            OnPropertyChanged("Commands");
        }

        protected override IEnumerable<string> InternalValidate()
        {
            // An empty PermittedAnswers list accepts any answer. With "Yes" permitted, an answer
            // of "No" yields one validation message.
            var permittedAnswers = Field.PermittedAnswers.SplitAndTrim(',');
            if (permittedAnswers.Count > 0 && !permittedAnswers.ContainsIgnoreCase(FormField.Value))
            {
                yield return string.Format("Answer must be '{0}' for question '{1}'", Field.PermittedAnswers, Field.Details);
            }
        }

        protected async Task CreateAttachedForm()
        {
            var publishedTemplate = ProjectStateContainer.CoreStateContainer.GetLatestPublishedTemplate(LinkedDraftTemplateId);
            // Nothing opens when the capability check refuses creation for the published template.
            if (!await ApeCapabilities.SupportsTemplate(publishedTemplate, ApeCapabilitiesAction.Create, true))
            {
                return;
            }

            // The published template's type maps to a model class, and that class picks the editor
            // view model; any other class opens nothing.
            var formClassType = Template.TemplateTypeToFormClassType(publishedTemplate.TemplateType);

            if (formClassType == typeof(VelteVik.Data.Storage.Model.Form))
            {
                var formViewModel = new ProjectFormViewModel(App, ProjectStateContainer);
                formViewModel.Template = publishedTemplate;
                formViewModel.ReadOnly = false;
                formViewModel.FormOpenedFrom = FormOpenedFromSource.QuestionLink;
                formViewModel.BuildSectionFields();
                formViewModel.EvaluateAllFormulas(formViewModel.SectionFields);

                // The PreSave handler links the saved item back to this question.
                formViewModel.PreSave += ProjectActionViewModel_PreSave;

                App.NavigateShellFrameDrillDown(formViewModel);
            }
            else if (formClassType == typeof(ApeAction))
            {
                var actionViewModel = new ProjectActionViewModel(App, ProjectStateContainer);
                actionViewModel.Template = publishedTemplate;
                actionViewModel.ReadOnly = false;
                actionViewModel.FormOpenedFrom = FormOpenedFromSource.QuestionLink;
                actionViewModel.BuildSectionFields();

                // Only actions are prefilled. The template is materialized first so its fields can
                // be matched by field type, and each of the five field types receives the matching
                // ActionPrefills value, or null when there are no prefills.
                publishedTemplate.Materialize();
                PrefillAttachedActionFields(publishedTemplate, actionViewModel.TemplatedItem);

                actionViewModel.EvaluateAllFormulas(actionViewModel.SectionFields);

                actionViewModel.PreSave += ProjectActionViewModel_PreSave;

                App.NavigateShellFrameDrillDown(actionViewModel);
            }
            else if (formClassType == typeof(VelteVik.Data.Storage.Model.Memo))
            {
                var memoViewModel = new ProjectMemoViewModel(App, ProjectStateContainer);
                memoViewModel.Template = publishedTemplate;
                memoViewModel.ReadOnly = false;
                memoViewModel.FormOpenedFrom = FormOpenedFromSource.QuestionLink;
                memoViewModel.BuildSectionFields();
                memoViewModel.EvaluateAllFormulas(memoViewModel.SectionFields);

                memoViewModel.PreSave += ProjectActionViewModel_PreSave;

                App.NavigateShellFrameDrillDown(memoViewModel);
            }
        }

        private void PrefillAttachedActionFields(Template publishedTemplate, ApeAction action)
        {
            action.SetFieldValue(publishedTemplate, item => item.FieldType == FieldBase.FieldTypes.FT_TYPE, Field.ActionPrefills?.ActionType);
            action.SetFieldValue(publishedTemplate, item => item.FieldType == FieldBase.FieldTypes.FT_DESCRIPTION, Field.ActionPrefills?.Description);
            action.SetFieldValue(publishedTemplate, item => item.FieldType == FieldBase.FieldTypes.ReceiveActionDescription, Field.ActionPrefills?.ShortDescription);
            action.SetFieldValue(publishedTemplate, item => item.FieldType == FieldBase.FieldTypes.FT_ACTION_REQUIRED, Field.ActionPrefills?.ActionRequired);
            action.SetFieldValue(publishedTemplate, item => item.FieldType == FieldBase.FieldTypes.FT_EXTERNAL_REFERENCE, Field.ActionPrefills?.ExternalReference);
        }

        private void ProjectActionViewModel_PreSave(object sender, UnsubmittedTransaction e)
        {
            // Commits the editor's pending transaction and attaches the first IFormBase among the
            // returned entities, or detaches if there is none. It then makes the editor read-only
            // and waits synchronously for it to navigate back.
            var saved = ProjectStateContainer.CommitTransaction(App.CurrentUser, e);
            AttachedForm = saved.OfType<IFormBase>().FirstOrDefault();
            var vm = (sender as IProjectTemplatedItemViewModel);
            vm.ReadOnly = true;
            vm.Back().Wait();
        }

        public void AttachAction()
        {
            // Opens a modal picker for existing items of the template's kind; the choice arrives
            // in OnActionSelectorActionSelected.
            IProjectItemSelectorViewModel actionSelectorViewModel = GetItemSelectorViewModel();
            actionSelectorViewModel.ItemSelected += OnActionSelectorActionSelected;
            App.ShowModal(actionSelectorViewModel as ViewModelBase);
        }

        private IProjectItemSelectorViewModel GetItemSelectorViewModel()
        {
            // Mirrors the type mapping in the AttachedForm getter; any other template type throws.
            if (DraftAttachedFormTemplate.TemplateType == TemplateType.ACTION)
            {
                return new ProjectActionsSelectorViewModel(ProjectStateContainer, LinkedDraftTemplateId);
            }
            else if (DraftAttachedFormTemplate.TemplateType == TemplateType.FORM)
            {
                return new ProjectFormsSelectorViewModel(ProjectStateContainer, LinkedDraftTemplateId);
            }
            else if (DraftAttachedFormTemplate.TemplateType == TemplateType.MEMO_GENERAL
                || DraftAttachedFormTemplate.TemplateType == TemplateType.GenericMemo
                || DraftAttachedFormTemplate.TemplateType == TemplateType.GenericMemoJP)
            {
                return new ProjectMemosSelectorViewModel(ProjectStateContainer, LinkedDraftTemplateId);
            }
            else
            {
                throw new Exception("Unknown Template Type");
            }
        }

        private void OnActionSelectorActionSelected(object sender, IFormBase e)
        {
            // An item already open in the app cannot be attached, and a message is shown instead.
            // A null selection skips this check and clears the link.
            if (e != null && App.IsFormAlreadyOpen(e.Id))
            {
                App.ShowMessage(new AppMessage()
                {
                    Title = "Form Already Open",
                    Text = "You cannot attach a form if it is already open"
                });
                return;
            }

            AttachedForm = e;
        }

        public void DetachAction()
        {
            // Clearing through the setter also sets LinkedBaseFormId to null, raises the
            // notifications and rebuilds the commands.
            AttachedForm = null;
        }

        public void ViewAction()
        {
            ViewOrEditAction(false);
        }

        public void EditAction()
        {
            ViewOrEditAction(true);
        }

        protected async void ViewOrEditAction(bool edit)
        {
            // The attached item's own TemplateId selects the template, not LinkedDraftTemplateId.
            // Only editing requires the capability check.
            var template = ProjectStateContainer.CoreStateContainer.Templates[AttachedForm.TemplateId];
            if (edit && !await ApeCapabilities.SupportsTemplate(template, ApeCapabilitiesAction.Edit, true))
            {
                return;
            }

            IProjectTemplatedItemViewModel viewmodel = null;
            // The editor type follows the runtime type of the attached item.
            if (AttachedForm is ApeAction)
            {
                viewmodel = new ProjectActionViewModel(App, ProjectStateContainer);
            }
            else if (AttachedForm is VelteVik.Data.Storage.Model.Form)
            {
                viewmodel = new ProjectFormViewModel(App, ProjectStateContainer);
            }
            else if (AttachedForm is VelteVik.Data.Storage.Model.Memo)
            {
                viewmodel = new ProjectMemoViewModel(App, ProjectStateContainer);
            }

            viewmodel.Form = AttachedForm;
            viewmodel.Template = template;
            viewmodel.ReadOnly = !edit;
            viewmodel.FormOpenedFrom = FormOpenedFromSource.QuestionLink;

            App.NavigateShellFrameDrillDown(viewmodel as ViewModelBase);
        }

        public override bool HasDifferentValue(SectionFieldBase other)
        {
            // Different linked ids count as a changed value even when the answers match; two null
            // links compare equal.
            if (FormField.LinkedBaseFormId?.Id != other.FormField.LinkedBaseFormId?.Id)
            {
                return true;
            }

            return base.HasDifferentValue(other);
        }

        public override FormulaResult GenerateFormulaResult(string prop)
        {
            switch (prop)
            {
                // Formulas can read "linked" as 1 when an item is attached and 0 otherwise; every
                // other property is handled by the base class.
                case "linked":
                    return FormulaResult.NumberValue(HasAction ? 1 : 0);
                default:
                    return base.GenerateFormulaResult(prop);
            }
        }

        /// <summary>
        /// Posted callback that refreshes the action text properties after a relevant transaction.
        /// </summary>
        void NotifyAttachedFormActionView(object state)
        {
            OnPropertyChanged("ActionText");
            OnPropertyChanged("HasActionShortDescription");
            OnPropertyChanged("ActionShortDescription");
        }

        void NotifySetupCommands(object state)
        {
            SetupCommands();
        }

        void ITransactionObserver.HandleTransactionApplied(StateContainerBase stateContainer, Transaction transaction, List<EntityRoot> associatedEntities)
        {
            // Both updates are posted to the app's synchronization context, so they run there
            // rather than on the thread that applied the transaction; nothing is posted when App
            // or its context is null.
            if (ResetupCommandsTransactions.Contains(transaction.TransactionType))
            {
                App?.SynchronizationContext?.Post(NotifySetupCommands, null);
                App?.SynchronizationContext?.Post(NotifyAttachedFormActionView, null);
            }
        }
    }
}

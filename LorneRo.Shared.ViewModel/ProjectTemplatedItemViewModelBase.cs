/*
 * Shows a template-driven form entity and lets the user edit it. The entity and its template are
 * turned into a tree of section fields, and the read-only versus writeable mode is tracked.
 * Saving, deleting, duplicating, PDF output and emailing are driven from here. On navigation the
 * tree is built, a locally autosaved copy may be restored through the nested FormStateSaver, and
 * app navigation is enabled or disabled to match the mode. Saving first reconciles with the stored
 * or server copy in CheckForm, then validates, commits a transaction and goes back. Field edits
 * feed formula re-evaluation through the static FormulaSectionField.EvaluateContext and trigger
 * throttled autosaves.
 */
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using VelteVik.Data.Storage.DbModel;

namespace LorneRo.Shared.ViewModel
{

    /// <summary>
    /// Subclasses supply entity lookup, the draft test, factories, cloning and PDF bytes through
    /// the abstract members. Everything else works on the inherited TemplatedItem and on the
    /// SectionFields tree built from Template. Mode changes, server transactions and field edits
    /// all come back through BuildSectionFields, CheckForm and the formula helpers below.
    /// </summary>
    public abstract class ProjectTemplatedItemViewModelBase<TEntity> : ProjectItemViewModelBase<TEntity>, IInterceptBack,
        IHasHeader, IProjectTemplatedItemViewModel, ITransactionObserver, IPrefixedHeaderItemViewModel where TEntity : EntityRoot, IFormBase, ILazyEntityRoot
    {
        public abstract string Status { get; }

        /// <summary>
        /// Starts true, so a new instance opens in view mode until Writeable is set, for example by
        /// NavigateTo, Duplicate or a restored autosave.
        /// </summary>
        private bool _readOnly = true;
        /// <summary>
        /// Prepended to HeaderTitle to form Header. The empty default makes Header equal to
        /// HeaderTitle.
        /// </summary>
        public string _headerPrefix = "";
        /// <summary>
        /// Guards Back against running twice while the unsaved-changes prompt is awaited. It is
        /// cleared when the user chooses to stay, or by ResetToStore after leaving.
        /// </summary>
        protected bool _backTriggered;

        /// <summary>
        /// Backing sources for the PreSave, PostSave and AfterBuildSectionFields events.
        /// Subscribers are attached through the custom add and remove accessors declared further
        /// down.
        /// </summary>
        private WeakEventSourceWithArgs<UnsubmittedTransaction> _preSave = new WeakEventSourceWithArgs<UnsubmittedTransaction>();
        private WeakEventSourceWithArgs<Dictionary<string, object>> _postSave = new WeakEventSourceWithArgs<Dictionary<string, object>>();
        private WeakEventSourceWithArgs<ProjectTemplatedItemViewModelBase<TEntity>> _afterBuildSectionFields = new WeakEventSourceWithArgs<ProjectTemplatedItemViewModelBase<TEntity>>();
        /// <summary>
        /// Serializes EnsureFormClonedForEditing. Without it, two callers could both see
        /// TemplatedItem as the persisted instance and each swap in a separate clone.
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// Snapshot of the entity taken the first time BuildSectionFields runs. CheckForm compares
        /// it with an incoming copy to find fields changed elsewhere. Setting it to null makes the
        /// next BuildSectionFields take a fresh snapshot.
        /// </summary>
        private TEntity _originalTemplatedItem;

        /// <summary>
        /// GetEntities returns the stored entities that CheckForm, ResetToStore and
        /// GetPersistedEntity search by Id. IsEntityDraft lets CanSave skip validation for drafts
        /// unless validation is forced.
        /// </summary>
        protected abstract List<TEntity> GetEntities();
        protected abstract bool IsEntityDraft(TEntity entity);
        public abstract TEntity CreateNewEntity();
        protected abstract ProjectTemplatedItemViewModelBase<TEntity> CreateViewModelFromEntity(TEntity entity);
        protected abstract ProjectTemplatedItemViewModelBase<TEntity> Clone();
        protected abstract byte[] GetPdf(TEntity item);

        /// <summary>
        /// Write access means a permission level of at least CreateRecords, compared as ints.
        /// External users need only that. Other users must also have created or own the entity, and
        /// its TemplateId must be among their allowed templates. Example: an internal user with
        /// CreateRecords who created the form, but whose allowed templates omit its TemplateId,
        /// gets false.
        /// </summary>
        public static bool CanEdit(IProjectStateContainer projectStateContainer, TEntity entity)
        {
            var user = Container.Get<IApp>().CurrentUser;
            var hasWrite = (int)projectStateContainer.GetPermissionLevelForUser(user) >= (int)PermissionLevel.CreateRecords;
            if (user.UserType != UserType.External)
            {
                var ownsOrCreatedFormOrProject = entity.CreatedByUserId == user.Id || (entity.OwnedByUserId == user.Id);
                var inAllowedTemplatesForProject = projectStateContainer.GetAllowedTemplatesForUser(user).Contains(entity.TemplateId);
                return hasWrite && ownsOrCreatedFormOrProject && inAllowedTemplatesForProject;
            }
            return hasWrite;
        }

        public FormOpenedFromSource FormOpenedFrom { get; set; }

        /// <summary>
        /// True only in writeable mode when the template enables form images. A null Template
        /// yields false through the null-coalescing operator.
        /// </summary>
        [DependsOn("Writeable")]
        public bool ShowAddImageButton => Writeable ? Template?.FormImagesEnabled ?? false : false;

        public FormStateSaver<TEntity> StateSaver { get { return _formStateSaver; } }
        protected FormStateSaver<TEntity> _formStateSaver;


        /// <summary>
        /// Exposes TemplatedItem through the interface. Setting a value that is not a TEntity
        /// stores null, because of the as cast.
        /// </summary>
        public IFormBase Form
        {
            get
            {
                return TemplatedItem;
            }
            set
            {
                TemplatedItem = value as TEntity;
            }
        }
        /// <summary>
        /// Invoked from NavigatingTo after a rescued autosave has replaced TemplatedItem and the
        /// view model has been made writeable.
        /// </summary>
        public Action<IProjectTemplatedItemViewModel> OnFormStateRestored = null;

        private Template _template;
        /// <summary>
        /// TemplateName and Header are both derived from Template, so all three change
        /// notifications are raised together. Assigning the same instance returns before any
        /// notification.
        /// </summary>
        public Template Template
        {
            get
            {
                return _template;
            }
            set
            {
                if (value == _template)
                {
                    return;
                }
                _template = value;
                OnPropertyChanged(nameof(Template));
                OnPropertyChanged(nameof(TemplateName));
                OnPropertyChanged(nameof(Header));
            }
        }
        private SectionsFieldsTree _sectionFields;
        public SectionsFieldsTree SectionFields
        {
            get
            {
                return _sectionFields;
            }
            set
            {
                if (value == _sectionFields)
                {
                    return;
                }
                _sectionFields = value;
                OnPropertyChanged(nameof(SectionFields));
            }
        }
        /// <summary>
        /// Navigation is only toggled while this instance is the navigated page outside a modal and
        /// ApeConstants.ManageNavigationInForm is set. Read-only mode re-enables app navigation;
        /// editing disables it, which leaves Back and its unsaved-changes prompt as the way out.
        /// Commands are refreshed and the tree is rebuilt because command predicates and formula
        /// evaluation depend on the mode.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                if (value == _readOnly)
                {
                    return;
                }
                _readOnly = value;
                if (IsNavigatedTo && !IsInModal && ApeConstants.ManageNavigationInForm)
                {
                    if (_readOnly)
                    {
                        _app.EnableNavigation();
                    }
                    else
                    {
                        _app.DisableNavigation();
                    }
                }
                OnPropertyChanged(nameof(ReadOnly));
                OnPropertyChanged(nameof(Writeable));
                RefreshAllCommands();
                // BuildSectionFields only recreates the tree when its form differs from
                // TemplatedItem. Switching to edit mode can swap in a clone through
                // EnsureFormClonedForEditing, which then forces a rebuild with formulas evaluated.
                BuildSectionFields();
            }
        }

        private bool _disableSave;
        /// <summary>
        /// Set by CheckForm when the user declines to reload after a server change. SaveEnabled is
        /// its inverse, so both notifications are raised.
        /// </summary>
        public bool DisableSave
        {
            get
            {
                return _disableSave;
            }
            set
            {
                if (value == _disableSave)
                {
                    return;
                }
                _disableSave = value;
                OnPropertyChanged(nameof(DisableSave));
                OnPropertyChanged(nameof(SaveEnabled));
            }
        }

        private bool _suppressUnsavedChangesOnNavigateAway;
        /// <summary>
        /// When true, ContinueAway lets navigation proceed without asking about unsaved changes,
        /// even in writeable mode.
        /// </summary>
        public bool SuppressUnsavedChangesOnNavigateAway
        {
            get
            {
                return _suppressUnsavedChangesOnNavigateAway;
            }
            set
            {
                if (value == _suppressUnsavedChangesOnNavigateAway)
                {
                    return;
                }
                _suppressUnsavedChangesOnNavigateAway = value;
                OnPropertyChanged(nameof(SuppressUnsavedChangesOnNavigateAway));
            }
        }

        public bool Writeable
        {
            get { return !ReadOnly; }
            set { ReadOnly = !value; }
        }

        public bool SaveEnabled
        {
            get
            {
                return !DisableSave;
            }
        }

        public virtual string ShortDesc { get { return TemplatedItem?.Name; } }
        /// <summary>
        /// Resolves WbsItemId against the project's work breakdown items. It falls back to the
        /// form's stored WBS description, then to a fixed placeholder text when neither is
        /// available.
        /// </summary>
        public string WBS
        {
            get
            {
                return _projectStateContainer.WorkBreakdownStructureItems.GetById(TemplatedItem?.WbsItemId)?.Display ??
                       Form.WbsItemDescription ?? "WBS item not set";
            }
        }
        /// <summary>
        /// OwnedBy and CreatedBy look up the user on every read, from the core state container, by
        /// the ids stored on TemplatedItem.
        /// </summary>
        public User OwnedBy
        {
            get
            {
                return _projectStateContainer.CoreStateContainer.Users.GetById(TemplatedItem.OwnedByUserId);
            }
        }

        public User CreatedBy
        {
            get
            {
                return _projectStateContainer.CoreStateContainer.Users.GetById(TemplatedItem.CreatedByUserId);
            }
        }

        /// <summary>
        /// Prefers the latest published template for Template's DraftTemplateId; when none is found
        /// it uses Template itself. The result is null when Template is null.
        /// </summary>
        public string TemplateName => (ProjectStateContainer.CoreStateContainer.GetLatestPublishedTemplate(Template?.DraftTemplateId) ?? Template)?.Name;
        /// <summary>
        /// Example: prefix "", template name "Inspection" and sequence number 12 give HeaderTitle
        /// "Inspection 12", and Header is the same.
        /// </summary>
        [DependsOn(nameof(HeaderTitle), nameof(HeaderPrefix))]
        public virtual string Header => HeaderPrefix + HeaderTitle;

        public string HeaderTitle => $"{TemplateName} {TemplatedItem?.SequenceNumber}";
        /// <summary>
        /// Only HeaderPrefix is notified here; Header picks up the change through the DependsOn
        /// attribute listing HeaderPrefix.
        /// </summary>
        public string HeaderPrefix
        {
            get { return _headerPrefix; }
            set
            {
                if (value != _headerPrefix)
                {
                    _headerPrefix = value;
                    OnPropertyChanged(nameof(HeaderPrefix));
                }
            }
        }

        public event EventHandler<UnsubmittedTransaction> PreSave
        {
            add { _preSave.Subscribe(value); }
            remove { _preSave.Unsubscribe(value); }
        }

        public event EventHandler<Dictionary<string, object>> PostSave
        {
            add { _postSave.Subscribe(value); }
            remove { _postSave.Unsubscribe(value); }
        }

        /// <summary>
        /// Save raises only PreSave. PostSave fires only when a caller invokes this method with its
        /// own argument dictionary.
        /// </summary>
        public void RaisePostSave(Dictionary<string, object> e)
        {
            _postSave.Raise(this, e);
        }

        public event EventHandler<ProjectTemplatedItemViewModelBase<TEntity>> AfterBuildSectionFields
        {
            add { _afterBuildSectionFields.Subscribe(value); }
            remove { _afterBuildSectionFields.Unsubscribe(value); }
        }

        public ProjectTemplatedItemViewModelBase(IApp app, IProjectStateContainer projectStateContainer)
            : base(app, projectStateContainer)
        {
        }

        protected override void OnIsSelectedChanged()
        {
            base.OnIsSelectedChanged();

            // Pre-materialize Template here to avoid deadlocking
            Task.Run(() => Template.Materialize(null));
        }

        /// <summary>
        /// The order matters. Navigation is first synced to the current mode. Then the instance
        /// registers as a transaction observer when view models are bound directly to the UI, so
        /// server updates reach HandleTransactionApplied. A new FormStateSaver is then created, a
        /// rescued copy may be restored, and finally the section-field tree is built.
        /// </summary>
        public override async Task NavigatingTo(bool isInModal)
        {
            await base.NavigatingTo(isInModal);

            if (!IsInModal && ApeConstants.ManageNavigationInForm)
            {
                if (_readOnly)
                {
                    _app.EnableNavigation();
                }
                else
                {
                    _app.DisableNavigation();
                }
            }
            if (ApeConstants.ViewModelsAreDirectlyBoundToUi)
            {
                _projectStateContainer.RegisterTransactionObserver(this);
            }
            // A fresh saver is created on each navigation. Its file name is fixed by the item's
            // ids at the time the name is first used.
            _formStateSaver = new FormStateSaver<TEntity>(this);

            var savedFormState = _formStateSaver.Load();
            // An item with Id -1 opened from a question link while other forms are open is never
            // offered a restore.
            var cameFromQuestion = TemplatedItem?.Id == -1 && _app.OpenFormList.Count > 0 && FormOpenedFrom == FormOpenedFromSource.QuestionLink;
            // The rescued copy must belong to the current project. A copy saved under another
            // project with the same file key is ignored.
            if (savedFormState != null && savedFormState.ProjectId == ProjectStateContainer?.Project?.Id && cameFromQuestion == false)
            {
                // Age is now minus the latest of the four timestamps. Example: the newest
                // timestamp is two days old, 2 days is under the 3-day limit, so the prompt is
                // shown. At four days old the copy is silently ignored.
                var lastFormChangeDate = (DateTimeOffset)DateTime.Now - new[] { savedFormState.ClientUpdatedAt, savedFormState.UpdatedAt, savedFormState.ClientCreatedAt, savedFormState.CreatedAt }.Max(t => t);

                var message = new AppMessage
                {
                    Title = "Load Saved State?",
                    Text = "We have rescued an unsaved version of this document, would you like to load it?"
                };

                if (lastFormChangeDate < TimeSpan.FromDays(3) && await _app.ShowPrompt(message))
                {
                    // A rescued copy whose Id differs from a positive persisted Id takes that Id,
                    // so it keeps matching the stored entity in CheckForm and ResetToStore.
                    if (TemplatedItem.Id > 0 && savedFormState.Id != TemplatedItem.Id)
                    {
                        savedFormState.Id = TemplatedItem.Id;
                    }
                    // only set if unsubmittedTransaction is still valid
                    if (savedFormState.UnsubmittedTransactionIds.Count > 0)
                    {
                        // Iterates a snapshot array, because ids are removed from the same
                        // collection inside the loop. Ids no longer present in
                        // UnsubmittedTransactions are dropped.
                        foreach (var id in savedFormState.UnsubmittedTransactionIds.ToArray())
                        {
                            if(!ProjectStateContainer.UnsubmittedTransactions.ContainsKey(id))
                            {
                                savedFormState.UnsubmittedTransactionIds.Remove(id);
                            }
                        }
                    }
                    // Setting Writeable afterwards runs the ReadOnly setter, which disables
                    // navigation, refreshes commands and builds the tree for the restored entity.
                    TemplatedItem = savedFormState;
                    Writeable = true;

                    OnFormStateRestored?.Invoke(this);

                    Log.Warning().Submit(new { formid = TemplatedItem.TemplateId, localformid = TemplatedItem.Id }, "FormStateRestored");
                }
            }
            // Runs whether or not a restore happened, so the tree always matches the current
            // TemplatedItem after navigation.
            BuildSectionFields();

            await ApeCapabilities.SupportsTemplate(Template, ApeCapabilitiesAction.View);
        }

        /// <summary>
        /// Routes closing the modal through Back, so the unsaved-changes prompt and the cleanup
        /// apply there too.
        /// </summary>
        public override async void CloseModal()
        {
            await Back();
        }
        /// <summary>
        /// If the user stays, the flag is reset and nothing else happens. Otherwise the modal is
        /// dismissed or the shell frame goes back. Then ResetToStore reloads the stored copy in
        /// read-only mode, the tree is dropped and the autosave file is deleted. After that
        /// deletion the saver writes nothing more.
        /// </summary>
        public async Task Back()
        {
            if (_backTriggered)
            {
                return;
            }
            _backTriggered = true;
            if (!IsNavigatedTo)
            {
                return;
            }
            if (!await ContinueAway())
            {
                _backTriggered = false;
                return;
            }

            if (IsInModal)
            {
                _app.DismissModal();
            }
            else
            {
                _app.NavigateShellFrameBack();
            }

            ResetToStore();
            SectionFields = null;

            _formStateSaver?.Clear();
        }

        public async Task Cancel()
        {
            await Back();
        }

        /// <summary>
        /// Replaces the edited copy with the stored entity of the same Id, or keeps the current one
        /// when none is stored. It also returns to read-only mode and re-arms Back.
        /// </summary>
        protected void ResetToStore()
        {
            TemplatedItem = GetEntities().FirstOrDefault(item => item.Id == TemplatedItem.Id) ??
                            TemplatedItem;

            ReadOnly = true;
            _backTriggered = false;
        }

        /// <summary>
        /// Prompts only in writeable mode when prompting is not suppressed. A result labelled
        /// "Stay" returns false. Any other result, including "Discard changes", returns true, and
        /// the discarding itself happens in Back through ResetToStore.
        /// </summary>
        public async Task<bool> ContinueAway()
        {
            if (Writeable && !SuppressUnsavedChangesOnNavigateAway)
            {
                var itemDisplayName = GetTemplateItemDisplayName();
                var message = new AppMessage
                {
                    Title = "Unsaved Changes",
                    Text = "There are unsaved changes to this " + itemDisplayName + ". Please select an action to take.",
                };

                message.Commands.Add(new AppMessageCommand("Stay"));
                message.Commands.Add(new AppMessageCommand("Discard changes"));
                var result = await _app.ShowMessage(message);
                if (result.Label == "Stay")
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Drafts pass without validation unless forceValidation is true. The tree is built on
        /// demand if missing, and withChanges is passed to Validate. Any errors are shown joined by
        /// newlines, and the method returns false.
        /// </summary>
        public async Task<bool> CanSave(bool forceValidation, Func<SectionsFieldsTree, IEnumerable<SectionsFieldsTree.ValidationChange>> withChanges = null)
        {
            if (IsEntityDraft(TemplatedItem) && forceValidation == false)
            {
                return true;
            }
            if (SectionFields == null)
            {
                BuildSectionFields();
            }
            var errors = await SectionFields.Validate(withChanges);
            if (errors.Count > 0)
            {
                var message = new AppMessage
                {
                    Title = "Validation Errors",
                    Text = string.Join(Environment.NewLine, errors)
                };
                await _app.ShowMessage(message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// All four conditions must hold: no error response, the project subscription has finished
        /// syncing (a missing subscription counts as not synced), a permission level of at least
        /// CreateRecords, and ownership or authorship of Form.
        /// </summary>
        public bool UserHasWrite()
        {
            var subscriptionInfo=_app.GetSubscribedProjectsForServer(_projectStateContainer.ServerApi)
                .FirstOrDefault(item => item.ProjectId == _projectStateContainer.Project.Id)
                ?.SyncCompleted;

            
            return ErrorResponse == ErrorResponse.None && 
                   (subscriptionInfo??false) &&
                   _projectStateContainer.GetPermissionLevelForUser(_app.CurrentUser) >= PermissionLevel.CreateRecords &&
                   _app.CurrentUser.OwnsOrCreatedForm(Form);
        }

        /// <summary>
        /// Returns null when CheckForm or validation stops the save. Otherwise it returns the
        /// created transaction, committed unless a PreSave handler marked it Handled. Before the
        /// transaction is built, the preSave callback and SectionFields.PreSave run, and
        /// ClientUpdatedAt is stamped.
        /// </summary>
        public async Task<UnsubmittedTransaction> Save(Action preSave = null, bool forceValidation = false)
        {
            if (!await CheckForm())
            {
                return null;
            }
            if (!await CanSave(forceValidation))
            {
                return null;
            }

            preSave?.Invoke();
            SectionFields.PreSave();

            TemplatedItem.ClientUpdatedAt = (DateTimeOffset)DateTime.Now;
            // New only when the item has neither submitted nor unsubmitted transaction ids.
            // Example: 0 submitted plus 1 unsubmitted gives 1, so an Update is created.
            var transactionType = TemplatedItem.TransactionIds.Count + TemplatedItem.UnsubmittedTransactionIds.Count == 0 ? NewTransactionType : UpdateTransactionType;

            // Form values of read-only section fields are nulled only while the transaction is
            // created, and Reset is called on each of them right afterwards.
            var resetAfter = SectionFields.Flatten().OfType<ReadOnlySectionField>().ToList();
            resetAfter.ForEach(item => item.FormField.Value = null);

            var unsubmittedFormTransaction = _projectStateContainer.CreateTransaction(transactionType, GetEntityContainer(), TemplatedItem);

            resetAfter.ForEach(item => item.Reset());
            
            // PreSave handlers receive the transaction before commit. If one sets Handled, the
            // commit, the entity replacement and the navigation back are all skipped.
            _preSave.Raise(this, unsubmittedFormTransaction);
            if (!unsubmittedFormTransaction.Handled)
            {
                this.Dispose("CheckForm");

                var list = _projectStateContainer.CommitTransaction(_app.CurrentUser, unsubmittedFormTransaction);

                // Takes a materialized clone of the first committed entity, or null when nothing
                // came back. Setting ReadOnly before Back means ContinueAway does not prompt.
                TemplatedItem = list?.FirstOrDefault()?.As<TEntity>()?.MaterializeClone()?.As<TEntity>();
                ReadOnly = true;

                await Back();
            }
            return unsubmittedFormTransaction;
        }

        /// <summary>
        /// Looks the item up by Id first. Failing that, and only when the Id is below -1, it takes
        /// the last entity whose UnsubmittedId equals it. Otherwise it falls back to the current
        /// TemplatedItem.
        /// </summary>
        public TEntity GetLatestEntity()
        {
            var id = TemplatedItem?.Id;
            var entities = GetEntityContainer();
            var entity = entities.GetById(id);
            if (entity == null)
            {
                entity = entities.Values.LastOrDefault(item => id < -1 && item.UnsubmittedId == id);
                if(entity==null)
                {
                    entity = TemplatedItem;
                }
            }
            return entity;
        }

        /// <summary>
        /// Returns true when saving may continue. When no stored entity has this Id, it looks for
        /// the newest transaction submitted from this device that matches one of the item's
        /// unsubmitted ids, and for the entity carrying it. When a stored entity exists, a
        /// differing LockVersion or a differing count of unsubmitted ids marks it as newer.
        /// </summary>
        protected async Task<bool> CheckForm()
        {
            var entities = GetEntities();

            TEntity refreshTemplatedItem = null;
            var foundEntity = entities.FirstOrDefault(t => t.Id == TemplatedItem.Id);
            if (foundEntity == null)
            {
                var unsubmittedTransactionIds = TemplatedItem.UnsubmittedTransactionIds.ToList();
                if (unsubmittedTransactionIds.Count > 0)
                {
                    var deviceId = ((ISettingsProvider)_app).GetSetting<string>(AppSetting.DeviceId);
                    var serverTransaction = _projectStateContainer
                        .GetTransactions().AsEnumerable().Reverse()
                        .FirstOrDefault(item => item.SubmittedFromDevice == deviceId && unsubmittedTransactionIds.Contains(item.SubmitterTransactionId));
                    if (serverTransaction != null)
                    {
                        // Searched newest first, so the latest entity whose TransactionIds include
                        // the server transaction is the one used.
                        refreshTemplatedItem = GetEntities().AsEnumerable().Reverse().FirstOrDefault(item => item.TransactionIds.Contains(serverTransaction.Id));
                    }
                }

            }else
            {
                foundEntity.Materialize(null);
                // Example: the local copy has LockVersion 3 and the stored entity has 4, so the
                // stored one becomes the refresh candidate even if no field changed.
                if (foundEntity.LockVersion != TemplatedItem.LockVersion || foundEntity.UnsubmittedTransactionIds.Count != TemplatedItem.UnsubmittedTransactionIds.Count)
                {
                    refreshTemplatedItem = foundEntity;
                }
            }

            try
            {
                if (refreshTemplatedItem == null)
                {
                    return true;
                }
                // Works on a materialized clone, so merging never edits the stored entity
                // directly.
                refreshTemplatedItem = (TEntity)refreshTemplatedItem.MaterializeClone();
                var sectionFieldsOriginal = GetFieldsToCompare(_originalTemplatedItem);
                var sectionFieldsCurrent = SectionFields.Flatten();
                var sectionFieldsIncoming = GetFieldsToCompare(refreshTemplatedItem);

                // Each original field is paired with the current and incoming fields of the same
                // Id; a missing partner is null.
                var sectionFieldsMap = sectionFieldsOriginal.Select(original => new
                {
                    original,
                    current = sectionFieldsCurrent.FirstOrDefault(current => current.Id == original.Id),
                    incoming = sectionFieldsIncoming.FirstOrDefault(incoming => incoming.Id == original.Id)
                }).ToList();

                // Fields are merged one by one only when the incoming tree has the same field
                // count and every original field has both partners. Any other shape falls through
                // to the whole-form reload logic below.
                if (sectionFieldsOriginal.Count == sectionFieldsIncoming.Count &&
                    sectionFieldsMap.All(item => item.current != null && item.incoming != null))
                {
                    // A change is a field whose value in the incoming copy differs from the
                    // snapshot, that is, one changed on the server since loading; local edits are
                    // not part of this test.
                    var changes = sectionFieldsMap.Where(item => item.original.FormField != null && item.incoming.FormField != null && item.original.HasDifferentValue(item.incoming)).ToList();
                    // Server changes are shown side by side only while editing. Read-only views
                    // with changes skip the merge and fall through to a plain reload below.
                    if (changes.Count > 0 && Writeable)
                    {
                        var message = new AppMessage
                        {
                            Title = "Changes from Server"
                        };
                        var formChangesDesc = string.Join("\r\n\r\n", changes.Select(item => $"{item.current.DisplayName}\r\nLocal:{item.current.DisplayValue}\r\nServer:{item.incoming.DisplayValue}"));
                        message.Text = $"A newer version of this record has been received from the server:\r\n\r\n{formChangesDesc}\r\n\r\nPlease select an action to take.";
                        message.Commands.Add(new AppMessageCommand("Update to Server Version"));
                        message.Commands.Add(new AppMessageCommand("Keep Local Changes"));
                        var result = await _app.ShowMessage(message);

                        // Accepting the server version replaces the item, drops the snapshot and
                        // rebuilds the tree. It returns false, so a pending Save stops and the
                        // user sees the server values first.
                        if (result.Label == "Update to Server Version")
                        {
                            TemplatedItem = refreshTemplatedItem;
                            _originalTemplatedItem = null;
                            BuildSectionFields();

                            return false;
                        }
                    }
                    // Reached when there are no server changes, or when the user kept local
                    // changes while editing. Current fields are repointed to the incoming entity's
                    // objects, and local values are copied onto the incoming form fields first, so
                    // edits survive while the entity becomes the newer one.
                    if (changes.Count == 0 || Writeable)
                    {
                        // copy formvalues that uses materialized entities
                        sectionFieldsMap.ForEach(item => item.current.Form = item.incoming.Form);
                        sectionFieldsMap.ForEach(item => item.current.FormSection = item.incoming.FormSection);
                        sectionFieldsMap.Where(item => item.incoming.FormField != null).ToList().ForEach(item => item.incoming.FormField.CopyFrom(item.current.FormField));
                        sectionFieldsMap.ForEach(item => item.current.FormField = item.incoming.FormField);

                        // refresh formulas
                        if (FormulaSectionField.FormulaEvaluatorConstructor != null)
                        {
                            try
                            {
                                var fakeRootForFormulaContext = new FormulaSectionField();

                                fakeRootForFormulaContext.ProjectStateContainer = ProjectStateContainer;
                                fakeRootForFormulaContext.Template = Template;
                                fakeRootForFormulaContext.Form = refreshTemplatedItem;
                                fakeRootForFormulaContext.Root = SectionFields;

                                FormulaSectionField.EvaluateContext = FormulaSectionField.FormulaEvaluatorConstructor(fakeRootForFormulaContext);

                                sectionFieldsMap.ForEach(item => item.current.Reset());
                            }
                            finally
                            {
                                FormulaSectionField.EvaluateContext?.Dispose();
                                FormulaSectionField.EvaluateContext = null;
                            }
                        }
                        // The snapshot becomes a clone of the refreshed entity, so the next
                        // comparison starts from the merged state rather than the original load.
                        TemplatedItem = refreshTemplatedItem;
                        _originalTemplatedItem = (TEntity)refreshTemplatedItem.MaterializeClone();
                        return true;
                    }
                }

                // A read-only view simply adopts the server copy and returns true. While editing,
                // the user chooses between Reload, which replaces the item and rebuilds the tree,
                // and Cancel, which sets DisableSave. Both editing outcomes return false.
                if (ReadOnly)
                {
                    TemplatedItem = refreshTemplatedItem;
                    _originalTemplatedItem = null;
                    BuildSectionFields();
                    return true;
                }
                else
                {
                    var message = new AppMessage
                    {
                        Title = "Changes on server",
                        Text = "This form has been changed on the server saving will be disabled. You can reload the form now or cancel and note any changes before cancelling yourself."
                    };
                    message.Commands.Add(new AppMessageCommand("Reload"));
                    message.Commands.Add(new AppMessageCommand("Cancel"));
                    var result = await _app.ShowMessage(message);
                    if (result.Label == "Reload")
                    {
                        TemplatedItem = refreshTemplatedItem;
                        _originalTemplatedItem = null;
                        BuildSectionFields();
                    }
                    else
                    {
                        DisableSave = true;
                    }
                }
                return false;
            }
            finally
            {
                // Runs on every exit, including the early return, so command availability reflects
                // any DisableSave or mode change.
                RefreshAllCommands();
            }
        }

        /// <summary>
        /// Builds a full tree for the given entity with forUi set, registers it for disposal with
        /// this view model and returns the flattened list used for Id matching.
        /// </summary>
        protected List<SectionFieldBase> GetFieldsToCompare(TEntity entity)
        {
            return CreateSectionFields(entity, true).DisposeWith(this).Flatten();
        }

        /// <summary>
        /// Creates an entity when none exists, and swaps a stored instance for an editable clone.
        /// The tree is rebuilt only when its first section points at a different form. Formulas are
        /// evaluated on load only in writeable mode. AfterBuildSectionFields fires on every call,
        /// even when nothing was rebuilt.
        /// </summary>
        public void BuildSectionFields()
        {
            TemplatedItem = TemplatedItem ?? CreateNewEntity();
            EnsureFormClonedForEditing();
            if (SectionFields?.FirstOrDefault()?.Form != TemplatedItem)
            {
                var sectionFields = CreateSectionFields(TemplatedItem, ApeConstants.ViewModelsAreDirectlyBoundToUi);

                if (Writeable)
                {
                    // update formulas on load
                    EvaluateAllFormulas(sectionFields);
                }

                SectionFields = sectionFields;
            }
            // A snapshot is taken only when none exists, so later rebuilds keep comparing against
            // the first-loaded state until CheckForm clears it.
            _originalTemplatedItem = this._originalTemplatedItem ?? TemplatedItem.MaterializeClone() as TEntity;
            _afterBuildSectionFields.Raise(this, this);
        }

        /// <summary>
        /// Stops silently when the capability check fails. Any result other than the shared
        /// CancelCommand instance, compared by reference, commits a delete transaction. No
        /// navigation follows here.
        /// </summary>
        public async Task Delete()
        {
            if (!await ApeCapabilities.SupportsTemplate(Template, ApeCapabilitiesAction.Delete))
            {
                return;
            }
            var itemDisplayName = GetTemplateItemDisplayName();

            var message = new AppMessage
            {
                Title = "Confirm Delete",
                Text = "Are you sure you want to Delete this " + itemDisplayName + "? Please select an action to take.",
            };

            message.Commands.Add(new AppMessageCommand("Delete"));
            message.Commands.Add(AppMessage.CancelCommand);
            var result = await _app.ShowMessage(message);
            if (result != AppMessage.CancelCommand)
            {
                var deleteTransaction = _projectStateContainer.CreateTransaction(DeleteTransactionType, GetEntityContainer(), TemplatedItem);

                _projectStateContainer.CommitTransaction(_app.CurrentUser, deleteTransaction);
            }
        }

        /// <summary>
        /// Refusals are checked in order: organisation setting, template setting, the item's
        /// template no longer being the latest published, then capability. The first three show a
        /// message; the capability check returns silently. The clone gets new keys, so it is saved
        /// as a separate entity.
        /// </summary>
        public async void Duplicate()
        {
            if (_projectStateContainer.CoreStateContainer.Organisation.PreventDuplication)
            {
                var message = new AppMessage
                {
                    Title = "Can't Duplicate",
                    Text = "Your organisation has disabled this feature."
                };
                await _app.ShowMessage(message);
                return;
            }

            if (Template.PreventDuplication)
            {
                var message = new AppMessage
                {
                    Title = "Can't Duplicate",
                    Text = "Duplication is disabled for this type of " + GetTemplateItemDisplayName() + "."
                };
                await _app.ShowMessage(message);
                return;
            }
            if (!ProjectStateContainer.CoreStateContainer.IsTemplateLatestPublished(TemplatedItem.TemplateId))
            {
                string formTemplateName = GetTemplateItemDisplayName();
                var message = new AppMessage
                {
                    Title = "Can't Duplicate",
                    Text = $"The template this {formTemplateName} was created with is now out of date. You will need to create one from scratch."
                };
                await _app.ShowMessage(message);
                return;
            }

            if(!await ApeCapabilities.SupportsTemplate(Template, ApeCapabilitiesAction.Duplicate))
            {
                return;
            }
        
            Template.Materialize();
            var clonedObject = TemplatedItem.MaterializeClone() as TEntity;
            clonedObject.ReKey();

            // Item1 is the template field and Item2 the form value. Geolocation values are
            // cleared, and camera and signature JSON values are nulled, so the copy does not carry
            // location, photos or signatures.
            clonedObject.AllFieldsAndColumns(Template)
                .Where(item => item.Item1.ControlType == FieldBase.ControlTypes.CT_GEOLOCATION)
                .ToList()
                .ForEach(item => item.Item2.Clear());

            clonedObject.AllFieldsAndColumns(Template)
                .Where(item => item.Item1.ControlType == FieldBase.ControlTypes.Camera || item.Item1.ControlType == FieldBase.ControlTypes.CT_SIGNATURE_BOX)
                .ToList()
                .ForEach(item => item.Item2.JsonValue = null);

            // Both timestamps are set to now and DateRaised to today. The date-raised field is
            // written in yyyy-MM-dd format so the field and the property agree.
            clonedObject.ClientCreatedAt = DateTimeOffset.Now;
            clonedObject.ClientUpdatedAt = DateTimeOffset.Now;
            clonedObject.DateRaised = DateTime.Today;
            clonedObject.SetFieldValue(Template, field => field.FieldType == FieldBase.FieldTypes.FT_DATE_RAISED, clonedObject.DateRaised.ToString("yyyy-MM-dd"));
            
            // Subclass hook that can adjust the clone before a view model is created for it.
            Duplicating(clonedObject);

            var entityViewModelOfClone = CreateViewModelFromEntity(clonedObject);

            // The copy opens editable. It replaces the active frame when that frame is a
            // templated-item view model of the same entity type; otherwise it is pushed as a
            // drill-down.
            entityViewModelOfClone.ReadOnly = false;
            if (_app.ActiveShellFrame is ProjectTemplatedItemViewModelBase<TEntity>)
            {
                _app.ReplaceShellFrame(entityViewModelOfClone);
            }
            else
            {
                _app.NavigateShellFrameDrillDown(entityViewModelOfClone, false);
            }
        }

        protected virtual void Duplicating(TEntity duplicateForm)
        {
        }

        /// <summary>
        /// Reads the Display attribute on TEntity for use in prompts, or "???" when the type has
        /// none.
        /// </summary>
        protected string GetTemplateItemDisplayName()
        {
            return typeof(TEntity).GetTypeInfo().GetCustomAttributes().OfType<DisplayAttribute>().FirstOrDefault()?.Name ?? "???";
        }


        /// <summary>
        /// Autosaves the in-progress form as JSON. Save marks changes as pending and writes at most
        /// once per interval: while a delayed re-save is queued, further calls only leave the
        /// pending flag set for the queued run to pick up.
        /// </summary>
        public class FormStateSaver<TFormType>
            where TFormType : EntityRoot, IFormBase
        {
            private bool _stateCleared = false;
            private Task _resaveTask = null;
            private bool _hasPendingChanges = false;

            protected IProjectTemplatedItemViewModel _viewModel;

            protected TFormType TemplatedItem => _viewModel?.Form as TFormType;
            protected Template Template => _viewModel?.Template;
            protected IApp App => _viewModel?.ProjectStateContainer?.App as IApp;
            /// <summary>
            /// Starts at 5 seconds; SaveInternal switches between 5 and 60 depending on how long a
            /// write took.
            /// </summary>
            public int SaveIntervalSec { get; private set; } = 5; // Time between autosaves
            /// <summary>
            /// An MD5 of the connected server, so the same form id on different servers maps to
            /// different files.
            /// </summary>
            private String ServerKey
            {
                get
                {
                    return App.GenerateMD5(_viewModel.ProjectStateContainer.ServerApi.ConnectedServer);
                }
            }
            /// <summary>
            /// Example: no item, or Id -1 with template 8, gives "T8". UnsubmittedId -7 gives "7".
            /// Id 42 with no UnsubmittedId gives "42".
            /// </summary>
            private string FileKey {
                get
                {
                    if(TemplatedItem == null || TemplatedItem.Id == -1)
                    {
                        return $"T{Template.Id}";
                    }
                    return (Math.Abs(TemplatedItem.UnsubmittedId ?? TemplatedItem.Id)).ToString();
                }
            }
            private string _fileName;
            protected string Filename
            {
                // Computed once and cached. A later id change on the item does not move the file,
                // which stays like base_form.<server hash>.42.json.
                get { return _fileName = _fileName ?? "base_form." + ServerKey + "." + FileKey + ".json"; }
            }
            /// <summary>
            /// True while the delay task is pending. The continuation that runs SaveInternal
            /// afterwards is not tracked.
            /// </summary>
            public bool SaveIsQueued
            {
                get
                {
                    return _resaveTask != null && !_resaveTask.IsCompleted;
                }
            }

            public FormStateSaver(IProjectTemplatedItemViewModel viewModel)
            {
                _viewModel = viewModel;
            }

            /// <summary>
            /// Any read or parse failure, such as a missing file, yields null, so callers treat it
            /// as having nothing to restore.
            /// </summary>
            public TFormType Load()
            {
                try
                {
                    return JsonConvert.DeserializeObject<TFormType>(FileIO.ReadText(Filename));
                }
                catch
                {
                    return default(TFormType);
                }
            }

            /// <summary>
            /// Runs Save on the thread pool so serialization and file writing stay off the caller's
            /// thread.
            /// </summary>
            public Task SaveAsync()
            {
                return Task.Run(() =>
                {
                    Save();
                });
            }

            public void Save()
            {
                _hasPendingChanges = true;
                SaveInternal();
            }

            // Save the changes if needed, then queue another save so any changes in the queued interval get saved.
            protected void SaveInternal()
            {
                // Locks on the form instance, so concurrent autosaves of the same form serialize
                // around the checks and the write.
                lock (TemplatedItem)
                {
                    if (_stateCleared) { return; }

                    if (SaveIsQueued)
                    {
                        return;
                    }

                    // A write happens only with pending changes, in writeable mode, for an item
                    // whose TemplateId is positive.
                    if (_hasPendingChanges && !_viewModel.ReadOnly && TemplatedItem!=null && TemplatedItem.TemplateId > 0)
                    {
                        using (Log.Debug().Time())
                        {
                            DateTime start = DateTime.Now;
                            TemplatedItem.ClientUpdatedAt = (DateTimeOffset)DateTime.Now;
                            var formState = JsonConvert.SerializeObject(TemplatedItem);
                            FileIO.WriteText(Filename, formState);
                            _hasPendingChanges = false;
                            // Save less often if the save is taking longer than half a second
                            if (DateTime.Now - start > TimeSpan.FromMilliseconds(500))
                            {
                                SaveIntervalSec = 60;
                            }
                            // Save more often if the save is taking less than a tenth of a second
                            else if (DateTime.Now - start < TimeSpan.FromMilliseconds(100))
                            {
                                SaveIntervalSec = 5;
                            }
                            // Don't change save frequency otherwise
                        }
                        // After each write a re-save is scheduled. That run writes only if new
                        // changes arrived meanwhile; with none pending it schedules nothing, and
                        // the chain stops.
                        _resaveTask = Task.Delay(SaveIntervalSec * 1000);
                        _resaveTask.ContinueWith(t => SaveInternal());
                    }
                }
            }

            /// <summary>
            /// The flag is set only after a successful delete. If deletion throws, the flag stays
            /// false and autosaving continues.
            /// </summary>
            public void Clear()
            {
                try
                {
                    FileIO.DeleteFile(Filename);
                    _stateCleared = true;
                }
                catch
                {
                    //failed to delete
                }
            }
        }

        /// <summary>
        /// Only DisplayValue changes are acted on; the field that changed is passed to
        /// UpdateDependants.
        /// </summary>
        private void UpdateDependantsOnSectionFieldPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(SectionFieldBase.DisplayValue))
            {
                var item = sender as SectionFieldBase;
                UpdateDependants(item);
            }
        }

        /// <summary>
        /// Both DisplayValue and TypedValue changes trigger an autosave. Failures are logged rather
        /// than thrown, since this is an async void event handler.
        /// </summary>
        private async void FormStateChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SectionFieldBase.DisplayValue) || e.PropertyName == nameof(SectionFieldBase<object>.TypedValue))
            {
                try
                {
                    if (_formStateSaver != null)
                    {
                        await _formStateSaver.SaveAsync();
                    }
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                }
            }
        }

        private IDictionary<int, Tuple<TemplateSectionFieldBase, FormFieldBase>> _fieldLookup;
        private IFormBase _fieldLookupForm;
        /// <summary>
        /// Maps form field Id to its template field and value, and is rebuilt whenever the Form
        /// reference changes. ToDictionary throws if two fields or columns share an Id.
        /// </summary>
        public IDictionary<int, Tuple<TemplateSectionFieldBase, FormFieldBase>> FormFieldLookup
        {
            get
            {
                if (_fieldLookup == null || _fieldLookupForm != Form)
                {
                    _fieldLookupForm = Form;
                    _fieldLookup = Form.AllFieldsAndColumns(Template).ToDictionary(t => t.Item2.Id);
                }
                return _fieldLookup;
            }
        }
        /// <summary>
        /// Returns null for an id that is not in the lookup.
        /// </summary>
        public FormFieldBase FormFieldForId(int id) => FormFieldLookup.ContainsKey(id) ? FormFieldLookup[id].Item2 : null;
        /// <summary>
        /// A null jsonValue is stored as an empty string. Unknown ids are ignored.
        /// </summary>
        public void UpdateValueById(int id, string value, string jsonValue)
        {
            var field = FormFieldForId(id);
            if (field != null)
            {
                field.Value = value;
                field.JsonValue = jsonValue ?? "";
            }
        }

        /// <summary>
        /// Replaces the field's file associations with a new container holding exactly the given
        /// list. Fields that are not FormSectionFieldBase are skipped.
        /// </summary>
        public void UpdateAssociationsForField(int id, List<FileAttachmentAssociation> attachments)
        {
            var field = FormFieldForId(id) as FormSectionFieldBase;
            if (field != null)
            {
                field.FileAttachmentAssociations = new EntityContainer<FileAttachmentAssociation>();
                foreach (var attachment in attachments)
                {
                    field.FileAttachmentAssociations.Add(attachment);
                }
            }
        }
      
        public void UpdateAssociationsForField(int id, List<InlineImageAssociation> attachments)
        {
            var field = FormFieldForId(id) as FormSectionFieldBase;
            if (field != null)
            {
                field.InlineImageAssociations = new EntityContainer<InlineImageAssociation>();
                foreach (var attachment in attachments)
                {
                    field.InlineImageAssociations.Add(attachment);
                }
            }
        }

        /// <summary>
        /// Reuses an active static evaluation context, such as one left by an outer call in a chain
        /// of updates, or creates its own and disposes it at the end. The context caches the
        /// flattened field lookup and the set of processed dependency ids, so within one chain each
        /// dependency id triggers its resets only once.
        /// </summary>
        protected void UpdateDependants(SectionFieldBase sender)
        {
            var ownsEvaluateContext = FormulaSectionField.EvaluateContext == null;
            // Only the call that owns the context is timed, so nested calls within the same chain
            // add no timing entries.
            using (ownsEvaluateContext ? Log.Debug().Time() : (IDisposable)new Log.EmptyDisposable())
            {
                try
                {
                    var evaluator = FormulaSectionField.EvaluateContext;
                    if (evaluator == null)
                    {
                        var fakeRootForFormulaContext = new FormulaSectionField();

                        fakeRootForFormulaContext.ProjectStateContainer = ProjectStateContainer;
                        fakeRootForFormulaContext.Template = Template;
                        fakeRootForFormulaContext.Form = TemplatedItem;
                        fakeRootForFormulaContext.Root = sender.Root;

                        FormulaSectionField.EvaluateContext = evaluator = FormulaSectionField.FormulaEvaluatorConstructor(fakeRootForFormulaContext);
                    }
                    var fields = evaluator.CacheGet("flattenFields") as ILookup<string, SectionFieldBase>;
                    if (fields == null)
                    {
                        fields = sender.Root.Flatten().Where(item => item.Field != null).ToLookup(item => item.Field.UuidAsString(), item => item);
                        evaluator.CacheSet("flattenFields", fields);
                    }
                    var processedCellDependencies = evaluator.CacheGet("processedCellDependencies") as HashSet<string>;
                    if (processedCellDependencies == null)
                    {
                        processedCellDependencies = new HashSet<string>();
                        evaluator.CacheSet("processedCellDependencies", processedCellDependencies);
                    }
                    var cellDependencies = sender.CellDependants.Where(item => !processedCellDependencies.Contains(item)).ToList();

                    if (cellDependencies.Count > 0)
                    {
                        cellDependencies.ForEach(item => processedCellDependencies.Add(item));
                        // ILookup indexing yields an empty sequence for a dependency id that no
                        // field has, so unknown ids reset nothing.
                        cellDependencies.SelectMany(item => fields[item]).Where(item => ShouldUpdateDependant(sender, item)).ToList().ForEach(item => item.Reset());
                    }
                }
                finally
                {
                    if (ownsEvaluateContext)
                    {
                        FormulaSectionField.EvaluateContext?.Dispose();
                        FormulaSectionField.EvaluateContext = null;
                    }
                }
            }

        }

        /// <summary>
        /// Passing null for both lists means no filtering, so every linked form and downloaded
        /// attachment is included.
        /// </summary>
        public virtual async Task Send()
        {
            await SendFiltered(null, null);
        }

        public virtual async Task SendFiltered(List<int> withFiles, List<int> withForms)
        {
            await InternalSend(null, withFiles, withForms);
        }

        /// <summary>
        /// HasPdf becomes true only when the attachment task produced a non-empty byte array. A
        /// null result gives false.
        /// </summary>
        public virtual async Task GetPdf()
        {
            var temp=await CreateOrGetAttachmentTask(TemplatedItem, GetPdf);
            HasPdf = temp?.Length > 0;
        }

        /// <summary>
        /// The PDF bytes are produced on a background thread. The file name comes from the
        /// organisation's PDF file-name template.
        /// </summary>
        public virtual async Task ViewPdf()
        {
            var data = await Task.Run(() => GetPdf(TemplatedItem));
            var fileName = _projectStateContainer.CoreStateContainer.Organisation.ProcessPdfFileNameTemplate(_app.CurrentUser, _projectStateContainer, TemplatedItem);
            _app.ShowFullscreenModal(await PdfViewModel.CreateFromBytes(fileName, data, ProjectStateContainer), false);
        }

        public virtual async Task SavePdf()
        {
            var data = await Task.Run(() => GetPdf(TemplatedItem));
            await FileIO.SaveFile(_projectStateContainer.CoreStateContainer.Organisation.ProcessPdfFileNameTemplate(_app.CurrentUser, _projectStateContainer, TemplatedItem), data);
        }

        /// <summary>
        /// Without a PDF, the user is asked to fetch one through the GetPdf command. Without linked
        /// forms or attachments, the email is composed directly. Otherwise a send dialog opens,
        /// where they can be picked.
        /// </summary>
        public async Task ShowSend()
        {
            if (!HasPdf)
            {
                await AskToGetFile(GetTemplateItemDisplayName(), Commands["GetPdf"]);
                return;
            }

            if (!HasPotentialAttachments())
            {
                await Send();
            }
            else
            {
                Container.Get<IApp>().ShowFullscreenModal(new SendFormViewModel { TemplatedItem = TemplatedItem, ProjectStateContainer = _projectStateContainer });
            }
        }
        private bool HasPotentialAttachments()
        {
            return GetLinkedForms().Count > 0 || GetFileAttachments().Count > 0;
        }

        private bool _hasPdf = false;

        /// <summary>
        /// Command predicates read HasPdf, so commands are refreshed before the change notification
        /// and the icon is regenerated.
        /// </summary>
        public bool HasPdf
        {
            get { return _hasPdf; }
            set
            {
                if(value==_hasPdf)
                {
                    return;
                }
                _hasPdf = value;
                RefreshAllCommands();
                OnPropertyChanged(nameof(HasPdf));
                RegenerateIcon();
            }
        }

        /// <summary>
        /// Null filter lists mean everything. Only attachments for which CheckAttachment passes are
        /// included. If any attachment came back empty, the first such name is reported and no
        /// email is composed.
        /// </summary>
        protected async Task<bool> InternalSend(string recipient, List<int> withFiles = null, List<int> withForms = null)
        {
            if (!HasPdf)
            {
                await AskToGetFile(GetTemplateItemDisplayName(), Commands["GetPdf"]);
                return false;
            }
            var pdfData = GetPdf(TemplatedItem);
            var organisation = _projectStateContainer.CoreStateContainer.Organisation;
            var subject = organisation.ProcessEmailSubjectTemplate(_app.CurrentUser, _projectStateContainer, TemplatedItem);
            var body = organisation.ProcessEmailContentTemplate(_app.CurrentUser, _projectStateContainer, TemplatedItem);
            var attachmentsForEmail = new List<Tuple<string, byte[]>>() { Tuple.Create(PdfNameForItem(TemplatedItem), pdfData) };

            var linkedForms = GetLinkedForms();
            if (withForms != null)
            {
                linkedForms = linkedForms.Where(f => withForms.Contains(f.Id)).ToList();
            }
            if (linkedForms.Count > 0)
            {
                await Task.Run(() => attachmentsForEmail.AddRange(GetPdfsForFormList(linkedForms)));
            }

            var attachedFiles = GetDownloadedFileAttachments();
            if (withFiles != null)
            {
                attachedFiles = attachedFiles.Where(f => withFiles.Contains(f.Id)).ToList();
            }
            if (attachedFiles.Count > 0)
            {
                await Task.Run(() =>
                {
                    var attachements = attachedFiles.Select(f => Tuple.Create(f.Name, _projectStateContainer.GetAttachment(f)));

                    attachmentsForEmail.AddRange(attachements);
                });
            }

            if (attachmentsForEmail.Any(f => f.Item2.Length == 0))
            {
                var missingFileName = attachmentsForEmail.First(f => f.Item2.Length == 0).Item1;
                await _app.ShowMessage(new AppMessage
                {
                    Title = "Error",
                    Text = "There was a problem getting the file '" + missingFileName + "'"
                });
                return false;
            }

            await _app.ComposeEmail(subject, body, recipient, attachmentsForEmail);
            return true;
        }

        /// <summary>
        /// True only when the chosen command carries the "YES" id; "No" or any other result gives
        /// false.
        /// </summary>
        protected async Task<bool> PromptYesNo(AppMessage message)
        {
            message.Commands.Add(new AppMessageCommand("Yes") { Id = "YES" });
            message.Commands.Add(new AppMessageCommand("No"));
            var result = await _app.ShowMessage(message);
            return result.Id.ToString() == "YES";
        }

        /// <summary>
        /// Each linked form is paired with its organisation-templated PDF file name and the PDF
        /// bytes from the project state container.
        /// </summary>
        protected List<Tuple<string, byte[]>> GetPdfsForFormList(List<IFormBase> formList)
        {
            return formList.Select(f => Tuple.Create(PdfNameForItem(f), _projectStateContainer.GetPdf(f))).ToList();
        }

        /// <summary>
        /// Materializes the item, gathers blob files from every field and column's file
        /// associations, removes duplicates with the MD5 comparer, then dematerializes again.
        /// </summary>
        public List<File> GetFileAttachments()
        {
            TemplatedItem.Materialize();
            var attachments = TemplatedItem.AllFieldsAndColumns(Template).Select(a => a.Item2 as FormSectionFieldBase)
                .Where(a => a != null)
                .Where(f => f.FileAttachmentAssociations?.Count > 0).SelectMany(f => f.FileAttachmentAssociations.Values)
                .Select(a => a.BlobFile)
                .Distinct(new File.MD5FileComparer()).ToList();
            TemplatedItem.Dematerialize();
            return attachments;
        }

        protected List<File> GetDownloadedFileAttachments()
        {
            return GetFileAttachments().Where(f => _projectStateContainer.CheckAttachment(f)).ToList();
        }



        /// <summary>
        /// Linked form ids are taken from all fields and columns and deduplicated. Drafts are
        /// dropped, and so are forms whose template has no TemplateFile. Each template is
        /// materialized only for the check.
        /// </summary>
        public List<IFormBase> GetLinkedForms()
        {
            TemplatedItem.Materialize();
            var linkedIds = TemplatedItem.AllFieldsAndColumns(Template).Select(t => t.Item2.LinkedBaseFormId).Where(a => a?.Id != null).Select(a => (int)a.Id).Distinct().ToList();
            var linkedForms = linkedIds.Select(a => ProjectStateContainer.GetFormBaseById(a)).Where(f => !f.IsDraft)
                .Where(f =>
                {
                    var template = ProjectStateContainer.CoreStateContainer.Templates.GetById(f.TemplateId);
                    template.Materialize();
                    var exists = template.TemplateFile != null; 
                    template.Dematerialize();
                    return exists;
                }).ToList();
            TemplatedItem.Dematerialize();
            return linkedForms;
        }

        public string PdfNameForItem(IFormBase form)
        {
            return _projectStateContainer.CoreStateContainer.Organisation.ProcessPdfFileNameTemplate(_app.CurrentUser, _projectStateContainer, form);
        }

        /// <summary>
        /// The section-field tree is dropped after base disposal, so bindings release it.
        /// </summary>
        protected override void InternalDispose(bool fromDestructor)
        {
            base.InternalDispose(fromDestructor);
            SectionFields = null;
        }

        /// <summary>
        /// Edit mode first requires the Edit capability. When this instance is neither navigated to
        /// nor in a modal, a clone is navigated to instead of changing this instance's mode.
        /// </summary>
        protected async Task NavigateTo(bool writeable)
        {
            if (writeable && !await ApeCapabilities.SupportsTemplate(Template, ApeCapabilitiesAction.Edit))
            {
                return;
            }
            if (!IsNavigatedTo && !IsInModal)
            {
                var newCopyOfMe = Clone();
                newCopyOfMe.Writeable = writeable;// Either navigate to a new copy with or without edit capability (existing navigated viewmodels can not be locked down to readonly)
                _app.NavigateShellFrameDrillDown(newCopyOfMe, false);
            }
            else
            {
                Writeable = writeable;
            }
        }

        /// <summary>
        /// Only server-originated new, update or delete transactions count. The item matches by Id,
        /// or by UnsubmittedId when its Id is below -1. CheckForm is then run on the UI thread to
        /// merge or reload.
        /// </summary>
        void ITransactionObserver.HandleTransactionApplied( StateContainerBase stateContainer, Transaction transaction, List<EntityRoot> associatedEntities)
        {
            if (transaction.IsServerTransaction && transaction.IsType(NewTransactionType, UpdateTransactionType, DeleteTransactionType))
            {
                int thisId = TemplatedItem.Id;
                var thisWasSubmitted = associatedEntities?.OfType<TEntity>()?.Any(item => item.Id == thisId || (thisId <- 1 && item.UnsubmittedId == thisId)) ?? false;
                if (thisWasSubmitted)
                {
                    _app.RunOnUi(async () =>
                    {
                        await CheckForm();
                    });
                }
            }
        }

        public override string ToString()
        {
            return Header;
        }

        /// <summary>
        /// The grandparent, Parent.Parent, identifies the table that owns a cell. When the template
        /// has CellDependencies, every dependant other than the field itself is updated. Example
        /// without CellDependencies: cells in rows 1 and 2 of the same table give false, while the
        /// same row, a different table, or a top-level dependant gives true.
        /// </summary>
        protected bool ShouldUpdateDependant(SectionFieldBase item, SectionFieldBase dependant)
        {
            if(item == dependant)
            {
                // Dont update self as part of dependants.
                return false;
            }

            // Update if top level field (eg weather / temperature)
            var updateIfNoParent = (dependant?.Parent?.Parent == null);
            // Update if the other field is on a different row (eg machines, FUEL COST is different per machine)
            var updateDifferentParentAndRow = (dependant?.Parent?.Parent != item?.Parent?.Parent);
            var updateIfSameParentAndRow = !updateDifferentParentAndRow && dependant.FormulaRowNumber == item.FormulaRowNumber;
            var updateIfCellDependency = Template.CellDependencies != null && !updateDifferentParentAndRow && dependant.FormulaRowNumber != item.FormulaRowNumber;
            return updateIfNoParent || updateDifferentParentAndRow || updateIfSameParentAndRow || updateIfCellDependency;
        }

        /// <summary>
        /// Returns early when no evaluator constructor is set or the tree has no formula fields.
        /// Building the context suppresses property-change notifications. Every formula field is
        /// then reset under one shared context, which is disposed and cleared afterwards.
        /// </summary>
        public void EvaluateAllFormulas(SectionsFieldsTree sectionFields)
        {
            // cyclical dependencies will occur if we don't cache
            if (FormulaSectionField.FormulaEvaluatorConstructor == null)
            {
                return;
            }
            var items = sectionFields.Flatten();

            if (items.Any(item => item is FormulaSectionField) == false)
            {
                return;
            }

            try
            {
                using (ObservableBase.SuppressOnPropertyChanged())
                {
                    var fakeRootForFormulaContext = new FormulaSectionField();

                    fakeRootForFormulaContext.ProjectStateContainer = ProjectStateContainer;
                    fakeRootForFormulaContext.Template = Template;
                    fakeRootForFormulaContext.Form = TemplatedItem;
                    fakeRootForFormulaContext.Root = sectionFields;

                    FormulaSectionField.EvaluateContext = FormulaSectionField.FormulaEvaluatorConstructor(fakeRootForFormulaContext);
                }

                var fields = FormulaSectionField.EvaluateContext.CacheGet("flattenFields") as ILookup<string, SectionFieldBase>;
                if (fields == null)
                {
                    fields = items.Where(item => item.Field != null).ToLookup(item => item.Field.UuidAsString(), item => item);
                    FormulaSectionField.EvaluateContext.CacheSet("flattenFields", fields);
                }


                items.OfType<FormulaSectionField>().ToList().ForEach(item => item.Reset());
            }
            finally
            {
                FormulaSectionField.EvaluateContext?.Dispose();
                FormulaSectionField.EvaluateContext = null;
            }
        }

        /// <summary>
        /// Sections are added in Order, with the photos section appended when form images are
        /// enabled. Null is returned when either the template or the item is null. The tree is
        /// disposed together with this view model.
        /// </summary>
        protected virtual SectionsFieldsTree CreateSectionFields(TEntity templatedItem, bool forUi)
        {
            using (Log.Debug().Time(new { templateId = Template?.Id, formId = templatedItem?.Id, writeable = Writeable }))
            {
                templatedItem?.Materialize();

                if (Template != null && templatedItem != null)
                {
                    Template.Materialize();

                    var results = Template.Sections.Values.OrderBy(item => item.Order).Select(item => CreateSectionFieldForSection(templatedItem, item, forUi)).ToList();
                    if (Template.FormImagesEnabled)
                    {
                        results.Add(CreateImagesSection(templatedItem, forUi));
                    }

                    return new SectionsFieldsTree(this, results).DisposeWith(this);
                }
                return null;
            }
        }
        /// <summary>
        /// Builds a photos section and one image-view field from fixed ids set here rather than
        /// taken from the template, with no form field behind the image view.
        /// </summary>
        public SectionFieldBase CreateImagesSection(TEntity templatedItem, bool forUi)
        {
            var sectionItem = CreateSectionField(templatedItem, new TemplateSection { Id = -101, Name = "Photos" }, null, new FormSection { SectionId = -101 }, null, forUi);
            var fieldItem = CreateSectionField(templatedItem, null, new TemplateSectionField { Id = -100, ControlType = FieldBase.ControlTypes.ImageView}, null, null, forUi);
            sectionItem.AddItem(fieldItem);
            return sectionItem;
        }

        /// <summary>
        /// Only when TemplatedItem is the same reference as the stored entity with its Id is it
        /// replaced, through the setter, by a materialized clone. A copy that is already separate
        /// is left alone.
        /// </summary>
        public virtual void EnsureFormClonedForEditing(Action<TEntity> setter = null)
        {
            lock (_lock)
            {
                setter = setter ?? ((entity) => TemplatedItem = entity);
                var persistedEntity = GetPersistedEntity(TemplatedItem);
                if (persistedEntity == TemplatedItem)
                {
                    setter(persistedEntity.MaterializeClone() as TEntity);
                }
            }
        }
        protected TEntity GetPersistedEntity(TEntity entity)
        {
            return GetEntities().FirstOrDefault(item => item.Id == entity.Id);
        }
        /// <summary>
        /// Finds or inserts the form section for this template section, copying the template's
        /// Collapsed default. Unsupported sections get a placeholder field named with at most 30
        /// characters of the section name. Rejected approval sections are expanded.
        /// </summary>
        protected SectionFieldBase CreateSectionFieldForSection(TEntity form, TemplateSection section, bool forUi)
        {
            var formSection = form.Sections.GetOrInsert(item => item.SectionId == section.Id, new FormSection { SectionId = section.Id, Collapsed = section.Collapsed });

            var sectionField = CreateSectionField(form, section, null, formSection, null, forUi);
            if (ApeCapabilities.SupportsSection(section))
            {
                CreateSectionFieldsForSection(form, section, formSection, forUi).ToList().ForEach(sectionField.AddItem);
                // expand approvals
                if (section.SectionType == TemplateSection.SectionTypes.Approval && sectionField.Items.OfType<ApprovalStatusSectionField>().FirstOrDefault().TypedValue == ApprovalStatuses.REJECTED)
                {
                    formSection.Collapsed = false;
                }
            }
            else
            {
                sectionField.Unsupported = true;
                sectionField.AddItem(new StringSectionField
                {
                    Unsupported = true,
                    Field = new TemplateSectionField { DisplayName = new string(section.Name.ToCharArray().Take(30).ToArray()) },
                    FormField = new FormSectionField { Value = "Unsupported Section Type" }
                });
            }
            
            return sectionField;
        }


        /// <summary>
        /// Yields lazily, one field per template field in Order, inserting a form field for any
        /// that is missing. Callers materialize the sequence with ToList.
        /// </summary>
        protected IEnumerable<SectionFieldBase> CreateSectionFieldsForSection(TEntity form, TemplateSection section, FormSection formSection, bool forUi)
        {
            foreach (var field in section.Fields.Values.OrderBy(item => item.Order))
            {
                FormSectionField sectionField = null;
                if (field != null && formSection != null)
                {
                    sectionField = formSection.Fields.GetOrInsert(item => item.FieldId == field.Id, new FormSectionField { FieldId = field.Id });
                }
                yield return CreateSectionField(form, section, field, formSection, sectionField, forUi);
            }
        }


        /// <summary>
        /// Example: NumberOfRows 3 yields rows 1, 2 and 3, with missing rows and cells inserted.
        /// Without template cell dependencies, a DisplayValue change in any non-formula cell resets
        /// every formula in the same row. With them, UpdateDependants does this instead.
        /// </summary>
        protected IEnumerable<SectionFieldBase> CreateSectionFieldsForTable(TEntity form, TemplateSection section, TemplateSectionFieldBase templateField, FormFieldBase formField, bool forUi)
        {
            var sectionField = templateField as TemplateSectionField;
            var formSectionField = formField as FormSectionField;

            if (sectionField != null && sectionField.Table != null && formSectionField != null)
            {
                foreach (var rowNumber in Enumerable.Range(1, sectionField.Table.NumberOfRows))
                {
                    var formRow = formSectionField.FieldValueRows.GetOrInsert(row => row.RowNumber == rowNumber, new FormSectionFieldRow { RowNumber = rowNumber });

                    var rowItem = CreateSectionField(form, null, sectionField, null, formSectionField, forUi);
                    rowItem.RowNumber = rowNumber;
                    rowItem.FormSectionRow = formRow;

                    foreach (var column in sectionField.Table.Columns.Values.OrderBy(item => item.Order))
                    {
                        var valueForCol = formRow.ColumnValues.GetOrInsert(val => val.FieldId == column.Id, new FormSectionFieldRowField() { FieldId = column.Id });

                        rowItem.AddItem(CreateSectionField(form, null, column, null, valueForCol, forUi));
                    }
                    var formulas = rowItem.Items.OfType<FormulaSectionField>().ToList();
                    if (formulas.Count > 0 && Template.CellDependencies == null)
                    {
                        // update formulas when non-formula values change
                        rowItem.Items.Where(item => (item is FormulaSectionField) == false).ToList().ForEach(item =>
                        {
                            item.ObserveProperty(nameof(item.DisplayValue)).Subscribe(args =>
                                {
                                    formulas.ForEach(formula => formula.Reset());
                                })
                                .DisposeWith(this);
                        });
                    }
                    yield return rowItem;
                }
            }
        }

        /// <summary>
        /// The control type picks the concrete field class; with no template field a
        /// StringSectionField is used. Row and column fields are created with a null section, so
        /// table expansion goes one level deep. The FormStateChanged handler is removed before it
        /// is added, so it is never attached twice.
        /// </summary>
        protected SectionFieldBase CreateSectionField(TEntity form, TemplateSection section, TemplateSectionFieldBase field, FormSection formSection, FormFieldBase formSectionField, bool forUi)
        {
            SectionFieldBase sectionField = field != null ? SectionFieldBase.CreateForControlType(section, field) : new StringSectionField();
            sectionField.Template = Template;
            sectionField.TemplatedItem = this;
            sectionField.Form = form;
            sectionField.ProjectStateContainer = _projectStateContainer;
            sectionField.Section = section;
            sectionField.Field = field;
            sectionField.FormSection = formSection;
            sectionField.FormField = formSectionField;

            if (section != null)
            {
                CreateSectionFieldsForTable(form, section, field, formSectionField, forUi).ToList().ForEach(sectionField.AddItem);
            }
            if (forUi && field != null && formSectionField != null)
            {
                CreateSectionFieldSpecialFieldTypeHandling(form, sectionField);

                if (Template.CellDependencies != null)
                {
                    var cellFieldId = field.UuidAsString();
                    // Dependants are looked up by the field's UUID string. The field then handles
                    // its own DisplayValue changes through
                    // UpdateDependantsOnSectionFieldPropertyChange.
                    sectionField.CellDependants = Template.CellDependenciesLookup()[cellFieldId].ToList();
                    if (sectionField.CellDependants != null && sectionField.CellDependants.Count > 0)
                    {
                        sectionField.PropertyChanged += UpdateDependantsOnSectionFieldPropertyChange;
                    }
                }
            }

            if (forUi && sectionField != null)
            {
                sectionField.PropertyChanged -= FormStateChanged;
                sectionField.PropertyChanged += FormStateChanged;
            }

            return sectionField;
        }

        /// <summary>
        /// Keeps entity properties and fields in sync both ways: each field starts from its
        /// property, and DisplayValue changes write back. A missing owner id writes 0. Dates use
        /// the yyyy-MM-dd format in both directions.
        /// </summary>
        protected virtual void CreateSectionFieldSpecialFieldTypeHandling(TEntity form, SectionFieldBase sectionField)
        {
            var field = sectionField.Field;
            var formSectionField = sectionField.FormField;
            switch (field.FieldType)
            {
                case TemplateSectionField.FieldTypes.FT_WBS_ITEM:
                {
                    formSectionField.ValueIds = ((int?) form.WbsItemId).ToInt32List();
                    sectionField.ObserveProperty(nameof(sectionField.DisplayValue)).Subscribe(item =>
                        {
                            sectionField.Form.WbsItemId = sectionField.FormField.ValueIds.FirstOrDefaultInt32();
                        })
                        .DisposeWith(this);
                    break;
                }
                case TemplateSectionField.FieldTypes.FT_NAME:
                {
                    formSectionField.Value = form.Name;
                    sectionField.ObserveProperty(nameof(sectionField.DisplayValue)).Subscribe(item =>
                        {
                            sectionField.Form.Name = sectionField.FormField.Value;
                        })
                        .DisposeWith(this);
                    break;
                }
                case TemplateSectionField.FieldTypes.FT_OWNED_BY:
                {
                    formSectionField.ValueIds = new List<int> { form.OwnedByUserId };
                    sectionField.ObserveProperty(nameof(sectionField.DisplayValue)).Subscribe(item =>
                        {
                            sectionField.Form.OwnedByUserId = sectionField.FormField.ValueIds.FirstOrDefaultInt32() ?? 0;
                        })
                        .DisposeWith(this);
                    break;
                }
                case TemplateSectionField.FieldTypes.FT_DATE_RAISED:
                {
                    formSectionField.Value = form.DateRaised.ToString("yyyy-MM-dd");
                    sectionField.ObserveProperty(nameof(sectionField.DisplayValue)).Subscribe(item =>
                        {
                            sectionField.Form.DateRaised = Convert.ToDateTime(sectionField.FormField.Value);
                        })
                        .DisposeWith(this);
                    break;
                }
            }
        }

        /// <summary>
        /// TemplateFile is checked once, when the commands are created. If an attachment task
        /// already exists for the item, GetPdf is started immediately and passed to the command.
        /// </summary>
        protected void EnsurePdfCommands(Func<bool> canGetPdf, Func<bool> hasCommunicate)
        {
            Template.Materialize();
            var hasTemplateFile = Template.TemplateFile != null;

            Commands["GetPdf"] = new DelegateCommand(() => hasTemplateFile && canGetPdf() && !HasPdf, GetPdf, GetExistingAttachmentTask(TemplatedItem) != null ? GetPdf() : null) { Label = "Get PDF", IsExecutingLabel = "Getting PDF" };
            Commands["ViewPdf"] = new DelegateCommand(() => hasTemplateFile && canGetPdf() && HasPdf, ViewPdf) { Label = "View PDF" };
            Commands["SavePdf"] = new DelegateCommand(() => hasTemplateFile && canGetPdf() && hasCommunicate() && HasPdf, SavePdf) { Label = "Save PDF" };
            Commands["Send"] = new DelegateCommand(() => hasTemplateFile && canGetPdf() && hasCommunicate(), ShowSend) { Label = "Send" };
        }

        /// <summary>
        /// Searches files found on the item, then those on the template, and returns the first
        /// whose Id matches together with its state container. A null or non-positive id returns
        /// null.
        /// </summary>
        public Tuple<IStateContainerBase, File> FindFileWithId(int? id)
        {
            if(id>0)
            {
                var found = new List<Tuple<IStateContainerBase, Entity>> { Tuple.Create<IStateContainerBase, Entity>(_projectStateContainer, TemplatedItem), Tuple.Create<IStateContainerBase, Entity>(_projectStateContainer.CoreStateContainer, Template) }.SelectMany(item => item.Item1.FindFiles(item.Item2).Select(innerItem => new { sc = item.Item1, file = innerItem.Item2 })).FirstOrDefault(item => item.file.Id == id);
                if (found != null)
                {
                    return Tuple.Create(found.sc, found.file);
                }
            }
            return null;
        }
    }
}

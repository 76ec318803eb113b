/*
 * Base view model for a single project entity held in TemplatedItem. It works out the entity's
 * sync state, error response, icon and sync-conflict commands from that entity and the project
 * state container. Setting TemplatedItem re-reads errors from the entity's unsubmitted
 * transactions, which drives the icon, the status text and the commands' CanExecute. A static,
 * lock-guarded table of attachment tasks lets callers for the same entity version share one
 * pending fetch. The commands and the settings subscription are created lazily, the first time the
 * item is navigated to or selected while Commands is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using System.Threading.Tasks;

namespace LorneRo.Shared.ViewModel
{
    public abstract class ProjectItemViewModelBase<TEntity> : ViewModelBase where TEntity : EntityRoot
    {

        /// <summary>
        /// Keyed by entity type, id (or unsubmitted id) and lock version, so a new lock version
        /// gets its own task. Static fields of a generic class exist once per closed TEntity, and
        /// every read or write takes a lock on this dictionary.
        /// </summary>
        private static readonly Dictionary<Tuple<Type,int, int>, Task<byte[]>> AttachmentTasks = new Dictionary<Tuple<Type, int, int>, Task<byte[]>>();

        /// <summary>
        /// Returns the pending task for this entity version, or creates one that waits on
        /// WaitForSync with the given predicate and then runs getAttachmentTask on the
        /// TemplatedItem that the wait returns.
        /// </summary>
        protected Task<byte[]> CreateOrGetAttachmentTask(TEntity entity, Func<TEntity, byte[]> getAttachmentTask, Func<ProjectItemViewModelBase<TEntity>, bool> predicate = null)
        {
            Tuple<Type, int, int> key;
            lock (AttachmentTasks)
            {
                // The server Id key is tried first; only if nothing is stored under it and an
                // UnsubmittedId exists does the lookup, and any new entry, use the unsubmitted id
                // instead.
                key = Tuple.Create(typeof(TEntity), entity.Id, entity.LockVersion);
                if (!AttachmentTasks.ContainsKey(key))
                {
                    if (entity.UnsubmittedId.HasValue)
                    {
                        key = Tuple.Create(typeof(TEntity), entity.UnsubmittedId.Value, entity.LockVersion);
                    }
                }

                if (!AttachmentTasks.ContainsKey(key))
                {
                    AttachmentTasks[key] =
                        ProjectItemsViewModelBase<TEntity, ProjectItemViewModelBase<TEntity>>.WaitForSync(this, predicate)
                            .ContinueWith(task =>
                            {
                                // The entry is removed as soon as the wait finishes and before the
                                // bytes are fetched, so a call made after this point starts a new
                                // task instead of reusing this one.
                                lock (AttachmentTasks)
                                {
                                    if (AttachmentTasks.ContainsKey(key))
                                    {
                                        AttachmentTasks.Remove(key);
                                    }
                                }
                                // Result rethrows a faulted WaitForSync as an AggregateException,
                                // which faults this task too; the entry has already been removed
                                // by then.
                                var result = task.Result;
                                // App, container and entity are read from the instance WaitForSync
                                // returns, which need not be this one.
                                var app = result._app;
                                var byteArr = getAttachmentTask(result.TemplatedItem);

                                // A null or empty array counts as failure: a message is shown and
                                // the same array is still returned to the caller. Online with a
                                // connected API points to a server error; otherwise the message
                                // points to connectivity.
                                if (byteArr == null || byteArr.Length == 0)
                                {
                                    var fileTypeDescription = (result as IHasHeader)?.Header ?? "the file";
                                    var message = new AppMessage { Title = "Cannot get file" };
                                    if (app.IsInternetAvailable && result._projectStateContainer.ServerApi.IsConnected)
                                    {
                                        message.Text = "There was a problem getting " + fileTypeDescription + " from the server. It looks like a server error - please tell LorneRo Support.";
                                    }
                                    else
                                    {
                                        message.Text = "There was a problem communicating with the server to get " + fileTypeDescription + ". Please ensure you have a network connection.";
                                    }
                                    // The continuation has no scheduler given, so the message is
                                    // marshalled to the UI thread.
                                    app.RunOnUi(() => app.ShowMessage(message));
                                }

                                return byteArr;
                            })
                            ;
                }
                return AttachmentTasks[key];
            }
        }

        /// <summary>
        /// Lookup only, with the same Id-then-UnsubmittedId key fallback; returns null when no
        /// fetch is pending for this entity version.
        /// </summary>
        protected Task<byte[]> GetExistingAttachmentTask(TEntity entity)
        {
            lock (AttachmentTasks)
            {
                var key = Tuple.Create(typeof(TEntity), entity.Id, entity.LockVersion);
                if (!AttachmentTasks.ContainsKey(key))
                {
                    if (entity.UnsubmittedId.HasValue)
                    {
                        key = Tuple.Create(typeof(TEntity), entity.UnsubmittedId.Value, entity.LockVersion);
                    }
                }

                if (AttachmentTasks.ContainsKey(key))
                {
                    return AttachmentTasks[key];
                }
            }
            return null;
        }

        protected readonly IApp _app;
        protected readonly IProjectStateContainer _projectStateContainer;
        private ApeIcon _icon = ApeIcon.Blank;

        private TEntity _form;
        private ErrorResponse _errorResponse;
        private bool _isSelected;
        private bool _isVisible = true;

        public ProjectItemViewModelBase(IApp app, IProjectStateContainer projectStateContainer)
        {
            _app = app;
            _projectStateContainer = projectStateContainer;
        }

        public abstract TransactionType NewTransactionType { get; }
        public abstract TransactionType UpdateTransactionType { get; }
        public abstract TransactionType DeleteTransactionType { get; }

        /// <summary>
        /// Captured from the first non-null entity assigned and not overwritten by later
        /// assignments.
        /// </summary>
        public Guid ApplyVersion { get; protected set; }

        public TEntity TemplatedItem
        {
            get
            {
                return _form;
            }
            set
            {
                if (value == _form)
                {
                    return;
                }
                _form = value;
                // If the first assignment is null, ApplyVersion stays default, so the next
                // non-null assignment still captures its version.
                if (ApplyVersion == default(Guid))
                {
                    ApplyVersion = _form?.ApplyVersion ?? default(Guid);
                    OnPropertyChanged(nameof(ApplyVersion));
                }

                OnPropertyChanged(nameof(TemplatedItem));
                OnPropertyChanged(nameof(SyncStatus));
                // Errors are checked before the icon is rebuilt because RegenerateIcon picks the
                // error glyph from ErrorResponse. The ErrorResponse setter regenerates the icon
                // only when the value changes, so this explicit call covers an unchanged error
                // with a new entity.
                CheckForErrors();
                RegenerateIcon();
                RefreshAllCommands();
                OnTemplatedItemChanged(_form);
            }
        }

        public ApeIcon Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                if (value == _icon)
                {
                    return;
                }
                _icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        /// <summary>
        /// The first unsubmitted transaction with an error decides the result. When the entity has
        /// no unsubmitted transactions, ErrorResponseParameter keeps its previous value.
        /// </summary>
        public void CheckForErrors()
        {
            var result = ErrorResponse.None;
            if (TemplatedItem != null)
            {
                var unsubmitted = _projectStateContainer.GetUnsubmittedTransactions(TemplatedItem.UnsubmittedTransactionIds);
                if (unsubmitted != null && unsubmitted.Count > 0)
                {
                    var error = unsubmitted.Where(item => item.ErrorResponse != ErrorResponse.None).FirstOrDefault();
                    result = error?.ErrorResponse ?? ErrorResponse.None;
                    if (result == ErrorResponse.UserNoLongerValid)
                    {
                        // Only UserNoLongerValid carries a message argument. It is set before
                        // ErrorResponse so the ErrorResponseMessage change notification already
                        // sees it.
                        ErrorResponseParameter = error.ErrorMessage;
                    }
                    else
                    {
                        ErrorResponseParameter = null;
                    }
                }
            }
            ErrorResponse = result;
        }

        public void RegenerateIcon()
        {
            if (TemplatedItem != null)
            {
                if (ErrorResponse != ErrorResponse.None)
                {
                    Icon = new ApeIcon(ApeIconGlyph.Error);
                }
                else 
                {
                    Icon = GetIcon(TemplatedItem);
                }
            }
            else
            {
                Icon = ApeIcon.Blank;
            }
        }

        protected abstract EntityContainer<TEntity> GetEntityContainer();

        /// <summary>
        /// CanExecute of every sync-conflict command, SyncStatus and the icon all depend on this
        /// value, so a change refreshes all of them.
        /// </summary>
        public ErrorResponse ErrorResponse
        {
            get
            {
                return _errorResponse;
            }
            set
            {
                if (value == _errorResponse)
                {
                    return;
                }
                _errorResponse = value;
                OnPropertyChanged(nameof(ErrorResponse));
                OnPropertyChanged(nameof(ErrorResponseMessage));
                OnPropertyChanged(nameof(HasErrorResponse));
                OnPropertyChanged(nameof(SyncStatus));
                RefreshAllCommands();
                RegenerateIcon();
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (value == _isSelected)
                {
                    return;
                }
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
                OnIsSelectedChanged();
                RefreshAllCommands();
            }
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                if (value == _isVisible)
                {
                    return;
                }
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        /// <summary>
        /// Selection is a second entry point, besides NavigatingTo, for creating commands lazily.
        /// </summary>
        protected virtual void OnIsSelectedChanged()
        {
            if (Commands.Count == 0)
            {
                EnsureActions();
            }
        }

        public bool HasErrorResponse => ErrorResponse != ErrorResponse.None;
        public string ErrorResponseParameter { get; set; }
        /// <summary>
        /// The display description is used as a format string with the parameter as {0}; a null
        /// parameter formats as an empty string.
        /// </summary>
        public string ErrorResponseMessage => string.Format(ErrorResponse.ToDisplayDescription(), ErrorResponseParameter ?? "");

        public string SyncStatus
        {
            get
            {
                if (HasErrorResponse)
                {
                    return "";
                }
                // The lifted comparison is false for a null entity or a null id list, so both show
                // "Not Synced"; only an existing empty list shows "Synced".
                return TemplatedItem?.UnsubmittedTransactionIds?.Count == 0 ? "Synced" : "Not Synced";
            }
        }
       
        public IProjectStateContainer ProjectStateContainer => _projectStateContainer;

        public override async Task NavigatingTo(bool isInModal)
        {
            await base.NavigatingTo(isInModal);
            if (Commands.Count == 0)
            {
                EnsureActions();
            }
        }

        /// <summary>
        /// Both callers invoke this only while Commands is empty, so the settings subscription and
        /// the four commands are set up once per instance. Updates to the two listed settings
        /// refresh commands on the app's synchronization context.
        /// </summary>
        protected virtual void EnsureActions()
        {
            Observable.FromEvent<EventHandler<AppSetting>, AppSetting>(
                    handler => (sender, args) => handler(args),
                    handler => _app.SettingUpdated += handler,
                    handler => _app.SettingUpdated -= handler
                )
                .Where(
                    (args) =>
                        args == AppSetting.ForceSyncConflict ||
                        args == AppSetting.ServerEnvironment
                )
                .ObserveOn(_app.SynchronizationContext)
                .Subscribe(
                    (args) => RefreshAllCommands()
                )
                .HoldDisposable(this);
            // Retry runs the same overwrite handler as Overwrite but is enabled for a different
            // set of errors: TimestampsChanged and UserNoLongerValid here,
            // UnsubmittedTransactionExists and ErrorsExist for Overwrite. Duplicate applies to any
            // error except UserNoLongerValid; Discard applies to any error.
            Commands["SyncConflictRetry"] = new DelegateCommand(() => ErrorResponse == ErrorResponse.TimestampsChanged || ErrorResponse == ErrorResponse.UserNoLongerValid, SyncConflictOverwrite) { Label = "Retry" };
            Commands["SyncConflictOverwrite"] = new DelegateCommand(() => ErrorResponse == ErrorResponse.UnsubmittedTransactionExists || ErrorResponse == ErrorResponse.ErrorsExist, SyncConflictOverwrite) { Label = "Overwrite" };
            Commands["SyncConflictDuplicate"] = new DelegateCommand(() => ErrorResponse != ErrorResponse.None && ErrorResponse != ErrorResponse.UserNoLongerValid, SyncConflictDuplicate) { Label = "Duplicate" };
            Commands["SyncConflictDiscard"] = new DelegateCommand(() => ErrorResponse != ErrorResponse.None, SyncConflictDiscard) { Label = "Discard" };
        }

        protected virtual void OnTemplatedItemChanged(TEntity entity)
        {
        }

        /// <summary>
        /// Each conflict handler passes this item's transaction types, entity container and entity
        /// to the project state container, which does the resolving.
        /// </summary>
        public void SyncConflictOverwrite()
        {
            _projectStateContainer.HandleSyncConflictWithOverwrite(
                _app.CurrentUser,
                NewTransactionType,
                UpdateTransactionType,
                GetEntityContainer(),
                TemplatedItem
                );
        }
        public void SyncConflictDuplicate()
        {
            _projectStateContainer.HandleSyncConflictWithDuplicate(
                _app.CurrentUser,
                NewTransactionType,
                GetEntityContainer(),
                TemplatedItem
                );
        }
        public void SyncConflictDiscard()
        {
            _projectStateContainer.HandleSyncConflictWithDiscard(
                _app.CurrentUser,
                GetEntityContainer(),
                TemplatedItem
                );
        }

        protected abstract ApeIcon GetIcon(TEntity entity);

        /// <summary>
        /// Returns true only when the user picks "Yes (Get PDF)". Offline, only OK is offered, so
        /// the result is always false. True is returned once the command has been started, without
        /// waiting for the file.
        /// </summary>
        protected async Task<bool> AskToGetFile(string entityName, ICommand getFileCommand)
        {
            var message = new AppMessage
            {
                Title = "PDF Not Available",
                Text = "Cannot send this " + entityName + " without the PDF."
            };
            var yesCommand = new AppMessageCommand("Yes (Get PDF)");
            if (_app.IsInternetAvailable)
            {
                message.Text += " Would you like to get it now?";
                message.Commands.Add(yesCommand);
                message.Commands.Add(new AppMessageCommand("No"));
            }
            else
            {
                message.Commands.Add(AppMessage.OkCommand);
            }

            if (await _app.ShowMessage(message) == yesCommand)
            {
                // When async delegate commands are not allowed, the command is started on the
                // thread pool so the caller does not block.
                if (DelegateCommand.AllowAsync)
                {
                    getFileCommand.Execute(null);
                }
                else
                {
                    Task.Run(() => getFileCommand.Execute(null));
                }
                return true;
            }
            return false;
        }
    }
}

/*
 * Holds the in-memory collections of synchronized entities and the sync and restore status for one
 * data store that reads transactions from a server. The Get methods copy a collection's values
 * into a new list, usually leaving out deleted entities; forms, actions and memos still show a
 * deleted item whose unsubmitted transactions report an error response. Reset runs from the
 * constructor and again on demand: under _entityLock it swaps every collection for an empty one,
 * resets the registered views and clears the transaction observers. Synchronize skips the call
 * while a run is already active or no server is connected, hands the work to InternalSynchronize,
 * and raises IsServerSyncing only if the run takes longer than one second. Each status property
 * raises a change notification only when its value actually changes.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Storage.Views;
using Newtonsoft.Json;

#endregion

namespace VelteVik.Data.Storage
{
    public abstract partial class StateContainerBase : INotifyPropertyChanged, IStateContainerBase
    {
        /// <summary>
        /// Cleared by Reset, so restored persisted data is treated as gone after every reset.
        /// </summary>
        private bool _persistedDataRestored;
        private bool _isSyncing;
        private bool _isServerSyncing;
        private string _statusMessage;
        private int _progress;
        private bool _isRestoring;
        private bool _isRestored;
        private WeakEventSourceWithArgs<PropertyChangedEventArgs> _propertyChanged = new WeakEventSourceWithArgs<PropertyChangedEventArgs>();
        /// <summary>
        /// Reset holds this lock while it replaces every collection, so code that takes the same
        /// lock never sees a container that is only half reset.
        /// </summary>
        public object _entityLock { get; private set; } = new object();
        /// <summary>
        /// Named views computed from the entity data. The constructor registers
        /// "ProjectMembersForProject", and Reset calls Reset on every view held here.
        /// </summary>
        protected readonly ConcurrentDictionary<string, StateContainerBaseView> Views = new ConcurrentDictionary<string, StateContainerBaseView>();

        /// <summary>
        /// DeviceId is read through App?, so a null settings provider leaves DeviceId null instead
        /// of throwing. The view is registered before Reset runs, so Reset's loop over Views
        /// reaches it. ResetInternal is virtual, so a derived override runs here before the derived
        /// constructor body. The persistence adapter is still null at this point, so the base
        /// ResetInternal does nothing.
        /// </summary>
        protected StateContainerBase(ISettingsProvider app, IServerApi serverApi)
        {
            App = app;
            DeviceId = App?.GetSetting<string>(AppSetting.DeviceId);
            Views["ProjectMembersForProject"] = new ProjectMembersForProjectView(this);
            Reset(serverApi);
        }

        protected string DeviceId { get; private set; }
        public IServerApi ServerApi { get; protected set; }
        public ISettingsProvider App { get; set; }
        public bool IsDropped { get; protected set; }

        /// <summary>
        /// Reads the value straight from the current ServerApi, which Reset can replace.
        /// </summary>
        public string ConnectedServer => ServerApi.ConnectedServer;

        public ConcurrentDictionary<int, UnsubmittedTransaction> UnsubmittedTransactions { get; protected set; }
        public ConcurrentDictionary<int, DbTransaction> Transactions { get; protected set; }

        /// <summary>
        /// Returns every transaction, with no deleted filter.
        /// </summary>
        public List<DbTransaction> GetTransactions()
        {
            return GetDictionaryValues(Transactions);
        }

        public EntityContainer<User> Users { get; set; }

        public List<User> GetUsers()
        {
            return GetDictionaryValues(Users, item => !item.IsDeleted);
        }

        public EntityContainer<Project> Projects { get; set; }

        public List<Project> GetProjects()
        {
            return GetDictionaryValues(Projects, item => !item.IsDeleted);
        }

        public EntityContainer<ProjectMember> ProjectMembers { get; set; }

        /// <summary>
        /// Reads the result from the registered view. The as cast yields null if the view returns a
        /// value of another type.
        /// </summary>
        public virtual List<Tuple<ProjectMember, User>> GetProjectMembersForProject(int? projectId)
        {
            return Views["ProjectMembersForProject"].GetValue(projectId) as List<Tuple<ProjectMember, User>>;
        }

        public List<ProjectMember> GetProjectMembers()
        {
            return GetDictionaryValues(ProjectMembers, item => !item.IsDeleted);
        }

        public EntityContainer<Template> Templates { get; set; }

        public List<Template> GetTemplates()
        {
            return GetDictionaryValues(Templates, item => !item.IsDeleted);
        }

        public EntityContainer<Form> Forms { get; protected set; }
        public List<Form> GetForms()
        {
            // Deleted forms are kept when their unsubmitted transactions report an error. For
            // example, a deleted form whose transactions return ErrorResponse.None is left out,
            // while one whose transactions return an error is listed, so the failure stays
            // visible.
            return GetDictionaryValues(Forms, item => !item.IsDeleted || GetUnsubmittedTransactionsErrorResponse(item.UnsubmittedTransactionIds) != ErrorResponse.None);
        }

        public EntityContainer<ApeAction> Actions { get; protected set; }
        public List<ApeAction> GetActions()
        {
            // Uses the same rule as GetForms: a deleted action stays listed while its unsubmitted
            // transactions report an error.
            return GetDictionaryValues(Actions, item => !item.IsDeleted || GetUnsubmittedTransactionsErrorResponse(item.UnsubmittedTransactionIds) != ErrorResponse.None);
        }

        public EntityContainer<Drawing> Drawings { get; protected set; }

        public EntityContainer<Company> Companies { get; protected set; }

        public EntityContainer<OrganisationList> OrganisationLists { get; set; }
        public List<OrganisationList> GetOrganisationLists()
        {
            return GetDictionaryValues(OrganisationLists, item => !item.IsDeleted);
        }

        /// <summary>
        /// Returns the first non-deleted list of type People. When none matches, FirstOrDefault
        /// gives a default pair, and its Value is default(OrganisationList).
        /// </summary>
        public OrganisationList GetPeopleList()
        {
            return OrganisationLists.Where(item => !item.Value.IsDeleted && item.Value.Type == OrganisationListType.People).FirstOrDefault()
                .Value;
        }

        public EntityContainer<ProjectList> ProjectLists { get; set; }

        public List<ProjectList> GetProjectLists()
        {
            return GetDictionaryValues(ProjectLists, item => !item.IsDeleted);
        }

        public EntityContainer<StandardProjectList> StandardProjectLists { get; set; }

        public List<StandardProjectList> GetStandardProjectLists()
        {
            return GetDictionaryValues(StandardProjectLists, item => !item.IsDeleted);
        }

        public EntityContainer<WorkBreakdownStructureItem> WorkBreakdownStructureItems { get; set; }

        public List<WorkBreakdownStructureItem> GetWorkBreakdownStructureItems()
        {
            return GetDictionaryValues(WorkBreakdownStructureItems, item => !item.IsDeleted);
        }

        public EntityContainer<UserDrawingEvent> UserDrawingEvents { get; set; }

        public List<UserDrawingEvent> GetUserDrawingEvents()
        {
            return GetDictionaryValues(UserDrawingEvents);
        }

        public List<Drawing> GetDrawings()
        {
            return GetDictionaryValues(Drawings, item => !item.IsDeleted);
        }

        public List<Company> GetCompanies()
        {
            return GetDictionaryValues(Companies, item => !item.IsDeleted);
        }

        public EntityContainer<Organisation> Organisations { get; set; }

        public List<Organisation> GetOrganisations()
        {
            return GetDictionaryValues(Organisations, item => !item.IsDeleted);
        }

        public EntityContainer<PunchList> PunchLists { get; set; }

        public List<PunchList> GetPunchLists()
        {
            return GetDictionaryValues(PunchLists, item => !item.IsDeleted);
        }

        public EntityContainer<Memo> Memos { get; set; }

        public List<Memo> GetMemos()
        {
            // Uses the same rule as GetForms: a deleted memo stays listed while its unsubmitted
            // transactions report an error.
            return GetDictionaryValues(Memos, item => !item.IsDeleted || GetUnsubmittedTransactionsErrorResponse(item.UnsubmittedTransactionIds) != ErrorResponse.None);
        }

        public EntityContainer<DefaultUserProfile> DefaultUserProfiles { get; set; }

        public EntityContainer<ProjectUserProfile> ProjectUserProfiles { get; set; }

        public EntityContainer<DrawingAnnotation> DrawingAnnotations { get; set; }

        public List<DrawingAnnotation> GetDrawingAnnotations()
        {
            return GetDictionaryValues(DrawingAnnotations, item => !item.IsDeleted);
        }

        public EntityContainer<ApproverType> ApproverTypes { get; set; }

        public List<ApproverType> GetApproverTypes()
        {
            return GetDictionaryValues(ApproverTypes, item => !item.IsDeleted);
        }

        public EntityContainer<CustomFilterLabel> CustomFilterLabels { get; set; }

        public List<CustomFilterLabel> GetCustomFilterLabels()
        {
            return GetDictionaryValues(CustomFilterLabels, item => !item.IsDeleted);
        }

        /// <summary>
        /// Narrower than GetCustomFilterLabels: a label must be both not deleted and Active.
        /// </summary>
        public List<CustomFilterLabel> GetActiveCustomFilterLabels()
        {
            return GetDictionaryValues(CustomFilterLabels, item => !item.IsDeleted && item.Active);
        }

        /// <summary>
        /// Copies the values into a new list that the caller owns, so later changes to the
        /// dictionary do not alter the result. A null filter keeps every value; otherwise only
        /// values for which the filter returns true are kept.
        /// </summary>
        protected List<TItem> GetDictionaryValues<TKey, TItem>(IDictionary<TKey, TItem> dict,
            Func<TItem, bool> filter = null)
        {
            if (filter == null)
            {
                return new List<TItem>(dict.Values);
            }

            return new List<TItem>(dict.Values.Where(filter));
        }

        public event EventHandler<Transaction> ApplyingTransaction;

        /// <summary>
        /// Each status setter returns early when the value is unchanged, so repeated assignments
        /// such as IsSyncing = false in Reset raise no notifications.
        /// </summary>
        public bool IsSyncing
        {
            get { return _isSyncing; }
            set
            {
                if (value == _isSyncing) return;
                _isSyncing = value;
                OnPropertyChanged(nameof(IsSyncing));
            }
        }

        public bool IsServerSyncing
        {
            get { return _isServerSyncing; }
            set
            {
                if (value == _isServerSyncing) return;
                _isServerSyncing = value;
                OnPropertyChanged(nameof(IsServerSyncing));
            }
        }

        public bool IsRestoring
        {
            get { return _isRestoring; }
            set
            {
                if (value == _isRestoring) return;
                _isRestoring = value;
                OnPropertyChanged(nameof(IsRestoring));
            }
        }


        public string StatusMessage
        {
            get { return _statusMessage; }
            set
            {
                if (value == _statusMessage) return;
                _statusMessage = value;
                OnPropertyChanged(nameof(StatusMessage));
            }
        }

        public int Progress
        {
            get { return _progress; }
            set
            {
                if (value == _progress) return;
                _progress = value;
                OnPropertyChanged(nameof(Progress));
            }
        }

        /// <summary>
        /// Defaults to the runtime type name, so each derived container logs under its own class
        /// name.
        /// </summary>
        public virtual string LogNamespace => GetType().Name;
        public bool NoTransactionsOnServer { get; set; }

        protected abstract Task<Transactions> GetTransactionsFromServerApi(int after);

        /// <summary>
        /// Only this class can set the value; the early return keeps notifications limited to real
        /// changes.
        /// </summary>
        public bool IsRestored
        {
            get
            {
                return _isRestored;
            }
            private set
            {
                if (value == _isRestored) return;
                _isRestored = value;
                OnPropertyChanged(nameof(IsRestored));
            }
        }

        /// <summary>
        /// Stored as metadata under a fixed key, not in a field, so the value is read and written
        /// through GetMetadata and SetMetadata.
        /// </summary>
        public DateTimeOffset? LastFullSync
        {
            get { return GetMetadata<DateTimeOffset?>("StateContainerBase.LastFullSync"); }
            set { SetMetadata("StateContainerBase.LastFullSync", value); }
        }


        public IStateContainerPersistenceAdapter StateContainerPersistenceAdapter { get; set; }

        protected abstract string GetPersistTransactionsFileName(PersistType type);

        public abstract string DataStoreKey { get; }

        /// <summary>
        /// Observers are held through weak references, so this list does not keep them alive; Reset
        /// clears the list.
        /// </summary>
        private readonly List<WeakReference<ITransactionObserver>> TransactionObservers =
            new List<WeakReference<ITransactionObserver>>();


        /// <summary>
        /// Resets all data, causing the container to "restart" from scratch.
        /// </summary>
        public void Reset(IServerApi serverApi)
        {
            // The lock covers the whole reset, including the flag changes and the swap of every
            // collection.
            lock (_entityLock)
            {
                IsSyncing = false;
                IsServerSyncing = false;
                NoTransactionsOnServer = false;
                ServerApi = serverApi;
                _persistedDataRestored = false;
                // Runs before the collections are recreated and uses the new server API passed in.
                ResetInternal(serverApi);
                UnsubmittedTransactions = new ConcurrentDictionary<int, UnsubmittedTransaction>();
                Transactions = new ConcurrentDictionary<int, DbTransaction>();
                Users = new EntityContainer<User>();
                Projects = new EntityContainer<Project>();
                ProjectMembers = new EntityContainer<ProjectMember>();
                Templates = new EntityContainer<Template>();
                Forms = new EntityContainer<Form>();
                Actions = new EntityContainer<ApeAction>();
                Drawings = new EntityContainer<Drawing>();
                Companies = new EntityContainer<Company>();
                OrganisationLists = new EntityContainer<OrganisationList>();
                ProjectLists = new EntityContainer<ProjectList>();
                StandardProjectLists = new EntityContainer<StandardProjectList>();
                WorkBreakdownStructureItems = new EntityContainer<WorkBreakdownStructureItem>();
                UserDrawingEvents = new EntityContainer<UserDrawingEvent>();
                Organisations = new EntityContainer<Organisation>();
                PunchLists = new EntityContainer<PunchList>();
                Memos = new EntityContainer<Memo>();
                DefaultUserProfiles = new EntityContainer<DefaultUserProfile>();
                ProjectUserProfiles = new EntityContainer<ProjectUserProfile>();
                DrawingAnnotations = new EntityContainer<DrawingAnnotation>();
                ApproverTypes = new EntityContainer<ApproverType>();
                CustomFilterLabels = new EntityContainer<CustomFilterLabel>();
                // ToList takes a snapshot of the views before each one is reset.
                Views.Values.ToList().ForEach(item => item.Reset());
                TransactionObservers.Clear();
            }
        }

        protected virtual void ResetInternal(IServerApi serverApi)
        {
            StateContainerPersistenceAdapter?.ResetInternal(serverApi);
        }

        public bool IsFirstSyncCompleted { get; private set; }

        /// <summary>
        /// Blocks the calling thread and checks IsRestored every 250 ms. It returns only after
        /// IsRestored becomes true, so a restore that never finishes keeps the caller waiting.
        /// </summary>
        public void WaitForRestore()
        {
            while (!IsRestored)
            {
                Task.Delay(TimeSpan.FromMilliseconds(250)).Wait();
            }
        }

        /// <summary>
        /// IsDropped is cleared on every call, even when the early return below skips the sync.
        /// </summary>
        public void Synchronize()
        {
            Log.Verbose().Submit(new { LogNamespace, IsSyncing });
            IsDropped = false;

            // Skips the sync when a run is already marked active or when ConnectedServer is null,
            // empty or whitespace.
            if (IsSyncing || String.IsNullOrWhiteSpace(ServerApi.ConnectedServer)) return;

            IsSyncing = true;
            var additionalTokenSource = new CancellationTokenSource();
            // Sets IsServerSyncing only for long runs. The delay and its continuation share one
            // token, so cancelling before one second stops the continuation from running. For
            // example, a 300 ms sync is cancelled at 300 ms and the flag stays false. A 2.5 s sync
            // sets the flag at 1 s, and the finally block clears it.
            Task.Delay(1000, additionalTokenSource.Token).ContinueWith(task => IsServerSyncing = task.IsCompleted, additionalTokenSource.Token);
            try
            {
                InternalSynchronize();
            }
            catch (Exception e)
            {
                // Exceptions are logged and not rethrown, so callers cannot tell a failed sync
                // from a successful one.
                Log.Exception(e);
            }
            finally
            {
                // Cancelling first stops the delayed continuation from setting IsServerSyncing
                // back to true after it has been cleared here. IsFirstSyncCompleted becomes true
                // even when the sync threw.
                additionalTokenSource.Cancel();
                IsServerSyncing = false;
                IsSyncing = false;
                IsFirstSyncCompleted = true;
            }
        }

        private Task RunningPersistEntitiesTask;
        private Dictionary<int, Tuple<ErrorResponse, int?>> _persistedUnsubmittedTransactionsState;
    }
}

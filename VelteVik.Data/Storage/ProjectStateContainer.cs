/*
 * Holds the state of one project on one connected server, built on top of a shared core container.
 * Instances come from GetForProject, which caches them per server and project in the core
 * container, because the constructor is protected. On construction the container takes its
 * persistence adapter from the static factory and registers three per-user views. It also
 * subscribes to the core container's applied transactions, reapplying those that belong to this
 * project or that this device submitted and still holds as unsubmitted here. Restored
 * transactions, payloads, referencable entities and unsubmitted lookups merge the core container's
 * data with its own.
 */
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Storage.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace VelteVik.Data.Storage
{
    public class ProjectStateContainer : StateContainerBase, IProjectStateContainer, INotifyPropertyChanged
    {
        private IDisposable _coreTransactionObservable;

        /// <summary>
        /// Must be assigned before any project container is built, since the constructor calls it
        /// without a null check.
        /// </summary>
        public static Func<IStateContainerBase, IStateContainerPersistenceAdapter> PersistenceAdapterFactory { get; set; }
        /// <summary>
        /// The cache key joins server and project id, e.g. server "a" with project 7 gives "a.7".
        /// Repeat calls for the same pair return the cached instance, so the core subscription is
        /// made only once per pair.
        /// </summary>
        public static ProjectStateContainer GetForProject(ISettingsProvider app, IServerApi serverApi, CoreStateContainer coreStateContainer, Project project)
        {
            var stateContainerCache = coreStateContainer.ProjectStateContainerCache;
            var cacheKey = string.Format("{0}.{1}", serverApi.ConnectedServer, project.Id);
            ProjectStateContainer ret;
            if (!stateContainerCache.TryGetValue(cacheKey, out ret))
                ret = stateContainerCache[cacheKey] = new ProjectStateContainer(app, serverApi, coreStateContainer, project);
            return ret;
        }

        public ProjectStateContainer GetForProject(Project project)
        {
            return GetForProject(App, ServerApi, CoreStateContainer, project);
        }

        /// <summary>
        /// The display name of the container
        /// </summary>
        public string DisplayName { get { return string.Format("{0} - {1}", Project.JobNumber, Project.Name); } }

        /// <summary>The transactions as they are applied to this project.</summary>
        public IObservable<Transaction> Transitions => CreateApplyingTransactionObservable();

        public override string LogNamespace
        {
            get
            {
                // While Project is null, the null-conditional leaves the id part empty and only
                // the base namespace is returned.
                return string.Format("{0}{1}", base.LogNamespace, Project?.Id);
            }
        }

        public Project Project { get; set; }
        public CoreStateContainer CoreStateContainer { get; protected set; }
        /// <summary>
        /// These keys must match the ones registered in the constructor, or the indexer lookup
        /// fails.
        /// </summary>
        public StateContainerBaseView PermissionLevelForUserView { get { return Views["PermissionLevelForUser"]; } }
        public StateContainerBaseView AllowedTemplatesForUserView { get { return Views["AllowedTemplatesForUser"]; } }
        public StateContainerBaseView DocumentsViewedForUserView { get { return Views["DocumentsViewedForUser"]; } }

        protected ProjectStateContainer(ISettingsProvider app, IServerApi serverApi, CoreStateContainer coreStateContainer, Project project) : base(app, serverApi)
        {
            // The adapter is created before Project is assigned, so the factory sees the container
            // without its project.
            StateContainerPersistenceAdapter = PersistenceAdapterFactory(this);
            Project = project;
            CoreStateContainer = coreStateContainer;

            Views["PermissionLevelForUser"] = new PermissionLevelForUserView(this);
            Views["AllowedTemplatesForUser"] = new AllowedTemplatesForUserView(this);
            Views["DocumentsViewedForUser"] = new DocumentsViewedForUserView(this);

            // The device id is read once here, and the subscription filter keeps using this
            // captured value.
            string deviceId = App.GetSetting<string>(AppSetting.DeviceId);
            // subscribe to core transactions
            _coreTransactionObservable = CoreStateContainer.CreateApplyingTransactionObservable()
                .Where(item => IsTransactionForThisProject(new DbModel.DbTransaction(item), deviceId))
                .Subscribe(item => ApplyTransaction(item));
        }

        public override string DataStoreKey { get { return string.Format("{0}.{1}", ServerApi.FileNameSafeConnectedServer.ToLowerInvariant(), Project.Id); } }

        /// <summary>
        /// The second clause catches this device's own submissions by matching the submitter
        /// transaction id against the pending unsubmitted transactions, even when the project id
        /// does not match.
        /// </summary>
        protected bool IsTransactionForThisProject(DbModel.DbTransaction transaction, string deviceId)
        {
            return transaction.ProjectId == Project.Id
                || (transaction.SubmittedFromDevice == deviceId && UnsubmittedTransactions.ContainsKey(transaction.SubmitterTransactionId));
        }
        protected override int GetLatestTransactionId()
        {
            // Core transactions are excluded from the maximum. When none remain, the nullable Max
            // yields null and 0 is returned.
            return Transactions.Select(item => item.Value).Where(item => !item.IsCore).Max(item => (int?)item.Id) ?? 0;
        }
        protected override List<DbTransaction> RestoreTransactions()
        {
            string deviceId = App.GetSetting<string>(AppSetting.DeviceId);
            // Core transactions are merged in and filtered by the same rule the live subscription
            // uses. They are then sorted by id so they replay in order. Union also drops
            // duplicates by the type's equality.
            return base.RestoreTransactions().Union(CoreStateContainer.Transactions.Values).Where(item => IsTransactionForThisProject(item, deviceId)).OrderBy(item => item.Id).ToList();
        }
        public override List<DbTransactionPayload> GetDbTransactionPayloads(List<DbTransaction> transactions)
        {
            return base.GetDbTransactionPayloads(transactions).Union(CoreStateContainer.GetDbTransactionPayloads(transactions)).OrderBy(item => item.Id).ToList();
        }

        protected override Task<Transactions> GetTransactionsFromServerApi(int after)
        {
            // Page size shrinks as timeouts pile up but never drops below 100. For example, fast
            // with 0 timeouts gives 1000, fast with 3 timeouts gives 250, and slow with 4 timeouts
            // gives 500 / 5 = 100.
            int sliding = App.IsFastConnection ? 1000 : 500;
            int numberOfItems = Math.Max(100, sliding / (ServerApi.Timeouts + 1));
            return ServerApi.TransactionList(after, numberOfItems, false, new string[] { Project.Id.ToString() }, App.GetSetting<string>(AppSetting.DeviceId));
        }
        protected override string GetPersistTransactionsFileName(PersistType type)
        {
            // Produces names such as "{server}.project{type}.{id}.json", so each server, persist
            // type and project gets its own file.
            return string.Format("{0}.project{1}.{2}.json", ServerApi.FileNameSafeConnectedServer, type.ToString(), Project.Id);
        }

        public override DbAttachmentReference CreateDbAttachmentReference()
        {
            return new DbAttachmentReference() { ProjectId = Project.Id };
        }

        protected override void DropInternal()
        {
            // Dropping the stored data and resetting in-memory state happen under the entity lock,
            // so no other locked work sees one without the other.
            lock (_entityLock)
            {
                StateContainerPersistenceAdapter.Drop();
                Reset(ServerApi);
            }
        }

        protected override void PrepareUnsubmittedTransaction(UnsubmittedTransaction unsubmittedTransaction, TransactionType transactionType)
        {
            base.PrepareUnsubmittedTransaction(unsubmittedTransaction, transactionType);
            // Applied after the base preparation so every transaction created here carries this
            // project's id, which IsTransactionForThisProject matches on.
            unsubmittedTransaction.ProjectId = Project.Id;
        }

        protected override IEnumerable<EntityRoot> GetEntityReferencableEntities()
        {
            // Core companies are added so project entities can reference them.
            return base.GetEntityReferencableEntities().Union(CoreStateContainer.Companies.Values);
        }
        public override List<UnsubmittedTransaction> GetUnsubmittedTransactions(List<int> unsubmittedTransactionIds)
        {
            // Returns null rather than an empty list when there are no ids, so callers must handle
            // null.
            if (unsubmittedTransactionIds == null || unsubmittedTransactionIds.Count == 0)
                return null;
            return base.GetUnsubmittedTransactions(unsubmittedTransactionIds).Union(CoreStateContainer.GetUnsubmittedTransactions(unsubmittedTransactionIds)).ToList();
        }

        public PermissionLevel GetPermissionLevelForUser(User user)
        {
            return (PermissionLevel)PermissionLevelForUserView.GetValue(user);
        }
        public List<int> GetAllowedTemplatesForUser(User user)
        {
            return ((List<int>)AllowedTemplatesForUserView.GetValue(user)) ?? new List<int>();
        }
        public SortedSet<int> GetDocumentsViewedForUser(User user)
        {
            return ((SortedSet<int>)DocumentsViewedForUserView.GetValue(user)) ?? new SortedSet<int>();
        }
        public Company GetCompanyForRecipientEmail(string recipientEmail)
        {
            if (string.IsNullOrWhiteSpace(recipientEmail))
                return null;

            // Flattens every company that has patterns into company and pattern pairs.
            var companyEmailPatternPairs = CoreStateContainer.GetCompanies().Where(item => item.EmailPatterns != null).SelectMany(company => company.EmailPatterns.Values.Select(pattern => new { company = company, pattern = pattern })).ToList();
            var match = companyEmailPatternPairs.FirstOrDefault(item => recipientEmail.Equals(item.pattern.EmailPattern, StringComparison.OrdinalIgnoreCase));
            if (match == null && recipientEmail.Contains("@"))
            {
                recipientEmail = "%@" + recipientEmail.Split(new char[] { '@' }, 2)[1];
                match = companyEmailPatternPairs.FirstOrDefault(item => recipientEmail.Equals(item.pattern.EmailPattern, StringComparison.OrdinalIgnoreCase));
            }
            return match != null ? match.company : null;
        }

        public override List<Tuple<ProjectMember, User>> GetProjectMembersForProject(int? projectId)
        {
            return CoreStateContainer.GetProjectMembersForProject(projectId);
        }

        public ProjectMember GetProjectMemberForUser(User user)
        {
            var projectMember = GetProjectMembersForProject(Project.Id).Select(item => item.Item1).FirstOrDefault(item => item.UserId == user.Id);
            // Users who can manage all projects but are not members get a transient read-only
            // member that is not stored anywhere.
            if (projectMember == null && user.CanManageAllProjects)
                projectMember = new ProjectMember() { PermissionLevel = PermissionLevel.ReadOnly };
            return projectMember;
        }

        public IFormBase GetFormBaseById(int id)
        {
            // Looks up actions, then memos, then forms by id. For negative ids it falls back to
            // the last entry whose UnsubmittedId matches, in the same order.
            var formbase = Actions.GetById(id) as IFormBase ?? Memos.GetById(id) ?? Forms.GetById(id) as IFormBase;
            if (formbase == null && id < 0)
                formbase = Actions.Values.LastOrDefault(item => item.UnsubmittedId == id) as IFormBase ?? Memos.Values.LastOrDefault(item => item.UnsubmittedId == id) ?? Forms.Values.LastOrDefault(item => item.UnsubmittedId == id) as IFormBase;
            return formbase;
        }
    }
}

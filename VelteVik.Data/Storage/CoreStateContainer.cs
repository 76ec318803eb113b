using System;
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Storage.Views;
using System.Threading.Tasks;
using System.Collections.Generic;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
namespace VelteVik.Data.Storage
{
    /// <summary>
    /// The Organisation/Server model, including information like Users and settings
    /// </summary>
    public class CoreStateContainer : StateContainerBase, ICoreStateContainer
    {
        /// <summary>
        /// For using the state container with an on-device persistence method.
        /// </summary>
        public static Func<IStateContainerBase, IStateContainerPersistenceAdapter> PersistenceAdapterFactory { get; set; }

        /// <summary>
        /// Passthrough of ServerApi.FileNameSafeConnectedServer
        /// For memory persistence this could be pointless.
        /// </summary>
        public override string DataStoreKey => ServerApi.FileNameSafeConnectedServer.ToLowerInvariant() ?? "";

        /// <summary>
        /// The orginsation encapsulating this state container... currently only one organisation per server api
        /// may change in future for a "preferred organisation"
        /// </summary>
        public Organisation Organisation => GetOrganisations().First();

        public Dictionary<string, ProjectStateContainer> ProjectStateContainerCache { get; set; } = new Dictionary<string, ProjectStateContainer>();
        /// <summary>
        /// PersistenceAdapterFactory must be set before any instance is built; a null factory
        /// throws here.
        /// </summary>
        public CoreStateContainer(ISettingsProvider app, IServerApi serverApi) : base(app, serverApi)
        {
            // Apply the adapter for saving and restoring cache/structures/entities
            StateContainerPersistenceAdapter = PersistenceAdapterFactory.Invoke(this);

            // GetLatestPublishedTemplate reads the view by this exact key.
            Views["LatestPublishedTemplateView"] = new LatestPublishedTemplateView(this);
        }

        protected override Task<Transactions> GetTransactionsFromServerApi(int after)
        {
            // Regular catch-up uses the full limit (factor 1).
            return GetTransactionsFromServerApi(after, 1);
        }

        /// <summary>
        /// limitFactor(ratio) is used only for the initial apply transactions - since it is less important what transactions are applied
        /// instead of taking 250 transactions to catch up, we set a smaller value to process quicker and let it catch up on its own.
        /// </summary>
        public Task<Transactions> GetTransactionsFromServerApi(int after, double limitFactor)
        {
            // The limit is scaled by limitFactor and divided by timeouts + 1, then clamped to
            // 5..250. Example: a fast connection, factor 1 and 2 timeouts gives 250/3 ≈ 83. A slow
            // connection, factor 0.1 and 3 timeouts gives 2.5, which is raised to 5.
            var maxAmount = App.IsFastConnection ? 250 : 100;

            var limit =
                Math.Min(Math.Max(5, maxAmount * limitFactor / (ServerApi.Timeouts + 1)), 250);

            return ServerApi.TransactionList(after, Convert.ToInt32(limit), true, null, App.GetSetting<string>(AppSetting.DeviceId));
        }

        protected override string GetPersistTransactionsFileName(PersistType type)
        {
            return $"{ServerApi.FileNameSafeConnectedServer}.core{type.ToString()}.json";
        }

        protected override List<DbTransaction> RestoreTransactions()
        {
            // Only core transactions belong to this container.
            return base.RestoreTransactions().Where(item => item.IsCore).ToList();
        }

        /// <summary>
        /// Find users by email address
        /// </summary>
        public User GetUserFromEmail(string email)
        {
            lock (_entityLock)
            {
                // The comparison is case-insensitive and returns the first match. A null email
                // matches users whose email is null.
                return Users.Values.FirstOrDefault(item => !item.IsDeleted && item?.Email?.ToLowerInvariant() == email?.ToLowerInvariant());
            }
        }

        public List<Project> GetProjectsForUser(User user)
        {
            lock (_entityLock)
            {
                // Managers see every project. Other users see only projects they are a member of,
                // each once, sorted by job number. A membership whose project is not in Projects
                // throws.
                if (user.CanManageAllProjects)
                    return Projects.Values.OrderBy(item => item.JobNumber).ToList();

                return ProjectMembers.Values.Where(item => item.UserId == user.Id)
                    .Select(item => item.ProjectId).Distinct()
                    .Select(item => Projects[item]).OrderBy(item => item.JobNumber).ToList();
            }
        }

        /// <summary>
        /// False when either template can't be found. Otherwise true when the stored published
        /// version equals the latest one.
        /// </summary>
        public bool IsTemplateLatestPublished(int? templateId)
        {
            Template original = Templates.GetById(templateId);
            Template latestPublished = GetLatestPublishedTemplate(templateId);
            if (original == null || latestPublished == null) return false;

            return original.PublishedVersion == latestPublished.PublishedVersion;
        }

        public Template GetLatestPublishedTemplate(int? templateId)
        {
            return Views["LatestPublishedTemplateView"].GetValue(templateId) as Template;
        }
    }
}

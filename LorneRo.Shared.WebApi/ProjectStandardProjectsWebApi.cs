/*
 * Lists active projects that do not inherit WBS items as JSON, giving each one a sync status for
 * the current app.
 */
namespace LorneRo.Shared.WebApi
{
    using VelteVik.Common;
    using VelteVik.Data.Storage;
    using VelteVik.Data.Storage.Model;
    using System.Linq;

    public class ProjectStandardProjectsWebApi : WebApiBase
    {
        private CoreStateContainer _coreStateContainer;
        /// <summary>
        /// When true, every project reports syncStatus "na" whatever its subscription state.
        /// </summary>
        private bool _isOnRegister;

        public ProjectStandardProjectsWebApi(CoreStateContainer coreStateContainer, bool isOnRegister = false)
            : base("/projects/standard_projects(\\.json)?")
        {
            _coreStateContainer = coreStateContainer;
            _isOnRegister = isOnRegister;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var app = _coreStateContainer.App as LorneRo.Shared.ViewModel.IApp;
            var subscribedProjectIds = app.GetSubscribedProjectsForServer(_coreStateContainer.ServerApi).Select(item => item.ProjectId).ToArray();
            // A null InheritWbsItems counts as false, so those projects are included. A project is
            // "synced" only when its id is among the app's subscribed projects for this server and
            // IsSynced is true, so a subscribed project with IsSynced false is "not_synced".
            var projects = _coreStateContainer.GetProjects().Where(p => p.Active && !(p.InheritWbsItems.GetValueOrDefault()))
                .Select(p => new
                {
                    id = p.Id,
                    name = p.Name,
                    jobNumber = p.JobNumber,
                    syncStatus = _isOnRegister ? "na" :
                            (subscribedProjectIds.Contains(p.Id) && p.IsSynced ? "synced" : "not_synced")
                }).ToList();
            return new WebApiResponse()
            {
                Body = projects.AsJson()
            };
        }
    }
}

/*
 * Returns a project's work breakdown structure items as JSON. If the id in the path differs from
 * the injected container's project, a container for the requested project is used instead. When
 * InheritWbsItems is true, items are gathered from every project the server is subscribed to, each
 * one cloned and tagged with its source project. Otherwise the project's own items are returned
 * after any restore in progress has finished.
 */
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System.Linq;
using System.Collections.Generic;
using LorneRo.Shared.ViewModel;
using VelteVik.Common;

namespace LorneRo.Shared.WebApi
{
	public class WbsItemsWebApi : WebApiBase
	{
		IProjectStateContainer _projectStateContainer;

		public WbsItemsWebApi (IProjectStateContainer projectStateContainer)
			:base(@"/projects/(?<id>\d+)/wbs_items.json")
		{
			_projectStateContainer = projectStateContainer;
		}

		protected override WebApiResponse HandleGet (WebApiRequest request)
		{
			var projectId = int.Parse (request.Param ("id"));
			var stateContainer = _projectStateContainer;
			if (stateContainer.Project.Id != projectId) {
				var requestedProject = _projectStateContainer.CoreStateContainer.Projects.GetById(projectId);
				stateContainer = _projectStateContainer.GetForProject (requestedProject);
			}

			// Only an explicit true selects the inherited path.
			if (stateContainer.Project.InheritWbsItems != true) {
				return HandleNormalProject (request, stateContainer);
			} else {
				// The inherited path builds its list from the subscribed projects of the injected
				// container's server, so it does not use the requested project's container chosen
				// above.
				return HandleInheritedWBSProject (request);
			}
		}

		protected WebApiResponse HandleNormalProject (WebApiRequest request, IProjectStateContainer stateContainer)
		{
			if (stateContainer.IsRestoring) {
				stateContainer.WaitForRestore ();
			}
			return new WebApiResponse {
				Body = stateContainer.GetWorkBreakdownStructureItems().AsJson()
			};
		}

		protected WebApiResponse HandleInheritedWBSProject (WebApiRequest request)
		{
			var items = new List<WorkBreakdownStructureItem> ();
			foreach (var subscribedProject in GetAllSubsribedProjects()) {
				var stateContainer = _projectStateContainer.GetForProject (subscribedProject);
				// Synchronizing first and then waiting for any restore means items are read only
				// after the container's data has loaded.
				if (!stateContainer.IsFirstSyncCompleted) {
					stateContainer.Synchronize ();
				}
				if (stateContainer.IsRestoring) {
					stateContainer.WaitForRestore ();
				}
				// ApplyProject runs on the clones rather than on the container's own items.
				var projectItems = stateContainer.GetWorkBreakdownStructureItems ().Select (item => item.Clone ()).ToList();
				projectItems.ForEach (item => {
					item.ApplyProject(stateContainer.Project);
				});
				items.AddRange(projectItems);
			}
			return new WebApiResponse {
				Body = items.AsJson()
			};
		}

		List<Project> GetAllSubsribedProjects(){
			var app = _projectStateContainer.App as IApp;
			var coreStateContainer = _projectStateContainer.CoreStateContainer;
			// Subscriptions are matched by id against the core container's projects, so any
			// subscribed id with no matching project is dropped.
			var subscribedProjectIds = app.GetSubscribedProjectsForServer (_projectStateContainer.ServerApi).Select (item => item.ProjectId).ToArray();
			return coreStateContainer.GetProjects ().Where (item => subscribedProjectIds.Contains(item.Id)).ToList ();
		}
	}
}

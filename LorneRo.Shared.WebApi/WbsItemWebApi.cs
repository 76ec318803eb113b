/*
 * Returns one work breakdown structure item as JSON, selected by the project id and item id parsed
 * from the URL.
 */
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System.Linq;
using VelteVik.Common;

namespace LorneRo.Shared.WebApi
{
	public class WbsItemWebApi : WebApiBase
	{
		IProjectStateContainer _projectStateContainer;

		public WbsItemWebApi (IProjectStateContainer projectStateContainer)
			:base(@"/projects/(?<projectid>\d+)/wbs_items/(?<id>\d+).json")
		{
			_projectStateContainer = projectStateContainer;
		}

		protected override WebApiResponse HandleGet (WebApiRequest request)
		{
			var match = GetMatchingRegex (request);
			var projectId = int.Parse (match.Groups ["projectid"].Value);
			var wbsItemId = int.Parse (match.Groups ["id"].Value);
			var stateContainer = _projectStateContainer;
			// When the URL names a project other than the container's current one, a container for
			// that project is obtained through GetForProject, after the project is looked up by
			// id.
			if (stateContainer.Project.Id != projectId) {
				stateContainer = _projectStateContainer.GetForProject (_projectStateContainer.CoreStateContainer.Projects.GetById (projectId));
			}

			return new WebApiResponse {
				Body = stateContainer.WorkBreakdownStructureItems.Values.FirstOrDefault (item => item.Id == wbsItemId).AsJson ()
			};
		}
	}
}

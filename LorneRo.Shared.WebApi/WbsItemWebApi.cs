/*
 * Returns one work breakdown structure item as JSON, chosen by the numeric id in the path from the
 * injected project container's items. When no item has that id, FirstOrDefault gives null and that
 * null is passed to AsJson.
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

			return new WebApiResponse {
				Body = _projectStateContainer.WorkBreakdownStructureItems.Values.FirstOrDefault (item => item.Id == wbsItemId).AsJson ()
			};
		}
	}
}

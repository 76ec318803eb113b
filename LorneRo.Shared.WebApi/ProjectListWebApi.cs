/*
 * Answers GET requests for a project's lists from the local state container, shaped as JSON for
 * the page. The route captures project_id and an optional list id. Without an id, each list of the
 * project is summarised; with an id, the matching list is returned together with its entries. List
 * names come from the standard project list that each list refers to.
 */
using System.Linq;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using VelteVik.Common;

namespace LorneRo.Shared.WebApi
{
	// GET /projects/{project_id}/project_lists.json: the project's lists (find one by standard_project_list_id)
	// GET /projects/{project_id}/project_lists/{id}.json: one list, in the list form whose items
	// /projects/{project_id}/project_lists/{id}/update_list_items.json edits (UpdateListItemsWebApi)
	public class ProjectListWebApi : WebApiBase
	{
		IProjectStateContainer _projectStateContainer;

		public ProjectListWebApi (IProjectStateContainer projectStateContainer)
			: base("/projects/(?<project_id>\\d+)/project_lists(?:/(?<id>\\d+)){0,1}.json(?:\\?){0,1}(?<queryString>.+){0,1}")
		{
			_projectStateContainer = projectStateContainer;
		}

		protected override WebApiResponse HandleGet (WebApiRequest request)
		{
			var match = GetMatchingRegex (request);
			// The regex admits only digits, so Parse can throw only on a value beyond the int
			// range.
			int projectId = int.Parse (match.Groups ["project_id"].Value);
			// The lists are filtered by project once, here, and both branches use the result, so a
			// list id that belongs to another project gives 404.
			var projectLists = _projectStateContainer.GetProjectLists ().Where (item => item.ProjectId == projectId).ToList ();

			if (!match.Groups ["id"].Success) {
				return new WebApiResponse {
					Body = projectLists.Select (item => new {
						id = item.Id,
						project_id = item.ProjectId,
						standard_project_list_id = item.StandardProjectListId,
						name = GetName (item),
						lock_version = item.LockVersion
					}).AsJson ()
				};
			}

			int id = int.Parse (match.Groups ["id"].Value);
			var projectList = projectLists.FirstOrDefault (item => item.Id == id);
			if (projectList == null)
				return WebApiResponse.NotFound (new { message = string.Format ("Project list with id \"{0}\" not found", id) }.AsJson ());

			// version and locked are fixed values; entries are sorted by name, and each carries
			// one field with an empty label whose value repeats the name.
			return new WebApiResponse {
				Body = new {
					id = projectList.Id,
					name = GetName (projectList),
					version = 1,
					locked = false,
					lock_version = projectList.LockVersion,
					standard_project_list_id = projectList.StandardProjectListId,
					entries = projectList.Items.Values
						.OrderBy (item => item.Name)
						.Select (item => new {
							id = item.Id,
							name = item.Name,
							fields = new[] { new { label = "", value = item.Name } }
						})
				}.AsJson ()
			};
		}

		string GetName (ProjectList projectList)
		{
			// Null when no standard list has that id, in which case the name comes out null.
			return _projectStateContainer.CoreStateContainer.StandardProjectLists.GetById (projectList.StandardProjectListId)?.Name;
		}
	}
}

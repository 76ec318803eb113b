/*
 * Returns the project held by the project state container as a JSON object with snake_case keys:
 * id, job number, name, active flag and WBS inheritance flag. The route takes no parameters, so
 * the answer always describes the container's current project.
 */
using VelteVik.Common;
using VelteVik.Data.Storage;

namespace LorneRo.Shared.WebApi
{
    public class ProjectCurrentProjectWebApi : WebApiBase
    {
        private IProjectStateContainer _projectStateContainer;
        public ProjectCurrentProjectWebApi(IProjectStateContainer projectStateContainer) : base("/projects/current.json")
        {
            _projectStateContainer = projectStateContainer;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var project = _projectStateContainer.Project;
            return new WebApiResponse()
            {
                Body = new
                {
                    id = project.Id,
                    job_number = project.JobNumber,
                    name = project.Name,
                    active = project.Active,
                    inherit_wbs_items = project.InheritWbsItems
                }.AsJson()
            };
        }
    }
}

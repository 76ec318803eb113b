/*
 * Answers a GET on /actions/{id}/action_type by looking up that action in the project state and
 * returning its type as JSON; an unknown id gives {"action_type": null} rather than an error.
 */
using VelteVik.Common;
using System;

namespace LorneRo.Shared.WebApi
{
    // GET /actions/{id}/action_type
    public class ActionTypeJsonWebApi : WebApiBase
    {
        private VelteVik.Data.Storage.IProjectStateContainer _projectStateContainer;

        public ActionTypeJsonWebApi(
            VelteVik.Data.Storage.IProjectStateContainer projectStateContainer)
            : base("^/actions/(?<id>-{0,1}\\d+)/action_type")
        {
            _projectStateContainer = projectStateContainer;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            // The route regex allows only an optional minus sign and digits, so the id text parses
            // as an integer.
            int id = Convert.ToInt32(request.Param("id"));

            var action = _projectStateContainer.Actions.GetById(id);

            var retVal = new
            {
                action_type = action?.ActionType
            };

            return new WebApiResponse { Body = retVal.AsJson() };
        }
    } 
}

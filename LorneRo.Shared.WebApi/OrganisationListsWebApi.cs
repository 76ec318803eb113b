/*
 * Lists the organisation lists from core state as JSON objects with snake_case keys. A name query
 * parameter, when present, narrows the list.
 */
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System.Linq;

namespace LorneRo.Shared.WebApi
{
    public class OrganisationListsWebApi : WebApiBase
    {
        CoreStateContainer _coreStateContainer;
        public OrganisationListsWebApi(CoreStateContainer coreStateContainer) : base("/organisation_lists.json(?:\\?){0,1}(?<queryString>.+){0,1}")
        {
            _coreStateContainer = coreStateContainer;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var nameParam = request.QueryParam("name");
            var output = _coreStateContainer.GetOrganisationLists().Select(o => new
            {
                id = o.Id,
                type = o.Type,
                name = o.Name,
                lock_version = o.LockVersion,
                locked = o.Locked,
                created_at = o.CreatedAt,
                updated_at = o.UpdatedAt
            });
            // The name match ignores case because both sides are lowercased, so ?name=Trades
            // returns a list named "trades". A list whose name is null gives null on its side and
            // is dropped whenever a name is given.
            return new WebApiResponse()
            {
                Body = (nameParam == null ?
                         //no query params tells us to respond with all lists
                         output
                         //if there is a name query param, filter them for the name
                         : output.Where(o => o.name?.ToLower() == nameParam?.ToLower())).AsJson()
            };
        }
    }
}

/*
 * Returns the core state's companies as a JSON list, keeping only active ones and sorting them by
 * name. The optional query string after companies.json is matched by the route but not read.
 */
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System.Linq;

namespace LorneRo.Shared.WebApi
{
    public class CompaniesWebApi : WebApiBase
    {
        CoreStateContainer _coreStateContainer;
        public CompaniesWebApi(CoreStateContainer coreStateContainer) : base("/companies.json(?:\\?){0,1}(?<queryString>.+){0,1}")
        {
            _coreStateContainer = coreStateContainer;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            return new WebApiResponse()
            {
                Body = _coreStateContainer.GetCompanies().Where(item => item.IsActive).OrderBy(item => item.Name).ToList().AsJson()
            };
        }
    }
}

/*
 * Looks up one user by the numeric id in "/users/<id>.json" among the core state container's
 * users, and returns the whole User object serialised with Json.NET's default settings.
 */
using System.Text.RegularExpressions;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;

namespace LorneRo.Shared.WebApi
{
    public class UsersWebApi : WebApiBase
    {
        private readonly CoreStateContainer _coreStateContainer;

        public UsersWebApi(CoreStateContainer coreStateContainer)
            : base(@"/users/(?<id>\d+).json")
        {
            _coreStateContainer = coreStateContainer;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            Match matchingRegex = GetMatchingRegex(request);
            int id = int.Parse(matchingRegex.Groups["id"].Value);
            User user = _coreStateContainer.Users.GetById(id);
            // All public properties of User are serialised; a null user serialises as the text
            // null.
            string serializeObject = JsonConvert.SerializeObject(user);
            return new WebApiResponse
            {
                Body = serializeObject
            };
        } 
    }
}

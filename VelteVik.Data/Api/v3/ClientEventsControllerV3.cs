/*
 * Sends a batch of client log messages to the client events endpoint, along with the user name,
 * the platform and the app info.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using static VelteVik.Common.Log;
using VelteVik.Data.Api.v3;
using VelteVik.Data.Storage.Model;
using RestSharp.Portable;

namespace VelteVik.Data.Api.v3
{
    public class ClientEventsControllerV3 : BaseControllerV3
    {
        public async Task Create(User user, string platformInfo, string appInfo, List<LogMessage> messages)
        {
            var body = new
            {
                user = user?.Name,
                platformInfo,
                appInfo,
                data = messages
            };

            var request = new RestRequest("client_events/batch_create.json", Method.POST);

            request.AddHeader("Authorization", @"Token token=""YOUR_CLIENT_EVENTS_TOKEN""");
            request.AddJsonBody(body);

            // Status errors are ignored, so a failed upload does not throw, though a 401 still
            // raises UnauthorizedAccessException.
            await Execute(request, true);
        }
    }
}

/*
 * Posts a batch of client log messages, together with the user name and platform and app info, to
 * the server's event endpoint.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using RestSharp.Portable;
using RestSharp.Portable.Authenticators;
using RestSharp.Portable.HttpClient;

namespace VelteVik.Data.Api.v2
{
	public class ClientEventsController : BaseController
	{
		public async Task Create(User user, string platformInfo, string appInfo, List<Log.LogMessage> messages)
		{
			var body = new
			{
				username = user?.Name,
				client_platform_info = platformInfo,
				client_app_info = appInfo,
				messages
			};
			var request = new RestRequest("client_events/batch_create.json", Method.POST);
			// A fixed token in the Authorization header authorizes this call. The request ignores
			// status codes, so only a 401 makes it throw. A null user sends a null username.
			request.AddHeader("Authorization", "Token token=\"<CLIENT_EVENTS_API_TOKEN>\"");
			request.AddJsonBody(body);
			await this.Execute(request, true);
		}
	}
}

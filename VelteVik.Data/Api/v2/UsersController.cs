/*
 * Checks an email and password against the server and reports the outcome as a UserConnectResult.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using RestSharp.Portable;
using RestSharp.Portable.Authenticators;
using RestSharp.Portable.HttpClient;

namespace VelteVik.Data.Api.v2
{
	public class UsersController : BaseController
	{
		public async Task<UserConnectResult> Authenticate(string email, string password)
		{
			var request = new RestRequest("users/authenticate", Method.POST);
			request.AddParameter("email", email);
			request.AddParameter("password", password);
			
			try
			{
				// Any successful response counts as Valid, whatever the server sent. A 401 maps to
				// Invalid, and every other exception, network errors included, maps to Offline.
				var result = await this.Execute<UserConnectResult>(request);
				result.ConnectResult = ConnectResult.Valid;
				return result;
			}
			catch (UnauthorizedAccessException)
			{
				return new UserConnectResult
				{
					ConnectResult = ConnectResult.Invalid,
				};
			}
			catch (Exception)
			{
				return new UserConnectResult
				{
					ConnectResult = ConnectResult.Offline
				};
			}
		}
	}
}

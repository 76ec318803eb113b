/*
 * Authenticates users and looks up servers. Authenticate and AuthenticateAuthToken never throw;
 * they map every outcome to a UserConnectResult: Valid, Invalid on UnauthorizedAccessException,
 * Lockout, or Offline for other errors. IsServerValid and SendMagicLink call hosts directly with
 * their own RestClient instead of the base controller's Execute.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp.Portable;

namespace VelteVik.Data.Api.v3
{
	public class UsersControllerV3 : BaseControllerV3
	{
		public async Task<UserConnectResult> Authenticate(string email, string password)
		{
			var request = new RestRequest("users/authenticate", Method.POST);
			request.AddParameter("email", email); ;
			request.AddParameter("password", password);

			try {
				var result = await Execute<UserConnectResult>(request);
				result.ConnectResult = ConnectResult.Valid; // if we're not not successful with this request (exception) then we're good
				return result;
			} catch (System.UnauthorizedAccessException) {
				return new UserConnectResult { ConnectResult = ConnectResult.Invalid };
			} catch (ServerApiV3.LockoutException) {
				return new UserConnectResult { ConnectResult = ConnectResult.Lockout };
			} catch (System.Exception) {
				return new UserConnectResult { ConnectResult = ConnectResult.Offline };
			}
		}

		public async Task<UserConnectResult> AuthenticateAuthToken(string authtoken)
		{
			var request = new RestRequest("auth_token/check", Method.GET);

			try {
				// The token is set on this controller only for this request and cleared in
				// finally.
				AuthToken = authtoken;

				var result = await Execute<UserConnectResult>(request);
				result.ConnectResult = ConnectResult.Valid; // if we're not not successful with this request (exception) then we're good
				return result;
			} catch (System.UnauthorizedAccessException) {
				return new UserConnectResult { ConnectResult = ConnectResult.Invalid };
			} catch (ServerApiV3.LockoutException) {
				return new UserConnectResult { ConnectResult = ConnectResult.Lockout };
			} catch (System.Exception) {
				return new UserConnectResult { ConnectResult = ConnectResult.Offline };
			} finally {
				AuthToken = null;
			}
		}

		public async Task<bool> IsServerValid(string serverAddress)
		{
			try {
				// Any failure, whether a throw, a non-OK status or JSON that cannot be parsed,
				// ends in false.
				var request = new RestRequest("/signin.json", Method.GET);

				IRestClient client = new RestSharp.Portable.HttpClient.RestClient(serverAddress);

				var response = await client.Execute(request);

				if (response.StatusCode == System.Net.HttpStatusCode.OK) {
					return JsonConvert.DeserializeObject<SignInJsonResponse>(response.Content).IsApeServer;
				}
			} catch {

			}

			return false;
		}

		public async Task<SendMagicLinkResult> SendMagicLink(string email, string appUri, string deviceName)
		{
			var server = "app.service.example";

			var request = new RestRequest("/server/lookup.json", Method.POST);

			// Input is split at its first space into the email and a suffix. The suffixes st, rt
			// and ft select fixed hosts, and any other suffix falls to the default branch.
			var args = email.Trim().Split(new[] { ' ' }, 2);

			if (args.Length == 2) {
				email = args[0];

				switch (args[1]) {
					case "st":
						server = "app.staging.example";
						break;
					case "rt":
						server = "app.releasetest.example";
						break;
					case "ft":
						server = "app.featuretest.example";
						break;
					default:
						// A suffix that contains a dot and is not exactly two characters long
						// becomes the host itself; for example, "my.host" is used, while "xy"
						// keeps the default host.
						if (args[1].Length != 2 && args[1].Contains(".")) {
							server = args[1];
						}
						break;
				}
			}

			request.AddParameter("email", email);
			request.AddParameter("app_uri", appUri);
			request.AddParameter("device", deviceName);

			IRestClient client = new RestSharp.Portable.HttpClient.RestClient("https://" + server);

			// Network errors from this call reach the caller, unlike in IsServerValid.
			var response = await client.Execute(request);

			if (response.StatusCode == System.Net.HttpStatusCode.OK) {
				return JsonConvert.DeserializeObject<SendMagicLinkResult>(response.Content);
			}

			// A non-OK status yields Ok false instead of an exception.
			return new SendMagicLinkResult { Ok = false };
		}

		public class SignInJsonResponse
		{
			[JsonProperty("app")]
			public string App { get; set; }

			/// <summary>
			/// A server counts as valid only when the "app" field equals "LorneRo" exactly.
			/// </summary>
			public bool IsApeServer => App == "LorneRo";
		}
	}
}

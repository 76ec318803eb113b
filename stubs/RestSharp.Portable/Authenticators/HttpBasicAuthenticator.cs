// Stand-in for the outside library RestSharp.Portable 3.x (Authenticators), written from VelteVik.Data's
// callers (BaseController, BaseControllerV3: client.Authenticator = new HttpBasicAuthenticator(email, password)).
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace RestSharp.Portable.Authenticators
{
	public interface IAuthenticator
	{
		/// <summary>Puts the credentials on the request before it is sent.</summary>
		void Authenticate(HttpRequestMessage message);
	}

	/// <summary>Basic authentication sent with every request (not waiting for a challenge).</summary>
	public class HttpBasicAuthenticator : IAuthenticator
	{
		private readonly string _userName;

		private readonly string _password;

		public HttpBasicAuthenticator(string userName, string password)
		{
			_userName = userName;
			_password = password;
		}

		public void Authenticate(HttpRequestMessage message)
		{
			var credentials = Convert.ToBase64String(new UTF8Encoding(false).GetBytes(_userName + ":" + _password));
			message.Headers.Authorization = new AuthenticationHeaderValue("Basic", credentials);
		}
	}
}

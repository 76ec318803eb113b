/*
 * Sends requests to the server's /api/v2/ endpoints and turns each response into bytes, text or a
 * JSON-deserialized object. Subclasses build a RestRequest and call Execute<T>. Execute<T> calls
 * Execute, which sends the request with basic auth when credentials are set and throws on 401 or
 * failed statuses. Execute then passes the version headers to WarnLockoutHearerLogic, and
 * Execute<T> unzips and converts the body. Server, credentials, UseSSL and the callbacks must be
 * set before any call.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using VelteVik.Common;
using Newtonsoft.Json;
using RestSharp.Portable;
using RestSharp.Portable.Authenticators;
using RestSharp.Portable.HttpClient;
using RestSharp.Portable.Serializers;

namespace VelteVik.Data.Api.v2
{
	public abstract class BaseController
	{
		/// <summary>
		/// Fallback used when a response lacks the warn header. Because it is not blank, the warn
		/// callback still runs when the header is missing.
		/// </summary>
		private static string ForceWarnVersion = "0.0.0";
		private static string ForceLockoutVersion = "0.0.0";

		protected static readonly RestSharp.Portable.Deserializers.JsonDeserializer JsonDeserializer = new
			RestSharp.Portable.Deserializers.JsonDeserializer();

		public static void WarnLockoutHearerLogic(
			IRestResponse response,
			Action<string> warn,
			Action<string> lockout)
		{
			WarnLockoutHearerLogic(
				response.Headers.ToDictionary(
					item => item.Key,
					item => item.Value.ToList()),
				warn,
				lockout);
		}

		public static void WarnLockoutHearerLogic(
			Dictionary<string, List<string>> responseHeaders,
			Action<string> warn,
			Action<string> lockout)
		{
			// Lockout is checked before warn, so a lockout callback that throws stops the warn
			// check for that response.
			if (lockout != null)
			{
				// Header names match without regard to case, and only the first value of the first
				// matching header is used. A null dictionary or a missing header yields null here.
				var lockoutHeader =
					responseHeaders?.FirstOrDefault(item => ApeConstants.LockoutVersionHeader.EqualsIgnoreCase(item.Key))
						.Value?.FirstOrDefault();

				lockoutHeader = lockoutHeader ?? ForceLockoutVersion;

				if (!string.IsNullOrWhiteSpace(lockoutHeader))
				{
					lockout(lockoutHeader);
				}
			}

			if (warn != null)
			{
				var warnHeader =
					responseHeaders?.FirstOrDefault(item => ApeConstants.WarnVersionHeader.EqualsIgnoreCase(item.Key))
						.Value?.FirstOrDefault();

				warnHeader = warnHeader ?? ForceWarnVersion;

				if (!string.IsNullOrWhiteSpace(warnHeader))
				{
					warn(warnHeader);
				}
			}
		}

		public string Server { get; set; }

		public string Email { get; set; }

		public string Password { get; set; }

		public bool UseSSL { get; set; } = true;

		public Action<string> WarnHeaderReceivedCallback { get; set; }

		public Action<string> LockoutHeaderReceivedCallback { get; set; }

		protected async Task<T> Execute<T>(RestRequest request, T @default = null,
			bool ignoreResponseStatusCode = false) where T : class
		{
			var response = await Execute(request, ignoreResponseStatusCode);
			var bytes = response.RawBytes;

			// compressed?
			if (bytes.Length > 2 && bytes[0] == 0x1f && bytes[1] == 0x8B)
			{
				bytes = bytes.DecompressBytes();
			}

			// byte[] and string results skip JSON parsing; any other T is deserialized from the
			// UTF-8 text.
			if (typeof(T) == typeof(byte[]))
			{
				return bytes as T;
			}

			var str = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
			if (typeof(T) == typeof(string))
			{
				return str as T;
			}

			return JsonConvert.DeserializeObject<T>(str);
		}

		protected async Task<IRestResponse> Execute(RestRequest request, bool ignoreResponseStatusCode = false)
		{
			// The library's own status handling is turned off, so the checks below decide which
			// responses throw.
			var client = new RestClient((UseSSL ? "https" : "http") + "://" + Server + "/api/v2/")
			{
				IgnoreResponseStatusCode = true,
			};

			var uri = client.BuildUri(request);

			using (Log.Verbose(nameof(Execute)).Time(new {request.Method, uri}))
			{
				// Basic authentication is attached only when both email and password are
				// non-blank.
				if (!string.IsNullOrWhiteSpace(Email) && !string.IsNullOrWhiteSpace(Password))
				{
					client.Authenticator = new HttpBasicAuthenticator(Email, Password);
				}

				request.AddHeader("Accept-Encoding", "gzip");
				request.AddHeader("Accept",
					"application/json, text/json, text/x-json, text/javascript, application/xml, text/xml");

				var resp = await client.Execute(request);
				// A 401 throws even when ignoreResponseStatusCode is set. Other failing statuses
				// throw HttpRequestException with a message that starts with the numeric code,
				// e.g. "422 http error, uri:...".
				if (resp.StatusCode == System.Net.HttpStatusCode.Unauthorized)
				{
					throw new UnauthorizedAccessException();
				}
				if (!ignoreResponseStatusCode && !resp.IsSuccess)
				{
					throw new HttpRequestException($"{(int) resp.StatusCode} http error, uri:{uri}");
				}

				// Version headers are examined only for responses that passed the status checks. A
				// callback that throws aborts the call before the response is returned.
				BaseController.WarnLockoutHearerLogic(
					resp,
					WarnHeaderReceivedCallback,
					LockoutHeaderReceivedCallback);

				return resp;
			}
		}
	}
}

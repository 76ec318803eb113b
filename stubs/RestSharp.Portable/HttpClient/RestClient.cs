// Stand-in for the outside library RestSharp.Portable 3.x (RestSharp.Portable.HttpClient), written from
// VelteVik.Data's callers (BaseController, BaseControllerV3, UsersControllerV3): sends a RestRequest
// through System.Net.Http.HttpClient, with the server's certificate checked as usual.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using RestSharp.Portable.Authenticators;

namespace RestSharp.Portable.HttpClient
{
	public sealed class RestClient : IRestClient
	{
		public RestClient(string baseUrl)
		{
			BaseUrl = new Uri(baseUrl);
		}

		public Uri BaseUrl { get; }

		/// <summary>When false, a response without a 2xx status throws an HttpRequestException.</summary>
		public bool IgnoreResponseStatusCode { get; set; }

		/// <summary>Applied last: its Authorization header replaces one added with AddHeader.</summary>
		public IAuthenticator Authenticator { get; set; }

		public async Task<IRestResponse> Execute(IRestRequest request)
		{
			using (var handler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate })
			using (var client = new System.Net.Http.HttpClient(handler))
			using (var message = new HttpRequestMessage(new HttpMethod(request.Method.ToString()), this.BuildUri(request)))
			{
				foreach (var header in request.Parameters.Where(item => item.Type == ParameterType.HttpHeader))
				{
					message.Headers.Remove(header.Name);
					message.Headers.Add(header.Name, Convert.ToString(header.Value));
				}

				message.Content = CreateContent(request);
				Authenticator?.Authenticate(message);

				using (var response = await client.SendAsync(message).ConfigureAwait(false))
				{
					if (!IgnoreResponseStatusCode)
					{
						response.EnsureSuccessStatusCode();
					}

					return new RestResponse
					{
						StatusCode = response.StatusCode,
						RawBytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false),
						Headers = response.Headers
							.Select(item => new KeyValuePair<string, IEnumerable<string>>(item.Key, item.Value.ToList()))
							.ToList(),
					};
				}
			}
		}

		/// <summary>
		/// The body: the RequestBody parameter as it is; with files, multipart/form-data whose part names
		/// are passed as given; else for POST and PUT the GetOrPost parameters form-urlencoded.
		/// </summary>
		private static HttpContent CreateContent(IRestRequest request)
		{
			var body = request.Parameters.FirstOrDefault(item => item.Type == ParameterType.RequestBody);
			if (body != null)
			{
				var content = new ByteArrayContent(body.Value as byte[] ?? System.Text.Encoding.UTF8.GetBytes(Convert.ToString(body.Value) ?? string.Empty));
				if (!string.IsNullOrWhiteSpace(body.ContentType))
				{
					content.Headers.ContentType = MediaTypeHeaderValue.Parse(body.ContentType);
				}
				return content;
			}

			var fields = request.Parameters.Where(item => item.Type == ParameterType.GetOrPost).ToList();
			if (fields.OfType<FileParameter>().Any())
			{
				var multipart = new MultipartFormDataContent();
				foreach (var field in fields)
				{
					if (field is FileParameter file)
					{
						var part = new ByteArrayContent(file.Value as byte[] ?? new byte[0]);
						part.Headers.ContentType = MediaTypeHeaderValue.Parse(file.ContentType);
						multipart.Add(part, file.Name, file.FileName);
					}
					else
					{
						multipart.Add(new StringContent(Convert.ToString(field.Value) ?? string.Empty), field.Name);
					}
				}
				return multipart;
			}

			if (fields.Count > 0 && (request.Method == Method.POST || request.Method == Method.PUT))
			{
				return new FormUrlEncodedContent(fields.Select(item => new KeyValuePair<string, string>(item.Name, Convert.ToString(item.Value))));
			}

			return null;
		}

		public void Dispose()
		{
		}
	}
}

// Stand-in for the outside library RestSharp.Portable 3.x (responses and clients), written from
// VelteVik.Data's callers (BaseController, BaseControllerV3, UsersControllerV3).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace RestSharp.Portable
{
	public interface IRestResponse
	{
		HttpStatusCode StatusCode { get; }

		/// <summary>True for a 2xx status.</summary>
		bool IsSuccess { get; }

		/// <summary>The body, already decompressed.</summary>
		byte[] RawBytes { get; }

		/// <summary>The body as UTF-8 text.</summary>
		string Content { get; }

		/// <summary>The response headers, without the content headers.</summary>
		IEnumerable<KeyValuePair<string, IEnumerable<string>>> Headers { get; }
	}

	public class RestResponse : IRestResponse
	{
		public HttpStatusCode StatusCode { get; set; }

		public bool IsSuccess => (int)StatusCode >= 200 && (int)StatusCode < 300;

		public byte[] RawBytes { get; set; }

		public string Content => RawBytes == null ? null : System.Text.Encoding.UTF8.GetString(RawBytes);

		public IEnumerable<KeyValuePair<string, IEnumerable<string>>> Headers { get; set; }
	}

	public interface IRestClient : IDisposable
	{
		Uri BaseUrl { get; }

		Task<IRestResponse> Execute(IRestRequest request);
	}

	public static class RestClientExtensions
	{
		/// <summary>
		/// The request's address: url segments filled in (escaped); a resource starting with '/' goes to
		/// the host root, any other under the base address; query parameters (and, but for POST and PUT,
		/// the GetOrPost ones) in the query string.
		/// </summary>
		public static Uri BuildUri(this IRestClient client, IRestRequest request)
		{
			var resource = request.Resource ?? string.Empty;
			foreach (var segment in request.Parameters.Where(item => item.Type == ParameterType.UrlSegment))
			{
				resource = resource.Replace("{" + segment.Name + "}", Uri.EscapeDataString(Convert.ToString(segment.Value, CultureInfo.InvariantCulture) ?? string.Empty));
			}

			var baseUrl = client.BaseUrl.ToString();
			if (!baseUrl.EndsWith("/"))
			{
				baseUrl += "/";
			}

			var uri = new Uri(new Uri(baseUrl), resource);
			var bodyMethod = request.Method == Method.POST || request.Method == Method.PUT;
			var query = request.Parameters
				.Where(item => item.Type == ParameterType.QueryString || (item.Type == ParameterType.GetOrPost && !bodyMethod && !(item is FileParameter)))
				.Select(item => Uri.EscapeDataString(item.Name) + "=" + Uri.EscapeDataString(Convert.ToString(item.Value, CultureInfo.InvariantCulture) ?? string.Empty))
				.ToList();
			if (query.Count == 0)
			{
				return uri;
			}

			return new Uri(uri.AbsoluteUri + (uri.Query.Length > 0 ? "&" : "?") + string.Join("&", query));
		}
	}
}

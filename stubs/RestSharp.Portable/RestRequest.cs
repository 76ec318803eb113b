// Stand-in for the outside library RestSharp.Portable 3.x (requests), written from VelteVik.Data's
// callers (Api/v2, Api/v3 controllers): a resource, a method and the parameters added to it.
using System.Collections.Generic;
using System.Linq;
using RestSharp.Portable.Serializers;

namespace RestSharp.Portable
{
	public interface IRestRequest
	{
		Method Method { get; set; }

		string Resource { get; }

		IList<Parameter> Parameters { get; }
	}

	public class RestRequest : IRestRequest
	{
		public RestRequest(string resource)
			: this(resource, Method.GET)
		{
		}

		public RestRequest(string resource, Method method)
		{
			Resource = resource;
			Method = method;
		}

		public Method Method { get; set; }

		public string Resource { get; }

		public IList<Parameter> Parameters { get; } = new List<Parameter>();
	}

	public static class RestRequestExtensions
	{
		/// <summary>Adds the parameter; one added before under the same name and type is replaced.</summary>
		public static IRestRequest AddParameter(this IRestRequest request, Parameter parameter)
		{
			var existing = request.Parameters
				.Where(item => item.Type == parameter.Type && item.Name == parameter.Name && (item is FileParameter) == (parameter is FileParameter))
				.ToList();
			existing.ForEach(item => request.Parameters.Remove(item));
			request.Parameters.Add(parameter);
			return request;
		}

		public static IRestRequest AddParameter(this IRestRequest request, string name, object value)
		{
			return request.AddParameter(new Parameter { Name = name, Value = value, Type = ParameterType.GetOrPost });
		}

		public static IRestRequest AddUrlSegment(this IRestRequest request, string name, object value)
		{
			return request.AddParameter(new Parameter { Name = name, Value = value, Type = ParameterType.UrlSegment });
		}

		public static IRestRequest AddHeader(this IRestRequest request, string name, object value)
		{
			return request.AddParameter(new Parameter { Name = name, Value = value, Type = ParameterType.HttpHeader });
		}

		/// <summary>The body: the object as JSON, UTF-8 bytes without a byte order mark.</summary>
		public static IRestRequest AddJsonBody(this IRestRequest request, object obj)
		{
			return request.AddParameter(new Parameter
			{
				Name = "application/json",
				Value = JsonBodySerializer.Serialize(obj),
				Type = ParameterType.RequestBody,
				ContentType = JsonBodySerializer.ContentType,
			});
		}

		public static IRestRequest AddFile(this IRestRequest request, string name, byte[] data, string fileName, string contentType = null)
		{
			return request.AddParameter(new FileParameter
			{
				Name = name,
				Value = data,
				Type = ParameterType.GetOrPost,
				FileName = fileName,
				ContentLength = data?.Length ?? 0,
				ContentType = contentType ?? "application/octet-stream",
			});
		}
	}
}

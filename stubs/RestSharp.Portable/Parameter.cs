// Stand-in for the outside library RestSharp.Portable 3.x (request parameters), written from
// VelteVik.Data's callers (Api/v2, Api/v3 controllers).
namespace RestSharp.Portable
{
	/// <summary>
	/// Fewer methods than RestSharp.Portable's, which also has PATCH.
	/// </summary>
	public enum Method
	{
		GET,
		POST,
		PUT,
		DELETE,
	}

	public enum ParameterType
	{
		GetOrPost,
		UrlSegment,
		QueryString,
		HttpHeader,
		RequestBody,
	}

	public class Parameter
	{
		public string Name { get; set; }

		public object Value { get; set; }

		public ParameterType Type { get; set; }

		public string ContentType { get; set; }
	}

	/// <summary>A file sent as a part of a multipart/form-data body.</summary>
	public class FileParameter : Parameter
	{
		public string FileName { get; set; }

		public long ContentLength { get; set; }
	}
}

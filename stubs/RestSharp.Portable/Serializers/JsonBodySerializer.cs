// Stand-in for the outside library RestSharp.Portable 3.x (Serializers), written from VelteVik.Data's
// callers: the JSON that AddJsonBody puts in a request body.
using System.IO;
using System.Text;

namespace RestSharp.Portable.Serializers
{
	public static class JsonBodySerializer
	{
		public const string ContentType = "application/json; charset=utf-8";

		/// <summary>The object as JSON by a plain Newtonsoft serializer (nulls kept), UTF-8 without a byte order mark.</summary>
		public static byte[] Serialize(object obj)
		{
			using (var writer = new StringWriter())
			{
				new Newtonsoft.Json.JsonSerializer().Serialize(writer, obj);
				return new UTF8Encoding(false).GetBytes(writer.ToString());
			}
		}
	}
}

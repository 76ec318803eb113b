// Stand-in for the outside library RestSharp.Portable 3.x (Deserializers), written from VelteVik.Data's
// callers (BaseController, BaseControllerV3 each hold one).
using Newtonsoft.Json;

namespace RestSharp.Portable.Deserializers
{
	public class JsonDeserializer
	{
		/// <summary>The response body read as JSON.</summary>
		public T Deserialize<T>(IRestResponse response)
		{
			return JsonConvert.DeserializeObject<T>(response.Content);
		}
	}
}

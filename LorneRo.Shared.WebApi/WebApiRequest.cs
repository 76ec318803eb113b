/*
 * Holds one request received over the fetch bridge, deserialized with Newtonsoft names fetchId,
 * url and options. WebApiBase.Handle stores the URL regex groups on the request through
 * SetParamMatching. Handlers then read route values through Param and query values through
 * QueryParam, which parses the "queryString" group once and caches it.
 */
using Newtonsoft.Json;
using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace LorneRo.Shared.WebApi
{
	public class WebApiRequest
	{
		[JsonProperty("fetchId")]
		public int FetchId { get; set; }

		[JsonProperty("url")]
		public string Url { get; set; }

		[JsonProperty("options")]
		public WebApiRequestOptions Options { get; set; }


		/// <summary>
		/// Groups of the URL pattern that matched. It stays null if no pattern matched.
		/// </summary>
		[JsonIgnore]
		GroupCollection _paramMatchGroup { get; set; }

		[JsonIgnore]
		ILookup<string, string> _queryStringParams { get; set; }

		public string Param(string name)
		{
			if (_paramMatchGroup == null)
				return null;
			return _paramMatchGroup[name]?.Value;
		}

		public string QueryParam(string name)
		{
			// Parsed on first use and cached for later calls.
			_queryStringParams = _queryStringParams ?? LorneRo.Shared.WebApi.WebApiBase.ParseQueryString(Param("queryString"));
			// A missing key yields an empty sequence, so value is null. For a repeated key, only
			// the first value is used.
			string value = _queryStringParams[name].FirstOrDefault();

			if (value == null)
				return value;

			// Percent-escapes are decoded. A "+" stays a plus and is not turned into a space.
			return Uri.UnescapeDataString(value);

		}

		/// <summary>
		/// Called by WebApiBase.Handle before the Handle* method runs.
		/// </summary>
		public void SetParamMatching(GroupCollection groups)
		{
			_paramMatchGroup = groups;
		}
	}


	public class WebApiRequestOptions
	{
		[JsonProperty("method")]
		public WebApiRequestMethod Method { get; set; }

		[JsonProperty("headers")]
		public JObject Headers { get; set; }

		[JsonProperty("body")]
		public string Body { get; set; }
	}


	public enum WebApiRequestMethod
	{
		Get, Post, Put, Patch, Head
	}


}

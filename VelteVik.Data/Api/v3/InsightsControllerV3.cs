/*
 * Fetches insights embed data with a GET to "insights/embed.json" and returns the JSON as a
 * string-to-string dictionary.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp.Portable;

namespace VelteVik.Data.Api.v3
{
	public class InsightsControllerV3 : BaseControllerV3
	{
		public async Task<Dictionary<string, string>> GetEmbed()
		{
			var request = new RestRequest("insights/embed.json", Method.GET);

			return await Execute<Dictionary<string, string>>(request);
		}
	}
}

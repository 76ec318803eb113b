/*
 * Fetches the PDF of a punch list by id from the v2 API and returns the bytes, unzipped if
 * compressed, as a StoredFile.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using RestSharp.Portable;
using RestSharp.Portable.Authenticators;
using RestSharp.Portable.HttpClient;

namespace VelteVik.Data.Api.v2
{
	public class PunchListsController : BaseController
	{
		public async Task<StoredFile> GetPunchList(int id)
		{
			var request = new RestRequest("punch_lists/{id}.pdf");
			request.AddUrlSegment("id", id);
			var data = await this.Execute<byte[]>(request);
			return new StoredFile
			{
				Data = data
			};
		}
	}
}

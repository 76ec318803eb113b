/*
 * Downloads a drawing by id from the v2 API and returns its bytes, unzipped if gzip-compressed,
 * inside a StoredFile.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using RestSharp.Portable;
using RestSharp.Portable.Authenticators;
using RestSharp.Portable.HttpClient;

namespace VelteVik.Data.Api.v2
{
	public class DrawingsController : BaseController
	{
		public async Task<StoredFile> GetDrawing(int id)
		{
			var request = new RestRequest("drawings/{id}");
			request.AddUrlSegment("id", id);
			var data = await this.Execute<byte[]>(request);
			return new StoredFile
			{
				Data = data
			};
		}
	}
}

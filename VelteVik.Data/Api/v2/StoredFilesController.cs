/*
 * Downloads a stored file or its thumbnail by id from the v2 API. Both methods return the response
 * bytes, unzipped when gzip-compressed, in a StoredFile with only Data set.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using RestSharp.Portable;
using RestSharp.Portable.Authenticators;
using RestSharp.Portable.HttpClient;

namespace VelteVik.Data.Api.v2
{
	public class StoredFilesController : BaseController
	{
		public async Task<StoredFile> Get(int id)
		{
			var request = new RestRequest("stored_files/{id}");
			request.AddUrlSegment("id", id);
			var data = await this.Execute<byte[]>(request);
			return new StoredFile
			{
				Data = data
			};
		}
		
		public async Task<StoredFile> GetThumbnail(int id)
		{
			var request = new RestRequest("stored_files/{id}/thumbnail");
			request.AddUrlSegment("id", id);
			var data = await this.Execute<byte[]>(request);
			return new StoredFile
			{
				Data = data
			};
		}
	}
}

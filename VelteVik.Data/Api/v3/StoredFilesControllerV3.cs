/*
 * Downloads a stored file or its thumbnail by id with a GET to "stored_files/{id}" or
 * "stored_files/{id}/thumbnail". The raw response bytes go into the Data of a new StoredFile.
 */
using System;
using System.Threading.Tasks;
using RestSharp.Portable;

namespace VelteVik.Data.Api.v3
{
	public class StoredFilesControllerV3 : BaseControllerV3
	{
		public async Task<StoredFile> Get(int id)
		{
			var request = new RestRequest("stored_files/{id}", Method.GET);
			request.AddUrlSegment("id", id);

			var data = await Execute<byte[]>(request);

			return new StoredFile
			{
				Data = data
			};
		}

		public async Task<StoredFile> GetThumbnail(int id)
		{
			var request = new RestRequest("stored_files/{id}/thumbnail", Method.GET);
			request.AddUrlSegment("id", id);

			var data = await Execute<byte[]>(request);

			return new StoredFile
			{
				Data = data
			};
		}
	}
}

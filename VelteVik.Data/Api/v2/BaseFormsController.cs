/*
 * Downloads the PDF of a base form by id from the v2 API and wraps the bytes, unzipped if
 * compressed, in a StoredFile.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using RestSharp.Portable;
using RestSharp.Portable.Authenticators;
using RestSharp.Portable.HttpClient;

namespace VelteVik.Data.Api.v2
{
	public class BaseFormsController : BaseController
	{
		public async Task<StoredFile> GetPdf(int id)
		{
			var request = new RestRequest("base_forms/{id}.pdf");
			request.AddUrlSegment("id", id);
			var data = await this.Execute<byte[]>(request);
			return new StoredFile
			{
				Data = data
			};
		}
	}
}

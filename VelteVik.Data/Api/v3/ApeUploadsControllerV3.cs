/*
 * Uploads a byte payload in two steps. It first posts the MD5 and byte length to "ape_uploads",
 * then PUTs the raw bytes as octet-stream to the returned href. The second step runs only when the
 * server does not report the data as existing. A non-blank error string from the first step is
 * thrown as an exception.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using RestSharp.Portable;

namespace VelteVik.Data.Api.v3
{
	public class ApeUploadsControllerV3 : BaseControllerV3
	{
		public async Task<bool> Upload(string dataMd5, byte[] data)
		{
			var request = new RestRequest("ape_uploads", Method.POST);

			request.AddJsonBody(new { data_md5 = dataMd5, byte_length = data.Length });

			var result = await Execute<RequestResult>(request);

			if (!string.IsNullOrWhiteSpace(result.error))
				throw new Exception(result.error);

			// When exists is set, the bytes are never sent and the call still reports true.
			if (result.exists)
				return true;

			var httpClient = new HttpClient();
			httpClient.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue("ApeDotNetCore", "1"));
			httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

			var contents = new ByteArrayContent(data);
			contents.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

			// The PUT response is not read, so the method returns true once the PUT completes.
			var response = await httpClient.PutAsync(result.href, contents);

			return true;
		}

		private class RequestResult
		{
			public string href { get; set; }
			public bool exists { get; set; }
			public string error { get; set; }
		}
	}
}

/*
 * Downloads the PDF for one base form by id through the byte[] path of Execute and wraps the bytes
 * in a StoredFile.
 */
using System.Threading.Tasks;
using RestSharp.Portable;

namespace VelteVik.Data.Api.v3
{
    public class BaseFormsControllerV3 : BaseControllerV3
    {
        public async Task<StoredFile> GetPdf(int id)
        {
            var request = new RestRequest("base_forms/{id}.pdf", Method.GET);
            request.AddUrlSegment("id", id);

            var data = await Execute<byte[]>(request);

            return new StoredFile {Data = data};
        }
    }
}

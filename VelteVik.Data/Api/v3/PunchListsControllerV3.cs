/*
 * Downloads the PDF of one punch list by id as raw bytes and wraps them in a StoredFile.
 */
using System.Threading.Tasks;
using VelteVik.Common;
using RestSharp.Portable;

namespace VelteVik.Data.Api.v3
{
    public class PunchListsControllerV3 : BaseControllerV3
    {
        public async Task<StoredFile> GetPunchList(int id)
        {
            var request = new RestRequest("punch_lists/{id}.pdf", Method.GET);
            request.AddUrlSegment("id", id);

            var data = await Execute<byte[]>(request);

            return new StoredFile { Data = data };
        }
    }
}

/*
 * Downloads a drawing by id as raw bytes through Execute<byte[]> and returns them in a StoredFile.
 * Unlike the PDF requests, this URL has no file extension.
 */
using System.Threading.Tasks;
using VelteVik.Common;
using static VelteVik.Common.Log;
using VelteVik.Data.Api.v3;
using VelteVik.Data.Extensions;
using VelteVik.Data.Storage.Model;
using RestSharp.Portable;
using System;


namespace VelteVik.Data.Api.v3
{
    public class DrawingsControllerV3 : BaseControllerV3
    {
        public async Task<StoredFile> GetDrawing(int id)
        {
            var request = new RestRequest("drawings/{id}", Method.GET);
            request.AddUrlSegment("id", id);

            var data = await Execute<byte[]>(request);

            return new StoredFile { Data = data };
        }
    }


}

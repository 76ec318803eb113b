/*
 * Tells a client whether an upload with a given MD5 digest is already stored, and answers PUT with
 * an empty JSON object. POST reads data_md5 from the JSON body and polls the project state
 * container for a matching attachment. A hit returns exists true, while a miss or a blank digest
 * returns exists false plus an upload address.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.WebApi
{
    public class ApeUploadsWebApi : WebApiBase
    {
        private IProjectStateContainer _projectStateContainer;

        public ApeUploadsWebApi(IProjectStateContainer projectStateContainer)
            : base("/ape_uploads")
        {
            _projectStateContainer = projectStateContainer;
        }

        protected override WebApiResponse HandlePost(WebApiRequest request)
        {
            var requestBody = request.Options.Body;
            var jRequest = JObject.Parse(requestBody);
            // The recursive path finds data_md5 at any depth of the body. If it is missing or is
            // not a plain value, the digest ends up empty and no polling happens.
            var dataMD5 = (jRequest.SelectToken("$..data_md5") as JValue)?.Value ?? string.Empty;
            var dataMD5Digest = dataMD5.ToString().Trim();
            if (!string.IsNullOrWhiteSpace(dataMD5Digest))
            {
                var comparer = new File()
                {
                    DataMD5 = dataMD5Digest
                };
                // Ten checks, with a blocking 50 ms wait after each miss, hold the thread for
                // about 500 ms before the not-found answer.
                const int max = 10;
                for (int i = 0; i < max; i++)
                {
                    if (_projectStateContainer.CheckAttachment(comparer))
                    {
                        var data = new {
                            exists = true,
                        };
                        return new WebApiResponse()
                        {
                            Body = JsonConvert.SerializeObject(data)
                        };
                    }
                    Task.Delay(50).Wait();
                }
            }
            var resultData = new
            {
                exists = false,
                uri = "http://private.ape/ape_uploads"
            };
            return new WebApiResponse()
            {
                Body = JsonConvert.SerializeObject(resultData)
            };
        }

        protected override WebApiResponse HandlePut(WebApiRequest request)
        {
            var requestBody = request.Options.Body;
            var empty = "{}";
            return new WebApiResponse()
            {
                Body = empty
            };
        }

    }
}

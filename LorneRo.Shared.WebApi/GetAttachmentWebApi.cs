/*
 * Serves the bytes of a device-captured attachment that is identified only by query-string values.
 * The query is parsed, the first value of each key is unescaped, and the dictionary is rebuilt
 * into a File. If the state container does not confirm that file, the answer is 404. Otherwise the
 * file's bytes are sent with its own content type.
 */
using System.Linq;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.WebApi
{
    // GET /get_attachment?client_reference=..&data_md5=..&name=..&content_type=..&content_length=..
    // a file captured on the device (/capture_device_file) that has no server id yet
    public class GetAttachmentWebApi : WebApiBase
    {
        IProjectStateContainer _projectStateContainer;

        public GetAttachmentWebApi(IProjectStateContainer projectStateContainer) : base("/get_attachment(?:\\?){0,1}(?<queryString>.+){0,1}")
        {
            _projectStateContainer = projectStateContainer;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var query = ParseQueryString(request.Param("queryString"));
            var file = File.FromDictionary(query.ToDictionary(item => item.Key, item => System.Uri.UnescapeDataString(item.First())));
            if (!_projectStateContainer.CheckAttachment(file))
                return WebApiResponse.NotFound();

            return new WebApiResponse() { MimeType = file.ContentType, BinaryBody = _projectStateContainer.GetAttachment(file) };
        }
    }
}

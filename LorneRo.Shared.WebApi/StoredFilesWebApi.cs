/*
 * Serves a stored file found through the view model, either in full or as its thumbnail. The id
 * comes from the route. FindFileWithId returns a pair: the container to read from and the file
 * record. No match gives 404.
 */
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Shared.WebApi
{
    // GET /stored_files/{id}, /stored_files/{id}/thumbnail: a file of the open item or of its template
    public class StoredFilesWebApi<TEntity, TViewModel> : WebApiBase where TEntity : EntityRoot, IFormBase, ILazyEntityRoot where TViewModel : ProjectTemplatedItemViewModelBase<TEntity>
    {
        private readonly ProjectTemplatedItemViewModelBase<TEntity> _projectTemplatedItemViewModelBase;

        public StoredFilesWebApi(ProjectTemplatedItemViewModelBase<TEntity> projectTemplatedItemViewModelBase)
            : base(@"/stored_files/(?<id>\d+)(?<thumbnail>/thumbnail){0,1}(?:\?){0,1}(?<queryString>.+){0,1}")
        {
            _projectTemplatedItemViewModelBase = projectTemplatedItemViewModelBase;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var matchingRegex = GetMatchingRegexParameters(request);
            // The route regex allows only digits for id, and the first captured value is
            // converted.
            var id = matchingRegex["id"].FirstOrDefault().ToInt32();
            // A non-empty thumbnail entry chooses the thumbnail route.
            bool thumbnail = matchingRegex["thumbnail"].Any();
            var found = _projectTemplatedItemViewModelBase.FindFileWithId(id);
            if (found == null)
                return WebApiResponse.NotFound();

            var file = found.Item2;
            byte[] body = thumbnail ? found.Item1.GetThumbnail(file) : found.Item1.GetAttachment(file);
            // Thumbnails are always labelled JPEG; full files use their own content type, or
            // octet-stream when that is null.
            return new WebApiResponse() { MimeType = thumbnail ? "image/jpeg" : file.ContentType ?? "application/octet-stream", BinaryBody = body };
        }
    }
}

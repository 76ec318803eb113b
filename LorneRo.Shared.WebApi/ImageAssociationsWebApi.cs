/*
 * Serves the stored image bytes for one image association of a form. The URL carries the
 * association id, an optional /thumbnail suffix and a query string. The handler starts from the
 * view model's current templated item. When base_form_id names a different form, it fetches that
 * form from the project's actions and materialises it before the lookup. The association is found
 * by id among the form's ImageAssociations, and its file is returned as a thumbnail or a full
 * attachment; a missing association gives a rejected response.
 */
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Shared.WebApi
{
    public class ImageAssociationsWebApi<TEntity, TViewModel> : WebApiBase where TEntity : EntityRoot, IFormBase, ILazyEntityRoot where TViewModel : ProjectTemplatedItemViewModelBase<TEntity>
    {
        private readonly ProjectTemplatedItemViewModelBase<TEntity> _projectTemplatedItemViewModelBase;

        public ImageAssociationsWebApi(ProjectTemplatedItemViewModelBase<TEntity> projectTemplatedItemViewModelBase)
            : base(@"/image_associations/(?<id>-{0,1}\d+)(?<thumbnail>/thumbnail){0,1}(?:\?){0,1}(?<queryString>.+){0,1}")
        {
            _projectTemplatedItemViewModelBase = projectTemplatedItemViewModelBase;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var projectStateContainer = _projectTemplatedItemViewModelBase.ProjectStateContainer;
            var matchingRegex = GetMatchingRegexParameters(request);
            var id = matchingRegex["id"].FirstOrDefault().ToInt32();
            bool thumbnail = matchingRegex["thumbnail"].Any();
            var parameters = ParseQueryString(matchingRegex["queryString"].FirstOrDefault());
            IFormBase formBase = _projectTemplatedItemViewModelBase.TemplatedItem;
            var baseFormId = parameters["base_form_id"].FirstOrDefault().ToInt32();
            // A zero base_form_id, or one equal to the current item's id, keeps the current item,
            // so no extra fetch happens.
            if (baseFormId != 0 && baseFormId != formBase?.Id)
            {
                formBase = projectStateContainer.Actions.GetById(baseFormId);
                ((formBase) as ILazyEntityRoot)?.Materialize();
            }
            var imageAssociation = formBase?.ImageAssociations?.Values?.FirstOrDefault(item => item.Id == id);
            if (imageAssociation != null)
            {
                // When ImageFile is not loaded, a File carrying only ImageFileId is passed
                // instead, with 0 when that id is null.
                var file = imageAssociation.ImageFile ?? new File() { Id = imageAssociation.ImageFileId ?? 0 };
                byte[] body = thumbnail ? projectStateContainer.GetThumbnail(file) : projectStateContainer.GetAttachment(file);
                // Only for associations with a negative id, an empty thumbnail falls back to the
                // full attachment, so the caller still gets image bytes.
                if (thumbnail && imageAssociation.Id < 0 && body.Length == 0)
                {
                    body = projectStateContainer.GetAttachment(file);
                }
                // The MIME type is fixed as image/jpeg whatever the stored file holds.
                return new WebApiResponse() { MimeType = "image/jpeg", BinaryBody = body };
            }
            return new WebApiResponse() { Status = WebApiResponseStatus.Reject };
        }
    }
}

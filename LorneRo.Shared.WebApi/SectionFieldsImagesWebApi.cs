/*
 * Serves the binary data of a section field image, either at full size or as a thumbnail. The
 * numeric id in the route picks the image from the view model, and the optional /thumbnail suffix
 * decides which data the image's own project state container returns.
 */
using LorneRo.Shared.ViewModel;
using VelteVik.Common;
using System.Linq;

namespace LorneRo.Shared.WebApi
{
    public class SectionFieldsImagesWebApi : WebApiBase
    {
        SectionFieldsImagesViewModel _sectionFieldsImagesViewModel;

        public SectionFieldsImagesWebApi(SectionFieldsImagesViewModel sectionFieldsImagesViewModel) : 
            base("/section_field_image/(?<id>-{0,1}\\d+)(?<thumbnail>/thumbnail){0,1}")
        {
            _sectionFieldsImagesViewModel = sectionFieldsImagesViewModel;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var match = GetMatchingRegexParameters(request);
            int? id = match["id"].FirstOrDefault().ToInt32();
            // thumbnail is true only when the match holds any value for the thumbnail group.
            bool thumbnail = match["thumbnail"].Any();
            var sectionFieldImage = _sectionFieldsImagesViewModel.Images.FirstOrDefault(item => item.Id == id);
            // A missing image, or an image with no file, gives a Reject status and no body. A file
            // with no content type is sent as image/jpeg.
            if (sectionFieldImage != null && sectionFieldImage.File != null)
            {
                var data = thumbnail ? sectionFieldImage.ProjectStateContainer.GetThumbnail(sectionFieldImage.File) : sectionFieldImage.ProjectStateContainer.GetAttachment(sectionFieldImage.File);
                return new WebApiResponse()
                {
                    MimeType = sectionFieldImage.File.ContentType ?? "image/jpeg",
                    BinaryBody = data
                };
            }

            return new WebApiResponse { Status = WebApiResponseStatus.Reject };
        }
    }
}

/*
 * Links an image file, held either as a nested File or as just its id, to a Position, and is
 * serialized to JSON through these properties. After re-keying, a file that already has an id is
 * kept only as ImageFileId. MatchesJToken pairs incoming JSON with this association by the file's
 * client reference or by that id.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace VelteVik.Data.Storage.Model
{
    public class ImageAssociation : Entity, IMatchesJToken, IImageAssociation, IOrderedAssociation
    {
        [JsonProperty("position")]
        public int Position
        {
            get;
            set;
        }

        [JsonProperty("image_file")]
        public File ImageFile
        {
            get;
            set;
        }

        [JsonIgnoreNull, JsonProperty("image_file_id")]
        public int? ImageFileId
        {
            get;
            set;
        }

        [JsonIgnore]
        [ServerManaged]
        public string Caption
        {
            get;
            set;
        }

        [JsonIgnore]
        [ServerManaged]
        public string Name
        {
            // Falls back to a name generated from Position, e.g. position 3 gives "Image3.jpg".
            get { return ImageFile?.Name ?? string.Format("Image{0}.jpg", Position); }
        }

        protected override void ReKeyOverride()
        {
            base.ReKeyOverride();

            // Only a file with a positive id is replaced by its id; new files stay nested.
            if (ImageFile != null && ImageFile.Id > 0)
            {
                ImageFileId = ImageFile.Id;
                ImageFile = null;
            }
        }

        public bool MatchesJToken(JToken jToken)
        {
            // The client reference is checked first and, when both sides have one, decides the
            // result even if the ids would differ.
            var imageFileToken = jToken.Children<JProperty>().FirstOrDefault(item => item.Name == "image_file" || item.Name == "image_file_attributes")?.Value;
            if (imageFileToken != null && ImageFile != null)
            {
                string clientReference = imageFileToken.Children<JProperty>().FirstOrDefault(item => item.Name == "client_reference")?.Value?.Value<string>();
                if (!string.IsNullOrWhiteSpace(clientReference) && !string.IsNullOrWhiteSpace(ImageFile.ClientReference))
                {
                    return clientReference == ImageFile.ClientReference;
                }
            }

            if (ImageFileId != null)
            {
                var imageFileIdToken = jToken.Children<JProperty>().FirstOrDefault(item => item.Name == "image_file_id")?.Value;
                if (imageFileIdToken != null)
                {
                    int? value = imageFileIdToken.Value<int?>();
                    return value == ImageFileId;
                }
            }

            return false;
        }

        /// <summary>
        /// Without a nested file, returns a stub holding only the id, which is 0 when none is set.
        /// </summary>
        File IImageAssociation.GetFile()
        {
            return ImageFile ?? new File { Id = ImageFileId ?? 0 };
        }
    }
}

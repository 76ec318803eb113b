/*
 * Exposes a field's first diagram attachment as read-only bytes and opens it for viewing. Reading
 * the typed value starts a background fetch of the attachment while the cached bytes are still
 * empty. The fetch stores the bytes and raises change notifications for the typed and display
 * values on the UI thread. Viewing picks a fullscreen image modal, a PDF modal, or writes the
 * bytes to the cache folder and launches the file, chosen by the attachment's lowercased content
 * type.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.ViewModel
{
    public class DiagramSectionField : SectionFieldBase<Byte[]>
    {
        private string[] ImageContentTypes = new[] { "image/jpeg", "image/png", "image/gif" };
        private string[] PdfContentTypes = new[] { "application/pdf" };

        private Byte[] _diagramBytes = new Byte[0];

        private Task _getAttachment;
        public override string DisplayValue => Diagram?.BlobFile?.Name;
        public Boolean IsImage => ImageContentTypes.Contains(Diagram?.BlobFile?.ContentType?.ToLowerInvariant());
        public Boolean IsPDF => PdfContentTypes.Contains(Diagram?.BlobFile?.ContentType?.ToLowerInvariant());
        public Boolean IsNotImage => !IsImage;

        public BlobAssociation Diagram => Field.DiagramAssociations.FirstOrDefault().Value;

        protected override Byte[] GetTypedValue()
        {
            var file = Diagram?.BlobFile;
            // A fetch starts only while the cached bytes are empty. Each read before the first
            // fetch finishes, or after a fetch that returned nothing, starts another fetch, and
            // the current, possibly empty, array is returned at once.
            if (file != null && _diagramBytes.Length == 0)
            {
                _getAttachment = Task.Run(() =>
                {
                    ProcessAttachment(file, ProjectStateContainer.GetAttachment(file));
                });
            }
            return _diagramBytes;
        }

        protected void ProcessAttachment(File blobFile, Byte[] bytes)
        {
            _diagramBytes = bytes ?? new Byte[0];
            // A null result leaves the file length null, while the stored bytes become an empty
            // array.
            blobFile.Length = bytes?.Length;
            App.RunOnUi(() =>
            {
                OnPropertyChanged("TypedValue");
                OnPropertyChanged("DisplayValue");
            });
        }

        protected override void SetTypedValue(Byte[] value)
        {
            // Doesn't support this
        }

        public async Task ViewDiagram()
        {
            if (Diagram == null) return;

            if (IsImage)
            {
                var vm = SectionFieldsImagesViewModel.ForSingleImage(new SectionFieldImage(ProjectStateContainer, Diagram.BlobFile));
                vm.Header = Field.DisplayName + " Diagram";
                Container.Get<IApp>().ShowFullscreenModal<SectionFieldsImagesViewModel>(vm);
                return;
            }

            // Images are shown from the file itself, so the attachment bytes are fetched only for
            // PDF and other types.
            var diagramData = await Task.Run(() => ProjectStateContainer.GetAttachment(Diagram.BlobFile));
            if (IsPDF)
            {
                // Do PDF modal etc.
                var vm = await PdfViewModel.CreateFromBytes(Diagram.BlobFile.Name, diagramData, null);
                Container.Get<IApp>().ShowFullscreenModal<PdfViewModel>(vm);
                return;
            }

            // We have to do this as a fallback.
            await Task.Run(() => FileIO.WriteData(Diagram.BlobFile.Name, diagramData, Folder.Cache));
            await FileIO.LaunchFile(Diagram.BlobFile.Name, Folder.Cache);
        }
    }
}

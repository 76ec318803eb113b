/*
 * Receives a captured image from platform camera code, always raising OnCameraFinished first.
 * Non-empty image data is wrapped in a File with the caller's name and a JPEG content type, then
 * raised through EndImageTaken together with the raw bytes. CreateThumbnail is a static hook that
 * other code can set.
 */
using System;
using System.Threading.Tasks;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.ViewModel
{
    public class ImageTakenEventArgs
    {
        public File ApeFile { get; set; }

        public byte[] ImageData { get; set; }
    }

    public class CameraViewModel : ViewModelBase
    {
        public static Func<byte[], Task<byte[]>> CreateThumbnail { get; set; }

        public event EventHandler<ImageTakenEventArgs> EndImageTaken;

        public event EventHandler<EventArgs> OnCameraFinished;

        private readonly IApp _app;

        public CameraViewModel(IApp app)
        {
            _app = app;
        }

        public void ImageTaken(string fileName, byte[] image)
        {
            // Raised before the empty check so listeners learn the camera has finished even when
            // no image came back.
            OnCameraFinished?.Invoke(this, EventArgs.Empty);

            if (image == null || image.Length == 0)
                return;

            var file = new File().ApplyData(image);
            file.Name = fileName;
            file.ContentType = "image/jpeg";

            EndImageTaken?.Invoke(this, new ImageTakenEventArgs
            {
                ApeFile = file,
                ImageData = image,
            });
        }

        public override void CloseModal()
        {
            // Closing also raises OnCameraFinished, so listeners get the signal whether the camera
            // returns an image or is dismissed.
            OnCameraFinished?.Invoke(this, EventArgs.Empty);
            base.CloseModal();
        }
    }
}

/*
 * Serves two web API routes that let a page pick images or files from the device and store them as
 * project attachments. Handle picks image or file mode from the URL and a "max" count from the
 * query string, then builds a picker intent and a timestamped temporary path in the Local folder.
 * HandleIntentForFile starts that intent and completes a TaskCompletionSource from the
 * activity-result callback. Each chosen URI goes through the same temporary file. Images are
 * re-encoded as a rotated, scaled JPEG plus a thumbnail, while other files are saved byte for
 * byte. The JSON response lists name, client reference, MD5, length and content type for each
 * stored file.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Provider;
using VelteVik.Common;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Data.Storage;
using Newtonsoft.Json;
using System.Threading.Tasks;
using File = VelteVik.Data.Storage.Model.File;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Andriod
{
    public class CaptureDeviceFileWebApi : WebApiBase
    {
        /// <summary>
        /// The selection type decides which picker intent is built and whether the results are
        /// re-encoded as images.
        /// </summary>
        protected internal enum FileSelectType
        {
            SelectImage, SelectFile
        }

        IProjectStateContainer _projectStateContainer;

        /// <summary>
        /// Both routes reach Handle; the "device_photo" text in the URL separates the image route
        /// from the file route.
        /// </summary>
        public CaptureDeviceFileWebApi(IProjectStateContainer projectStateContainer):base("/capture_device_photo")
        {
            AddAlternateUriRegex("/capture_device_file");
            _projectStateContainer = projectStateContainer;
        }

        protected internal static Intent SelectIntentForType(FileSelectType selectionType, string filePath)
        {
            // The temporary file serves only as the camera's output target in image mode.
            var tempFile = new Java.IO.File(filePath);

            if (selectionType == FileSelectType.SelectImage)
            {
                var pickIntent = new Intent(Intent.ActionGetContent);
                // Allowing multiple selection lets a gallery return several images through
                // ClipData.
                pickIntent.PutExtra(Intent.ExtraAllowMultiple, true);
                pickIntent.SetType("image/*");

                var captureIntent = new Intent(MediaStore.ActionImageCapture);
                var context = MainActivity.Instance.ApplicationContext;
                var tempFileUri = AndroidX.Core.Content.FileProvider.GetUriForFile(context, context.PackageName + ".provider", tempFile);
                // ExtraOutput tells the camera app to write its photo to the temporary file
                // through a FileProvider content URI.
                captureIntent.PutExtra(MediaStore.ExtraOutput, tempFileUri);

                Intent chooserIntent = Intent.CreateChooser(pickIntent, "Select Image");
                // ExtraInitialIntents adds the camera capture as an extra choice next to the
                // gallery pickers.
                chooserIntent.PutExtra(Intent.ExtraInitialIntents, new Intent[] { captureIntent });

                return chooserIntent;
            }

            if (selectionType == FileSelectType.SelectFile)
            {
                var intent = new Intent(Intent.ActionGetContent);
                intent.SetType("*/*");
                // CategoryOpenable limits the results to items that can be opened as a stream.
                intent.AddCategory(Intent.CategoryOpenable);

                return Intent.CreateChooser(intent, "Select File");
            }

            throw new Exception("Can't create intent. Unknown FileSelectType " + selectionType.ToString());
        }

        public override Task<WebApiResponse> Handle(WebApiRequest request)
        {
            var fileSelectType = request.Url.Contains("device_photo") ? FileSelectType.SelectImage : FileSelectType.SelectFile;
            
            int max = 1;
            // For example, ".../capture_device_file?max=3" gives 3. A missing or non-numeric value
            // gives 1. Without a '?', the whole URL is parsed as the query and "max" is not found,
            // so the value is 1.
            if (!int.TryParse(System.Web.HttpUtility.ParseQueryString(request.Url.Split('?').LastOrDefault()).Get("max"), out max))
                max = 1;

            // The timestamp has one-second resolution, so two requests within the same second
            // share a temporary file name.
            string fileName = string.Format("file_{0:yyyyMMdd_HHmmss}.tmp", DateTime.Now);
            string tempFilePath = System.IO.Path.Combine(FileIO.GetFolderPath(Folder.Local), fileName);
            Intent mainIntent = SelectIntentForType(fileSelectType, tempFilePath);

            return HandleIntentForFile(mainIntent, tempFilePath, fileSelectType, max);
        }

        
        protected Task<WebApiResponse> HandleIntentForFile(Intent mainIntent, string tempFilePath, FileSelectType selectionType, int max)
        {
            TaskCompletionSource<WebApiResponse> complete = new TaskCompletionSource<WebApiResponse>();
            // A null result intent is treated as a cancelled selection.
            MainActivity.Instance.StartActivityForResult(mainIntent, async (intent) =>
            {
                if (intent == null)
                {
                    complete.SetResult(WebApiResponse.Error("Photo selection cancelled"));
                    return;
                }
                try
                {
                    var files = new System.Collections.Generic.List<File>();

                    var uriList = new System.Collections.Generic.List<Android.Net.Uri>();

                    // Several picked items arrive in ClipData; a single item arrives in Data.
                    if (intent.ClipData != null)
                    {
                        for (int i = 0; i < intent.ClipData.ItemCount; i++)
                            uriList.Add(intent.ClipData.GetItemAt(i).Uri);                        
                    }       
                    else
                    {
                        uriList.Add(intent.Data);
                    }

                    // For example, with max 1 and two images picked, the user sees a message and
                    // the request ends with an error, and nothing is saved.
                    if (uriList.Count > max)
                    {
                        await Container.Get<IApp>().ShowMessage(new AppMessage() { Text = "Please select a maximum of " + max.ToString() + " images to attach.", Title = "Too many images selected" });
                        complete.SetResult(WebApiResponse.Error("Too many images selected."));
                        return;
                    }

                    for (int i = 0; i < uriList.Count; i++)
                    {
                        var contentUri = uriList[i];
                        // The content is copied only when the result grants read permission.
                        // Otherwise the temporary file is read as it is; in image mode that is
                        // where the camera capture was asked to write.
                        if ((intent.Flags & ActivityFlags.GrantReadUriPermission) == ActivityFlags.GrantReadUriPermission)
                        {
                            using (var sourceStream = MainActivity.Instance.ContentResolver.OpenInputStream(contentUri))
                            {
                                // FileMode.Create truncates the file, so each URI overwrites the
                                // previous one; this works because each file is fully saved before
                                // the loop moves on.
                                using (var destStream = new FileStream(tempFilePath, FileMode.Create))
                                {
                                    await sourceStream.CopyToAsync(destStream);
                                }
                            }
                        }

                        File file;
                        //if image then convert to jpeg and take out rotation
                        if (selectionType == FileSelectType.SelectImage)
                            file = SaveImageToBlobFile(tempFilePath);
                        else
                            file = await SaveToBlobFile(tempFilePath, contentUri);

                        files.Add(file);
                    }
                    var result = ResponseForFiles(files);                    

                    complete.SetResult(result);
                }
                catch (Exception ex)
                {
                    // Any failure while copying or saving still completes the task, with an
                    // exception response.
                    complete.SetResult(WebApiResponse.Exception(ex));
                }

            });

            return complete.Task;
        }

        protected WebApiResponse ResponseForFiles(System.Collections.Generic.List<File> files)
        {
            var R = new System.Collections.Generic.List<object>();
            foreach (File file in files)
            {
                // LENGTH falls back to ContentLength when Length is null.
                R.Add(new { FILE_NAME = file.Name, CLIENTREFERENCE = file.ClientReference, MD5 = file.DataMD5, LENGTH = (file.Length ?? file.ContentLength), CONTENT_TYPE = file.ContentType });
            }
            return new WebApiResponse() { Body = R.AsJson() };
        }

        protected async Task<File> SaveToBlobFile(string dataPath, Android.Net.Uri contentUri)
        {
            byte[] arr = System.IO.File.ReadAllBytes(dataPath);
            // The whole file is read into memory for hashing and saving. Name falls back to
            // "unknown_file.data" when the URI gives no name, for example when a content query
            // returns no rows.
            File file = new File()
            {
                Name = contentUri.GetFileName() ?? "unknown_file.data",
                ClientReference = System.Guid.NewGuid().ToString(),
                DataMD5 = Container.Get<IApp>().GenerateMD5(arr),
                Length = arr.Length,
                ContentLength = arr.Length,
                ContentType = contentUri.GetMimeType()
            };

            await _projectStateContainer.SaveAttachment(file, arr);

            return file;
        }

        protected File SaveImageToBlobFile(string imageFilePath)
        {
            // The stored name comes from the current time, not from the picked file, and always
            // ends in ".jpg".
            File file = new File()
            {
                Name = string.Format("image_{0:yyyyMMdd_HHmmss}.jpg", DateTime.Now),
                ClientReference = System.Guid.NewGuid().ToString()
            };

            // The rotation is read from EXIF first, because BitmapFactory decoding ignores the
            // EXIF orientation tag.
            var rotation = GetImageRotationAngle(imageFilePath);
            using (var bitmap = BitmapFactory.DecodeFile(imageFilePath))
            {
                SaveImageAttachment(file, bitmap, rotation);
            }

            // The file is decoded again for the thumbnail. This pass recycles its bitmap, and the
            // attachment pass above does not.
            using (var bitmap = BitmapFactory.DecodeFile(imageFilePath))
            {
                SaveThumbnail(file, bitmap, rotation);
            }

            return file;
        }

        protected int GetImageRotationAngle(string imagePath)
        {
            using (ExifInterface exif = new ExifInterface(imagePath))
            {
                // The tag defaults to normal when absent. Values not listed below, such as
                // mirrored orientations, give 0 degrees.
                Orientation orientation = (Orientation)exif.GetAttributeInt(ExifInterface.TagOrientation, (int)Orientation.OrientationNormal);

                switch (orientation)
                {
                    case Orientation.OrientationRotate90: return 90;
                    case Orientation.OrientationRotate180: return 180;
                    case Orientation.OrientationRotate270: return 270;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// These are EXIF orientation tag codes. For example, 6 means the image must be turned 90
        /// degrees clockwise to display upright.
        /// </summary>
        private enum Orientation
        {
            OrientationNormal = 1,
            OrientationRotate90 = 6,
            OrientationRotate180 = 3,
            OrientationRotate270 = 8
        }

        protected void SaveImageAttachment(File file, Bitmap bitmap, int rotationDegrees)
        {
            // Minimum and maximum dimensions come from the organisation settings and form square
            // bounding boxes.
            var organisation = Container.Get<CoreStateContainer>()?.Organisation;
            var minSize = new System.Drawing.Size(organisation.MinImageDimension, organisation.MinImageDimension);
            var maxSize = new System.Drawing.Size(organisation.MaxImageDimension, organisation.MaxImageDimension);

            // The MD5 and both lengths describe the encoded JPEG bytes, not the source file.
            SaveBitmap(bitmap, rotationDegrees, minSize, maxSize, false, (bytes)=> {
                file.DataMD5 = Container.Get<IApp>().GenerateMD5(bytes);
                file.Length = file.ContentLength = bytes.Length;
                return _projectStateContainer.SaveAttachment(file, bytes);
            });
        }

        protected void SaveThumbnail(File file, Bitmap bitmap, int rotationDegrees)
        {
            var thumbSize = new System.Drawing.Size(160, 160);
            SaveBitmap(bitmap, rotationDegrees, thumbSize, thumbSize, true, (bytes) => {
                return _projectStateContainer.SaveThumbnail(file, bytes);
            });
        }
        
        /// <summary>
        /// The scale fits the image inside the max box but never enlarges it, unless it is smaller
        /// than the min box; then it is enlarged to fit the min box. For a 4000x3000 image, min 800
        /// and max 1600: minScale is 0.2 and maxScale is min(0.4, 1), which is 0.4, giving
        /// 1600x1200. A 100x100 image with the same limits gets min(16, 8), which is 8, giving
        /// 800x800. The 160 thumbnail of 4000x3000 gets 0.04, giving 160x120.
        /// </summary>
        public static void SaveBitmap(Bitmap bitmap, int rotationDegrees, System.Drawing.Size minSize, System.Drawing.Size maxSize, bool recycleBitmap, Func<byte[], Task> save)
        {
            
            float minScale = Math.Min((float)minSize.Width / (float)bitmap.Width, (float)minSize.Height / (float)bitmap.Height);
            float maxScale = Math.Min(Math.Min((float)maxSize.Width / (float)bitmap.Width, (float)maxSize.Height / (float)bitmap.Height), Math.Max(minScale, 1f));

            var matrix = new Matrix();
            matrix.PreScale(maxScale, maxScale);
            if (rotationDegrees != 0)
                matrix.PreRotate(rotationDegrees);
                
            // CreateBitmap applies the matrix and sizes the output to the transformed bounds, so a
            // 90 or 270 degree rotation swaps width and height.
            using (var smallerImage = Bitmap.CreateBitmap(bitmap, 0, 0,
                      bitmap.Width, bitmap.Height, matrix, true))
            {
                using (var memoryStream = new System.IO.MemoryStream())
                {
                    var organisation = Container.Get<CoreStateContainer>()?.Organisation;
                    // JPEG quality comes from the organisation's compression percentage.
                    smallerImage.Compress(Bitmap.CompressFormat.Jpeg, organisation.ImageCompressionPercentage, memoryStream);
                    smallerImage.Recycle();
                    // Wait blocks until the save callback's task finishes, so both saves are done
                    // before SaveImageToBlobFile returns.
                    save(memoryStream.ToArray()).Wait();
                }

                if (recycleBitmap)
                    bitmap.Recycle();
            }
        }

    }
}

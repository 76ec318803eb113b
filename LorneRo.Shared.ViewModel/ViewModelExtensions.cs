using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using VelteVik.Common;

namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// Functions that will be useful accross the app
    /// </summary>
    /// <remarks>
    /// These functions will be available from across the entire app without needed to explicitly
    /// declare which class they came from. Take advantage of this to add shortcuts to the MVVM 
    /// implementation we are using.  All namespaces are still required.
    /// </remarks>
    public static class ViewModelExtensions
    {
        public static File ApplyData(
            this File file, byte[] data)
        {
            var app = Container.Get<IApp>();

            // One new GUID serves as both ClientReference and AttachmentName, so every call gives
            // the file a fresh identity.
            var newClientReference = Guid.NewGuid().ToString();

            file.ClientCreatedAt = DateTimeOffset.Now;
            file.ClientUpdatedAt = DateTimeOffset.Now;
            file.ClientReference = newClientReference;
            file.AttachmentName = newClientReference;
            file.DataMD5 = app.GenerateMD5(data);
            // Set to 0 when no user is signed in.
            file.UserId = app.CurrentUser?.Id ?? 0;
            // data must be non-null. Its length fills both Length and ContentLength.
            file.Length = data.Length;
            file.ContentLength = data.Length;

            return file;
        }

        /// <summary>
        /// Handles checking if a task has been canceled, and
        /// continues execution on the UI thread.
        /// </summary>
        /// <param name="task">The task that is completed.</param>
        /// <param name="fn">Work to do after the task is completed.</param>
        public static Task ContinueOnUi(this Task task, Action<Task> fn)
        {
            // The continuation runs whether the task completed, faulted or was cancelled. fn
            // receives the task so it can check which.
            return task.ContinueWith(
                t =>
                    Container.Get<IApp>().RunOnUi(() =>
                    {
                        fn(t);
                        return;
                    }));
        }

        public static Dictionary<string, string> GetQueryParams(this Uri uri)
        {
            // A name cannot contain & or =. A value may be empty and ends at &, = or #.
            // "?a=1&b=x%20y" gives {a: "1", b: "x y"}. A parameter without "=" is skipped, and a
            // repeated name makes ToDictionary throw.
            const string pattern = @"[\?&](([^&=]+)=([^&=#]*))";
            var queryParams = Regex.Matches(uri.Query, pattern).Cast<Match>();

            return queryParams.ToDictionary(
                m => Uri.UnescapeDataString(m.Groups[2].Value),
                m => Uri.UnescapeDataString(m.Groups[3].Value));
        }
        public static async Task SaveImageAndThumbnail(this IProjectStateContainer stateContainer, File apeFile, byte[] data)
        {
            // The thumbnail is generated from the full-size data before either file is saved.
            var thumbnailImage = await CameraViewModel.CreateThumbnail(data);
            await stateContainer.SaveAttachment(apeFile, data);
            await stateContainer.SaveThumbnail(apeFile, thumbnailImage);

            // The delayed collection is not awaited, so this method returns before it runs.
            Task.Delay(500).ContinueWith(task =>
            {
                GC.Collect();
            });
        }
    }
}

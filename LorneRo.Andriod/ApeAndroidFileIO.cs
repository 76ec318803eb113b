/*
 * Maps each Folder value to an Android directory and runs file reads, writes, deletes, renames and
 * launches inside it. Every per-file method builds its path through GetFilePath, which joins
 * GetFolderPath with the given name, so the folder mapping governs all of them. The Local,
 * Downloads, Temporary and Temp cases read the application context from MainActivity.Instance, so
 * that instance must already be set. LaunchFile hands a file to another app through a FileProvider
 * URI and a chooser dialog.
 */
using System;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using VelteVik.Common;
using Path = System.IO.Path;

namespace LorneRo.Andriod
{
    public class ApeAndroidFileIO : IFileIO
    { 
        public string GetFolderPath(Folder folder)
        { 
            switch (folder) 
            { 
                // Personal and Cache resolve to the same directory, so a file written under one is
                // visible under the other; RenameFiles works in this directory.
                case Folder.Personal:
                case Folder.Cache:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                case Folder.Local:
                    // The app-specific external "temp" directory is created on demand; Mkdirs also
                    // creates any missing parents.
                    Java.IO.File local = MainActivity.Instance.ApplicationContext.GetExternalFilesDir("temp");
                    if ((!local.Exists()))
                    {
                        local.Mkdirs();
                    }
                   
                    return local.AbsolutePath;
                case Folder.Downloads:
                    // Downloads is the "pdf" directory inside the Local directory, so it shows up
                    // as an entry when Local is listed.
                    Java.IO.File downloads = MainActivity.Instance.ApplicationContext.GetExternalFilesDir("temp/pdf");
                    if ((!downloads.Exists()))
                    {
                        downloads.Mkdirs();
                    }

                    return downloads.AbsolutePath;
                case Folder.Temporary:
                    return MainActivity.Instance.ApplicationContext.CacheDir.AbsolutePath;
                case Folder.Temp:
                    return MainActivity.Instance.ApplicationContext.ExternalCacheDir.AbsolutePath;
                default:
                    // Any Folder value not handled above throws here.
                    throw new Exception("Unsupported Folder Type");
            }
        }

        public Task LaunchFile(string fileName, Folder folder)
        {
            Java.IO.File file = new Java.IO.File(GetFilePath(folder, fileName));
            // The authority is the package name plus ".provider" and has to match a FileProvider
            // registered for the app, or GetUriForFile throws.
            Android.Net.Uri uri = AndroidX.Core.Content.FileProvider.GetUriForFile(Application.Context, Android.App.Application.Context.PackageName + ".provider", file);

            // The MIME type comes from the extension alone, for example ".pdf" from "report.pdf".
            string type = VelteVik.Common.MimeTypeMap.GetMimeType(Path.GetExtension(fileName));

            Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionView);
            // GrantReadUriPermission lets whichever app is chosen read the content URI without
            // access to the file itself.
            intent.SetDataAndType(uri, type) 
            .AddFlags(Android.Content.ActivityFlags.NewTask) 
            .AddFlags(Android.Content.ActivityFlags.GrantReadUriPermission); 
               
            Android.Content.Intent chooserIntent = Android.Content.Intent.CreateChooser(intent, "Select App");

            MainActivity.Instance.StartActivity(chooserIntent);
            // The task finishes about a millisecond later and does not wait for the launched app.
            return Task.Delay(1);
        }

        public byte[] ReadData(string fileName, Folder folder)
        {
            string filePath = GetFilePath(folder, fileName);
            return System.IO.File.ReadAllBytes(filePath);
        }

        public string ReadText(string fileName, Folder folder)
        {
            string filePath = GetFilePath(folder, fileName);
            return System.IO.File.ReadAllText(filePath);
        }

        public void WriteData(string fileName, byte[] content, Folder folder)
        {
            string filePath = GetFilePath(folder, fileName);
            System.IO.File.WriteAllBytes(filePath, content);
        }

        public void WriteText(string fileName, string content, Folder folder)
        {
            string filePath = GetFilePath(folder, fileName);
            System.IO.File.WriteAllText(filePath, content);
        }

        public void DeleteFile(string fileName, Folder folder)
        {
            string filePath = GetFilePath(folder, fileName);
            System.IO.File.Delete(filePath);
        }

        public void ClearFolder(Folder folder)
        {
            // ListFiles returns only the folder's direct children, and the result of each Delete
            // is ignored.
            new Java.IO.File(GetFolderPath(folder)).ListFiles().ForEach(item => { item.Delete(); });
        }

        public Task SaveFile(string fileName, byte[] content)
        {
            throw new NotSupportedException();
        }

        public Task RenameFiles(string oldValue, string newValue)
        {
            // oldValue acts as the EnumerateFiles search pattern. ToList collects every match
            // before any Move, so renaming does not disturb the enumeration.
            var files = Directory.EnumerateFiles(GetFolderPath(Folder.Cache), oldValue).ToList();
            foreach (var source in files)
            {
                // Replace works on the full path. For example, with oldValue "a.tmp" and newValue
                // "b.tmp", ".../a.tmp" becomes ".../b.tmp". Matching text in the directory part
                // would be replaced too.
                var dest = source.Replace(oldValue, newValue);
                System.IO.File.Move(source, dest);
            }
            
            return Task.CompletedTask;
        }

        protected string GetFilePath(Folder folder, string fileName)
        {
            // Path.Combine drops the folder part when fileName is itself a rooted path.
            return Path.Combine(GetFolderPath(folder), fileName);
        }
    }
}

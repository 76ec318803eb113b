// Plain stand-in of the Android host (no device, no rendering): the package manager of the device.
// It knows the app's own package (from the app's AndroidManifest.xml when there is one), the
// permissions the user granted, and the other apps installed on the stand-in device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        internal static string AppPackageName => Manifest.Attribute("package") ?? "com.lornero.android";

        static readonly HashSet<string> granted = new HashSet<string>();

        // The activities of other apps on the stand-in device: an intent resolves to the first
        // entry whose action and data scheme (or category) match.
        public static readonly List<(string Action, string SchemeOrCategory, string Package, string Activity)> DeviceActivities =
            new List<(string, string, string, string)>
            {
                (Intent.ActionView, "http", "org.example.browser", "BrowserActivity"),
                (Intent.ActionView, "https", "org.example.browser", "BrowserActivity"),
                (Intent.ActionView, "market", "org.example.store", "StoreActivity"),
                (Intent.ActionView, "content", "org.example.viewer", "ViewerActivity"),
                (Intent.ActionSendto, "mailto", "org.example.mail", "ComposeActivity"),
                (Intent.ActionSendMultiple, null, "org.example.mail", "ComposeActivity"),
                (Intent.ActionMain, Intent.CategoryAppEmail, "org.example.mail", "InboxActivity"),
                (Intent.ActionGetContent, null, "org.example.files", "PickerActivity"),
                (Intent.ActionChooser, null, "android", "ChooserActivity"),
                (Android.Provider.MediaStore.ActionImageCapture, null, "org.example.camera", "CaptureActivity"),
                (Android.App.DownloadManager.ActionViewDownloads, null, "org.example.files", "DownloadsActivity"),
                (Android.Speech.RecognizerIntent.ActionRecognizeSpeech, null, "org.example.speech", "RecognizerActivity"),
            };

        internal bool IsGranted(string permission) { lock (granted) return granted.Contains(permission); }
        internal void SetGranted(string permission, bool isGranted)
        {
            lock (granted) { if (isGranted) granted.Add(permission); else granted.Remove(permission); }
        }

        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            // Only the app's own package is known here, so any other name throws, even one listed
            // in DeviceActivities; on Android an installed package visible to the app gets its
            // info.
            if (packageName != AppPackageName) throw new NameNotFoundException(packageName);
            return new PackageInfo
            {
                PackageName = packageName,
                VersionName = Manifest.Attribute("versionName") ?? "1.0",
                VersionCode = int.TryParse(Manifest.Attribute("versionCode"), out var code) ? code : 1,
            };
        }

        /// <summary>
        /// The flags are ignored, and matching looks only at action, one scheme or category, and
        /// package; Android checks full intent filters, including MIME types, hosts and the default
        /// category.
        /// </summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, int flags) =>
            DeviceActivities
                .Where(a => a.Action == intent.Action
                    && (a.SchemeOrCategory == null || a.SchemeOrCategory == intent.Data?.Scheme || intent.Categories.Contains(a.SchemeOrCategory))
                    && (intent.Package == null || intent.Package == a.Package))
                .Select(a => new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = a.Package, Name = a.Activity } })
                .ToList();

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }

        // The app's AndroidManifest.xml, next to its Resources folder
        static class Manifest
        {
            static readonly XElement root = Load();
            static XElement Load()
            {
                var dir = Res.Resources.App.ResDirectory;
                var path = dir == null ? null : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar)), "AndroidManifest.xml");
                return path != null && File.Exists(path) ? XElement.Load(path) : null;
            }
            public static string Attribute(string name) =>
                root?.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
        }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; set; }
    }

    public class ActivityInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string Name { get; set; }
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x0010,
        KeyboardHidden = 0x0020,
        Orientation = 0x0080,
        ScreenLayout = 0x0100,
        ScreenSize = 0x0400,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Behind = 3,
        Sensor = 4,
        Nosensor = 5,
    }
}

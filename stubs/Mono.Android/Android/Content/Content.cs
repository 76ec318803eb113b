// Plain stand-in of the Android host (no device, no rendering): Android.Content as the app (001) uses it.
// Contexts hand out the app's resources, system services and the host's activity/intent handling.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public abstract class Context : Java.Lang.Object
    {
        public const string LocationService = "location";
        public const string InputMethodService = "input_method";
        public const string ConnectivityService = "connectivity";
        public const string TelephonyService = "phone";
        public const string DownloadService = "download";

        static readonly Dictionary<string, object> services = new Dictionary<string, object>();
        static readonly PackageManager packageManager = new PackageManager();
        static readonly ContentResolver contentResolver = new ContentResolver();

        protected Context() { }
        protected Context(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual string PackageName => PackageManager.AppPackageName;
        public virtual PackageManager PackageManager => packageManager;
        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual ContentResolver ContentResolver => contentResolver;
        public virtual Resources Resources => Resources.App;
        public AssetManager Assets { get; } = new AssetManager();

        public virtual object GetSystemService(string name)
        {
            lock (services)
            {
                if (services.TryGetValue(name, out var service)) return service;
                // Only these five names give a service and any other gives null, where Android
                // answers many more; each service is made once and then shared by every Context,
                // since the table is static.
                service = name switch
                {
                    LocationService => new Android.Locations.LocationManager(),
                    InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
                    ConnectivityService => new Android.Net.ConnectivityManager(),
                    TelephonyService => new Android.Telephony.TelephonyManager(),
                    DownloadService => new Android.App.DownloadManager(),
                    _ => null,
                };
                if (service != null) services[name] = service;
                return service;
            }
        }

        public string GetString(int resId) => Resources.GetString(resId);
        public int GetColor(int id) => Resources.GetColor(id, null);
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id, null);

        public virtual Java.IO.File GetExternalFilesDir(string type)
        {
            var dir = Path.Combine(Android.OS.Environment.DeviceRoot, "Android", "data", PackageName, "files");
            if (type != null) dir = Path.Combine(dir, type);
            Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }

        // the app's private cache folder (Context.getCacheDir)
        public virtual Java.IO.File CacheDir
        {
            get
            {
                var dir = Path.Combine(Android.OS.Environment.DeviceRoot, "data", "user", "0", PackageName, "cache");
                Directory.CreateDirectory(dir);
                return new Java.IO.File(dir);
            }
        }

        // the app's cache folder on shared storage (Context.getExternalCacheDir)
        public virtual Java.IO.File ExternalCacheDir
        {
            get
            {
                var dir = Path.Combine(Android.OS.Environment.DeviceRoot, "Android", "data", PackageName, "cache");
                Directory.CreateDirectory(dir);
                return new Java.IO.File(dir);
            }
        }

        [return: Android.Runtime.GeneratedEnum]
        public virtual Permission CheckSelfPermission(string permission) =>
            PackageManager.IsGranted(permission) ? Permission.Granted : Permission.Denied;

        /// <summary>
        /// Only records the intent in Instrumentation.StartedActivities with request code -1, after
        /// checking that PackageManager resolves it; Android starts the resolved activity.
        /// </summary>
        public virtual void StartActivity(Intent intent) => Android.App.Instrumentation.Deliver(this, intent, -1);
    }

    // The application's own context (Application derives from it)
    [Register("android/content/ContextWrapper", DoNotGenerateAcw = true)]
    public class ContextWrapper : Context
    {
        Context baseContext;

        public ContextWrapper(Context @base) { baseContext = @base; }
        public ContextWrapper() { }
        protected ContextWrapper(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>
        /// With no base context this answers the wrapper itself; Android's getBaseContext answers
        /// null in that case.
        /// </summary>
        public Context BaseContext => baseContext ?? this;
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x00000001,
        GrantWriteUriPermission = 0x00000002,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public string PackageName { get; }
        public string ClassName { get; }
        public override string ToString() => $"ComponentInfo{{{PackageName}/{ClassName}}}";
    }

    [Register("android/content/Intent", DoNotGenerateAcw = true)]
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryAppEmail = "android.intent.category.APP_EMAIL";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraInitialIntents = "android.intent.extra.INITIAL_INTENTS";
        public const string ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE";

        readonly HashSet<string> categories = new HashSet<string>();

        public Intent() { }
        protected Intent(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Intent o)
        {
            Action = o.Action; Data = o.Data; Type = o.Type; Package = o.Package; Flags = o.Flags; ClipData = o.ClipData;
            categories.UnionWith(o.categories);
            Extras = new Bundle(o.Extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; private set; }
        public string Package { get; private set; }
        public ActivityFlags Flags { get; set; }
        public ClipData ClipData { get; set; }
        public ICollection<string> Categories => categories;
        /// <summary>
        /// Always a Bundle, empty before any PutExtra; Android's getExtras answers null when no
        /// extra was put.
        /// </summary>
        public Bundle Extras { get; private set; } = new Bundle();

        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetPackage(string package) { Package = package; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { categories.Add(category); return this; }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable[] value) => Put(name, value);
        public Intent PutParcelableArrayListExtra(string name, IList<IParcelable> value) => Put(name, value.ToList());
        Intent Put(string name, object value) { Extras.Put(name, value); return this; }

        public string GetStringExtra(string name) => Extras.Get(name) as string;
        public object GetExtra(string name) => Extras.Get(name);

        public ComponentName ResolveActivity(PackageManager pm) =>
            pm.QueryIntentActivities(this, 0).Select(r => new ComponentName(r.ActivityInfo.PackageName, r.ActivityInfo.Name)).FirstOrDefault();

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.PutExtra(ExtraIntent, target);
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public override string ToString() => $"Intent {{ act={Action} dat={Data} typ={Type} pkg={Package} }}";
    }

    public class ClipData : Java.Lang.Object
    {
        readonly List<Item> items = new List<Item>();
        public ClipData(params Android.Net.Uri[] uris) { items.AddRange(uris.Select(u => new Item(u))); }
        public int ItemCount => items.Count;
        public Item GetItemAt(int index) => items[index];

        public class Item : Java.Lang.Object
        {
            public Item(Android.Net.Uri uri) { Uri = uri; }
            public Android.Net.Uri Uri { get; }
        }
    }

    // Resolves file:// and FileProvider content:// uris to the files behind them
    public class ContentResolver : Java.Lang.Object
    {
        static readonly Dictionary<string, string> contentFiles = new Dictionary<string, string>();

        internal static void RegisterContent(Android.Net.Uri uri, string path)
        {
            lock (contentFiles) contentFiles[uri.ToString()] = path;
        }

        internal static string PathOf(Android.Net.Uri uri)
        {
            if (uri.Scheme == "file") return uri.Path;
            lock (contentFiles)
                if (contentFiles.TryGetValue(uri.ToString(), out var path)) return path;
            return null;
        }

        public Stream OpenInputStream(Android.Net.Uri uri)
        {
            var path = PathOf(uri);
            if (path == null || !System.IO.File.Exists(path)) throw new Java.IO.FileNotFoundException("No content provider: " + uri);
            return System.IO.File.OpenRead(path);
        }

        public string GetType(Android.Net.Uri uri)
        {
            var path = PathOf(uri);
            // The type comes from the file's extension through MimeTypeMap; Android asks the
            // content provider behind the uri.
            return path == null ? null : Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(Path.GetExtension(path).TrimStart('.').ToLowerInvariant());
        }

        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var path = PathOf(uri);
            if (path == null) return null;
            // The selection, selectionArgs and sortOrder arguments are ignored, and only the
            // DisplayName, Title and Size columns get values while any other column is null;
            // Android hands them all to the content provider, which answers its own columns.
            var row = projection.Select(column => column switch
            {
                Android.Provider.MediaStore.MediaColumns.DisplayName or Android.Provider.MediaStore.MediaColumns.Title => Path.GetFileName(path),
                Android.Provider.MediaStore.MediaColumns.Size => new FileInfo(path).Length.ToString(),
                _ => null,
            }).ToArray();
            return new MatrixCursor(projection, new[] { row });
        }
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener : Android.Runtime.IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

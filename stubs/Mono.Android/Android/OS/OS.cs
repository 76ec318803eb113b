// Plain stand-in of the Android host (no device, no rendering): Android.OS as the app (001) uses it.
// The device's shared storage is a folder on this machine (ANDROID_DEVICE_ROOT, else a temp folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Android.OS
{
    public interface IParcelable : Android.Runtime.IJavaObject { }

    public interface IBinder : Android.Runtime.IJavaObject { }

    internal class Binder : Java.Lang.Object, IBinder { }

    [Android.Runtime.Register("android/os/Bundle", DoNotGenerateAcw = true)]
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();

        public Bundle() { }
        internal Bundle(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other.map) map[kv.Key] = kv.Value; }

        internal void Put(string key, object value) => map[key] = value;
        internal object Get(string key) => map.TryGetValue(key, out var v) ? v : null;

        public ICollection<string> KeySet() => map.Keys;
        public bool ContainsKey(string key) => map.ContainsKey(key);

        public void PutString(string key, string value) => map[key] = value;
        public void PutStringArrayList(string key, IList<string> value) => map[key] = value?.ToList();
        public void PutFloatArray(string key, float[] value) => map[key] = value;
        public void PutInt(string key, int value) => map[key] = value;

        public string GetString(string key) => Get(key) as string;
        public string GetString(string key, string defaultValue) => Get(key) as string ?? defaultValue;
        public IList<string> GetStringArrayList(string key) => Get(key) as IList<string>;
        public float[] GetFloatArray(string key) => Get(key) as float[];
        public int GetInt(string key, int defaultValue = 0) => Get(key) is int i ? i : defaultValue;
    }

    public enum BuildVersionCodes
    {
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
        R = 30,
        S = 31,
        Tiramisu = 33,
        UpsideDownCake = 34,
    }

    public static class Build
    {
        /// <summary>
        /// Manufacturer, model and version are fixed defaults that the host may set; on Android
        /// they are read-only values of the device.
        /// </summary>
        public static string Manufacturer { get; set; } = "Stand-in";
        public static string Model { get; set; } = "Host device";

        public static class VERSION
        {
            public static string Release { get; set; } = "14";
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.UpsideDownCake;
        }
    }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
        public const string DirectoryPictures = "Pictures";

        static string root;

        // the stand-in device's shared storage
        public static string DeviceRoot
        {
            get
            {
                if (root == null)
                {
                    root = System.Environment.GetEnvironmentVariable("ANDROID_DEVICE_ROOT") ?? Path.Combine(Path.GetTempPath(), "android-device", "storage", "emulated", "0");
                    Directory.CreateDirectory(root);
                }
                return root;
            }
            set => root = value;
        }

        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(DeviceRoot);

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var dir = Path.Combine(DeviceRoot, type);
            // The folder is created here, whereas Android only returns the path and leaves
            // creating it to the app.
            Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }
    }
}

// Plain stand-in of the Android host (no device, no rendering): the smaller Android namespaces the
// app (001) uses: Uri, connectivity, telephony, location, speech, media, provider, database, text.
// Device state (network, location fixes, recognised speech) is set by the host through the members
// marked "host side"; the app's listeners hear of it on the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object, IParcelable
    {
        public static Uri Parse(string uriString) => new StringUri(uriString);
        public static Uri FromParts(string scheme, string ssp, string fragment) =>
            new StringUri(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));

        public abstract string Scheme { get; }
        public abstract string Host { get; }
        public abstract int Port { get; }
        public abstract string Path { get; }
        public abstract string Query { get; }
        public abstract IList<string> PathSegments { get; }
        public abstract string GetQueryParameter(string key);

        sealed class StringUri : Uri
        {
            readonly string text;
            readonly System.Uri uri;

            public StringUri(string text)
            {
                this.text = text ?? throw new ArgumentNullException(nameof(text));
                System.Uri.TryCreate(text, UriKind.Absolute, out uri);
            }

            public override string Scheme => uri?.Scheme ?? (text.Contains(':') ? text.Substring(0, text.IndexOf(':')) : null);
            public override string Host => uri?.Host;
            public override int Port => uri == null || uri.IsDefaultPort ? -1 : uri.Port;
            public override string Path => uri != null ? System.Uri.UnescapeDataString(uri.AbsolutePath) : text.Split('?', '#')[0];
            /// <summary>
            /// The query comes back still percent-encoded, unlike Android, whose getQuery returns
            /// it decoded.
            /// </summary>
            public override string Query => uri != null && uri.Query.Length > 1 ? uri.Query.Substring(1) : null;
            public override IList<string> PathSegments => Path.Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();
            public override string GetQueryParameter(string key) => Query == null ? null : HttpUtility.ParseQueryString(Query)[key];
            public override string ToString() => text;
            public override bool Equals(object obj) => obj is StringUri o && o.text == text;
            public override int GetHashCode() => text.GetHashCode();
        }
    }

    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1,
        Ethernet = 9,
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public NetworkInfo(ConnectivityType type, bool isConnected) { Type = type; IsConnected = isConnected; }
        public ConnectivityType Type { get; }
        public bool IsConnected { get; }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        internal ConnectivityManager() { }

        // host side: the device's network (null: none), Wi-Fi by default
        public static NetworkInfo DeviceNetwork { get; set; } = new NetworkInfo(ConnectivityType.Wifi, true);

        public NetworkInfo ActiveNetworkInfo => DeviceNetwork;
    }
}

namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object
    {
        public SslError(int error, string url) { PrimaryError = error; Url = url; }
        public int PrimaryError { get; }
        public string Url { get; }
    }
}

namespace Android.Telephony
{
    public enum NetworkType
    {
        Unknown = 0,
        Gprs = 1,
        Edge = 2,
        Umts = 3,
        Cdma = 4,
        Evdo0 = 5,
        EvdoA = 6,
        OneXrtt = 7,
        Hsdpa = 8,
        Hsupa = 9,
        Hspa = 10,
        Iden = 11,
        Lte = 13,
        Nr = 20,
    }

    public class TelephonyManager : Java.Lang.Object
    {
        internal TelephonyManager() { }

        public static TelephonyManager FromContext(Context context) => (TelephonyManager)context.GetSystemService(Context.TelephonyService);

        // host side: the mobile network's kind
        public static NetworkType DeviceNetworkType { get; set; } = NetworkType.Lte;

        public NetworkType NetworkType => DeviceNetworkType;
    }
}

namespace Android.Locations
{
    public enum Accuracy
    {
        NoRequirement = 0,
        Fine = 1,
        Coarse = 2,
    }

    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2,
    }

    public class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }
    }

    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Accuracy { get; set; }
        public long Time { get; set; }
    }

    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras);
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        public const string PassiveProvider = "passive";

        readonly List<(string Provider, ILocationListener Listener)> listeners = new List<(string, ILocationListener)>();
        readonly Dictionary<string, Location> last = new Dictionary<string, Location>();

        internal LocationManager() { }

        /// <summary>
        /// The enabledOnly argument is ignored, and only the accuracy picks the provider: network
        /// for coarse, gps otherwise. Android instead weighs every provider against the criteria
        /// and its enabled state.
        /// </summary>
        public string GetBestProvider(Criteria criteria, bool enabledOnly) =>
            criteria.Accuracy == Accuracy.Coarse ? NetworkProvider : GpsProvider;

        public Location GetLastKnownLocation(string provider)
        {
            lock (listeners) return last.TryGetValue(provider, out var l) ? l : null;
        }

        /// <summary>
        /// The minTimeMs and minDistanceM arguments are ignored, so every fix the host sets reaches
        /// the listener, unlike Android, which throttles updates by them.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTimeMs, float minDistanceM, ILocationListener listener)
        {
            lock (listeners) listeners.Add((provider, listener));
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (listeners) listeners.RemoveAll(l => l.Listener == listener);
        }

        // host side: a fix from a provider reaches the listeners on the main thread
        public void SetTestProviderLocation(string provider, Location location)
        {
            List<ILocationListener> targets;
            lock (listeners)
            {
                last[provider] = location;
                targets = listeners.Where(l => l.Provider == provider).Select(l => l.Listener).ToList();
            }
            foreach (var l in targets) Android.App.Application.SynchronizationContext.Post(_ => l.OnLocationChanged(location), null);
        }
    }
}

namespace Android.Speech
{
    public enum SpeechRecognizerError
    {
        NetworkTimeout = 1,
        Network = 2,
        Audio = 3,
        Server = 4,
        Client = 5,
        SpeechTimeout = 6,
        NoMatch = 7,
        RecognizerBusy = 8,
        InsufficientPermissions = 9,
    }

    public static class RecognizerIntent
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH";
        public const string ExtraLanguageModel = "android.speech.extra.LANGUAGE_MODEL";
        public const string ExtraMaxResults = "android.speech.extra.MAX_RESULTS";
        public const string ExtraPartialResults = "android.speech.extra.PARTIAL_RESULTS";
        public const string ExtraPreferOffline = "android.speech.extra.PREFER_OFFLINE";
        public const string ExtraLanguage = "android.speech.extra.LANGUAGE";
    }

    public interface IRecognitionListener : IJavaObject
    {
        void OnBeginningOfSpeech();
        void OnBufferReceived(byte[] buffer);
        void OnEndOfSpeech();
        void OnError([GeneratedEnum] SpeechRecognizerError error);
        void OnEvent(int eventType, Bundle @params);
        void OnPartialResults(Bundle partialResults);
        void OnReadyForSpeech(Bundle @params);
        void OnResults(Bundle results);
        void OnRmsChanged(float rmsdB);
    }

    // Hears nothing by itself: the host says what was heard (or what went wrong)
    public class SpeechRecognizer : Java.Lang.Object
    {
        public const string ResultsRecognition = "results_recognition";
        public const string ConfidenceScores = "confidence_scores";

        public static readonly List<SpeechRecognizer> Created = new List<SpeechRecognizer>();
        IRecognitionListener listener;

        SpeechRecognizer() { }

        public static SpeechRecognizer CreateSpeechRecognizer(Context context)
        {
            var r = new SpeechRecognizer();
            lock (Created) Created.Add(r);
            return r;
        }

        public Intent ListeningIntent { get; private set; }
        public bool IsListening => ListeningIntent != null;

        public void SetRecognitionListener(IRecognitionListener listener) => this.listener = listener;

        public void StartListening(Intent recognizerIntent)
        {
            if (IsListening) { Post(l => l.OnError(SpeechRecognizerError.RecognizerBusy)); return; }
            ListeningIntent = recognizerIntent;
            Post(l => l.OnReadyForSpeech(new Bundle()));
        }

        public void StopListening() => Post(l => l.OnEndOfSpeech());
        public void Cancel() => ListeningIntent = null;
        public void Destroy() { ListeningIntent = null; listener = null; }

        // host side: the user said something
        public void DeliverResults(IList<string> texts, float[] confidenceScores)
        {
            if (!IsListening) return;
            ListeningIntent = null;
            var results = new Bundle();
            results.PutStringArrayList(ResultsRecognition, texts);
            results.PutFloatArray(ConfidenceScores, confidenceScores);
            Post(l => { l.OnBeginningOfSpeech(); l.OnEndOfSpeech(); l.OnResults(results); });
        }

        public void DeliverError(SpeechRecognizerError error)
        {
            ListeningIntent = null;
            Post(l => l.OnError(error));
        }

        void Post(Action<IRecognitionListener> call)
        {
            var l = listener;
            if (l != null) Android.App.Application.SynchronizationContext.Post(_ => call(l), null);
        }
    }
}

namespace Android.Media
{
    // Reads the orientation tag from a JPEG file's EXIF block
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        /// <summary>
        /// Only the JPEG orientation tag in the first IFD is read. Every other tag, and any tag of
        /// a non-JPEG file, gives the default value, unlike Android's ExifInterface, which reads
        /// the whole EXIF block of several image formats.
        /// </summary>
        public ExifInterface(string filename)
        {
            var data = File.ReadAllBytes(filename);
            var orientation = ReadOrientation(data);
            if (orientation.HasValue) ints[TagOrientation] = orientation.Value;
        }

        public int GetAttributeInt(string tag, int defaultValue) => ints.TryGetValue(tag, out var v) ? v : defaultValue;

        static int? ReadOrientation(byte[] d)
        {
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return null;
            var i = 2;
            while (i + 4 < d.Length && d[i] == 0xFF)
            {
                var marker = d[i + 1];
                var size = (d[i + 2] << 8) | d[i + 3];
                if (marker == 0xE1 && i + 10 < d.Length && d[i + 4] == 'E' && d[i + 5] == 'x' && d[i + 6] == 'i' && d[i + 7] == 'f')
                {
                    var tiff = i + 10;
                    var little = d[tiff] == 'I';
                    int U16(int at) => little ? d[at] | (d[at + 1] << 8) : (d[at] << 8) | d[at + 1];
                    int U32(int at) => little ? U16(at) | (U16(at + 2) << 16) : (U16(at) << 16) | U16(at + 2);
                    var ifd = tiff + U32(tiff + 4);
                    var count = U16(ifd);
                    for (var e = 0; e < count; e++)
                    {
                        var entry = ifd + 2 + e * 12;
                        if (entry + 12 > d.Length) break;
                        if (U16(entry) == 0x0112) return U16(entry + 8);
                    }
                    return null;
                }
                if (marker == 0xDA) break;
                i += 2 + size;
            }
            return null;
        }
    }

    public class MediaScannerConnection : Java.Lang.Object
    {
        public static readonly List<string> ScannedFiles = new List<string>();

        /// <summary>
        /// The paths are only recorded and the callback is never called, unlike Android, which
        /// calls OnScanCompleted for each scanned file.
        /// </summary>
        public static void ScanFile(Context context, string[] paths, string[] mimeTypes, IOnScanCompletedListener callback)
        {
            lock (ScannedFiles) ScannedFiles.AddRange(paths);
        }

        public interface IOnScanCompletedListener : IJavaObject
        {
            void OnScanCompleted(string path, Android.Net.Uri uri);
        }
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static class MediaColumns
        {
            public const string DisplayName = "_display_name";
            public const string Title = "title";
            public const string Size = "_size";
        }
    }
}

namespace Android.Database
{
    public interface ICursor : IJavaObject
    {
        int Count { get; }
        int GetColumnIndexOrThrow(string columnName);
        bool MoveToFirst();
        bool MoveToNext();
        string GetString(int columnIndex);
        void Close();
    }

    internal class MatrixCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        readonly string[][] rows;
        int position = -1;

        public MatrixCursor(string[] columns, string[][] rows) { this.columns = columns; this.rows = rows; }

        public int Count => rows.Length;
        public int GetColumnIndexOrThrow(string columnName)
        {
            var i = Array.IndexOf(columns, columnName);
            return i >= 0 ? i : throw new Java.Lang.IllegalArgumentException($"column '{columnName}' does not exist");
        }
        public bool MoveToFirst() { position = 0; return rows.Length > 0; }
        public bool MoveToNext() { position++; return position < rows.Length; }
        public string GetString(int columnIndex) => rows[position][columnIndex];
        public void Close() { }
    }
}

namespace Android.Text
{
    public interface IEditable : Java.Lang.ICharSequence { }

    /// <summary>
    /// Holds fixed text with no edit operations, unlike Android's Editable, which can be changed in
    /// place.
    /// </summary>
    internal class Editable : Java.Lang.Object, IEditable
    {
        readonly string text;
        public Editable(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Java.Lang.ICharSequence text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public Java.Lang.ICharSequence Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }
}

namespace Android.Text.Style
{
    public class UnderlineSpan : Java.Lang.Object { }
}

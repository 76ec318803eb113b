// Plain stand-in of the Android host (no device, no rendering, no JavaScript engine): Android.Webkit.
// A WebView records what it is asked to load and to evaluate. What the page would do is driven
// by the host through the "page side" members: each resource the page asks for goes to the
// WebViewClient (ShouldInterceptRequest), link clicks go to ShouldOverrideUrlLoading, and
// console messages, alert/confirm/prompt and permission requests go to the WebChromeClient.
// Script results come from WebView.ScriptEngine when the host sets one; else they are "null".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.Net.Http;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        static readonly Regex SubresourceRegex = new Regex(@"<(?:script|link|img)\b[^>]*?\b(?:src|href)\s*=\s*[""']([^""']+)[""']", RegexOptions.IgnoreCase);
        readonly List<string> loads = new List<string>();
        readonly List<string> scripts = new List<string>();

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        // answers EvaluateJavascript for the host's page model: (webView, script) => JSON result
        public static Func<WebView, string, string> ScriptEngine { get; set; }

        public WebSettings Settings { get; } = new WebSettings();
        public WebChromeClient WebChromeClient { get; private set; }
        public WebViewClient WebViewClient { get; private set; } = new WebViewClient();
        public string Url { get; private set; }
        public string Data { get; private set; }
        public IReadOnlyList<string> LoadedUrls { get { lock (loads) return loads.ToList(); } }
        public IReadOnlyList<string> EvaluatedScripts { get { lock (scripts) return scripts.ToList(); } }

        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;
        public void SetWebViewClient(WebViewClient client) => WebViewClient = client ?? new WebViewClient();

        public void LoadUrl(string url)
        {
            Data = null;
            Load(url, null);
        }

        /// <summary>
        /// The mimeType, encoding and historyUrl arguments are ignored in this stub, unlike
        /// Android, which uses them for the content's type and the history entry.
        /// </summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Data = data;
            Load(baseUrl ?? "about:blank", data);
        }

        /// <summary>
        /// The load runs at once on the caller's thread, so OnPageStarted and OnPageFinished are
        /// both called before LoadUrl returns. Android instead loads asynchronously and calls the
        /// client later on the main thread. The favicon passed to OnPageStarted is always null
        /// here.
        /// </summary>
        void Load(string url, string html)
        {
            Url = url;
            lock (loads) loads.Add(url);
            var client = WebViewClient;
            client.OnPageStarted(this, url, null);
            // the page's own document, then what it links to, are asked of the client
            if (html == null)
            {
                var response = RequestResource(url, true);
                if (response?.Data != null && (response.MimeType ?? "").StartsWith("text/html", StringComparison.Ordinal))
                    using (var reader = new StreamReader(response.Data)) html = reader.ReadToEnd();
            }
            if (html != null)
                foreach (Match m in SubresourceRegex.Matches(html))
                    RequestResource(Resolve(url, m.Groups[1].Value), false);
            client.OnPageFinished(this, url);
        }

        static string Resolve(string baseUrl, string reference) =>
            System.Uri.TryCreate(baseUrl, UriKind.Absolute, out var b) && System.Uri.TryCreate(b, reference, out var r) ? r.ToString() : reference;

        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            lock (scripts) scripts.Add(script);
            var result = ScriptEngine?.Invoke(this, script) ?? "null";
            if (resultCallback != null)
                Android.App.Application.SynchronizationContext.Post(_ => resultCallback.OnReceiveValue(new Java.Lang.String(result)), null);
        }

        // ---- page side: what the page in this WebView does ----

        // the page asks for a resource (off the main thread, as WebView does); null: not served by the app
        public WebResourceResponse RequestResource(string url, bool isForMainFrame = false, string method = "GET")
        {
            var request = new WebResourceRequest(Android.Net.Uri.Parse(Resolve(Url ?? url, url)), method, isForMainFrame);
            var response = WebViewClient.ShouldInterceptRequest(this, request);
            if (response != null && response.StatusCode >= 400)
                OnMain(() => WebViewClient.OnReceivedHttpError(this, request, response));
            return response;
        }

        // the user follows a link in the page; true when the app kept the page from loading it
        public bool FollowLink(string url)
        {
            var request = new WebResourceRequest(Android.Net.Uri.Parse(Resolve(Url, url)), "GET", true) { HasGesture = true };
            var overridden = false;
            OnMain(() => overridden = WebViewClient.ShouldOverrideUrlLoading(this, request));
            if (!overridden) OnMain(() => Load(request.Url.ToString(), null));
            return overridden;
        }

        // the page fails to load a resource
        public void FailLoad(string url, int errorCode, string description) =>
            OnMain(() => WebViewClient.OnReceivedError(this, new WebResourceRequest(Android.Net.Uri.Parse(url), "GET", true), new WebResourceError(errorCode, description)));

        public void FailSsl(SslError error, Action<bool> proceeded) =>
            OnMain(() => WebViewClient.OnReceivedSslError(this, new SslErrorHandler(proceeded), error));

        // console.log in the page
        public bool ConsoleLog(string message, int lineNumber = 0, string sourceId = "")
        {
            var handled = false;
            OnMain(() => handled = WebChromeClient?.OnConsoleMessage(new ConsoleMessage(message, sourceId, lineNumber, ConsoleMessage.MessageLevel.Log)) ?? false);
            return handled;
        }

        public JsResult Alert(string message) => JsDialog((c, r) => c.OnJsAlert(this, Url, message, r), new JsResult());
        public JsResult Confirm(string message) => JsDialog((c, r) => c.OnJsConfirm(this, Url, message, r), new JsResult());
        public JsPromptResult Prompt(string message, string defaultValue) => JsDialog((c, r) => c.OnJsPrompt(this, Url, message, defaultValue, r), new JsPromptResult());

        // without a handling client the page's dialog is cancelled
        T JsDialog<T>(Func<WebChromeClient, T, bool> show, T result) where T : JsResult
        {
            var handled = false;
            OnMain(() => handled = WebChromeClient != null && show(WebChromeClient, result));
            if (!handled) result.Cancel();
            return result;
        }

        public PermissionRequest RequestPermission(params string[] resources)
        {
            var request = new PermissionRequest(resources) { Origin = Url == null ? null : Android.Net.Uri.Parse(Url) };
            OnMain(() => { if (WebChromeClient != null) WebChromeClient.OnPermissionRequest(request); else request.Deny(); });
            return request;
        }

        static void OnMain(Action action) => Android.App.Instrumentation.RunOnMainSync(action);
    }

    public enum CacheModes
    {
        Default = -1,
        CacheElseNetwork = 1,
        NoCache = 2,
        CacheOnly = 3,
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public CacheModes CacheMode { get; set; } = CacheModes.Default;
        public PluginState CurrentPluginState { get; private set; } = PluginState.Off;
        public bool SupportsZoom { get; private set; } = true;

        public void SetPluginState(PluginState state) => CurrentPluginState = state;
        public void SetSupportZoom(bool support) => SupportsZoom = support;

        public sealed class PluginState : Java.Lang.Object
        {
            PluginState() { }
            public static readonly PluginState On = new PluginState();
            public static readonly PluginState OnDemand = new PluginState();
            public static readonly PluginState Off = new PluginState();
        }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual bool OnJsAlert(WebView view, string url, string message, JsResult result) => false;
        public virtual bool OnJsConfirm(WebView view, string url, string message, JsResult result) => false;
        public virtual bool OnJsPrompt(WebView view, string url, string message, string defaultValue, JsPromptResult result) => false;
        public virtual bool OnConsoleMessage(ConsoleMessage consoleMessage) => false;
        public virtual void OnPermissionRequest(PermissionRequest request) => request.Deny();
    }

    public class WebViewClient : Java.Lang.Object
    {
        [Obsolete("deprecated")]
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
#pragma warning disable CS0618
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request.Url.ToString());
#pragma warning restore CS0618
        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request) => null;
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }
        public virtual void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse) { }
        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, SslError error) => handler.Cancel();
    }

    public interface IWebResourceRequest : IJavaObject
    {
        Android.Net.Uri Url { get; }
        string Method { get; }
        bool IsForMainFrame { get; }
        bool HasGesture { get; }
        IDictionary<string, string> RequestHeaders { get; }
    }

    internal class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public WebResourceRequest(Android.Net.Uri url, string method, bool isForMainFrame) { Url = url; Method = method; IsForMainFrame = isForMainFrame; }
        public Android.Net.Uri Url { get; }
        public string Method { get; }
        public bool IsForMainFrame { get; }
        public bool HasGesture { get; set; }
        public IDictionary<string, string> RequestHeaders { get; } = new Dictionary<string, string>();
    }

    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(string mimeType, string encoding, Stream data) : this(mimeType, encoding, 200, "OK", null, data) { }

        /// <summary>
        /// No check is made on statusCode or reasonPhrase, unlike Android, which throws for codes
        /// outside 100 to 299 and 400 to 599 or for an empty reason phrase.
        /// </summary>
        public WebResourceResponse(string mimeType, string encoding, int statusCode, string reasonPhrase, IDictionary<string, string> responseHeaders, Stream data)
        {
            MimeType = mimeType; Encoding = encoding; StatusCode = statusCode; ReasonPhrase = reasonPhrase;
            ResponseHeaders = responseHeaders ?? new Dictionary<string, string>();
            Data = data;
        }

        public string MimeType { get; set; }
        public string Encoding { get; set; }
        public int StatusCode { get; private set; }
        public string ReasonPhrase { get; private set; }
        public IDictionary<string, string> ResponseHeaders { get; set; }
        public Stream Data { get; set; }

        public void SetStatusCodeAndReasonPhrase(int statusCode, string reasonPhrase) { StatusCode = statusCode; ReasonPhrase = reasonPhrase; }
    }

    public class WebResourceError : Java.Lang.Object
    {
        internal WebResourceError(int errorCode, string description) { ErrorCode = errorCode; DescriptionFormatted = new Java.Lang.String(description ?? ""); }
        public int ErrorCode { get; }
        public Java.Lang.ICharSequence DescriptionFormatted { get; }
    }

    public class SslErrorHandler : Java.Lang.Object
    {
        readonly Action<bool> decided;
        internal SslErrorHandler(Action<bool> decided) { this.decided = decided; }
        public void Proceed() => decided?.Invoke(true);
        public void Cancel() => decided?.Invoke(false);
    }

    public class JsResult : Java.Lang.Object
    {
        // null until the app answers: true for Confirm, false for Cancel
        public bool? Confirmed { get; private set; }
        public void Confirm() => Confirmed ??= true;
        public void Cancel() => Confirmed ??= false;
    }

    public class JsPromptResult : JsResult
    {
        public string Value { get; private set; }
        public void Confirm(string result) { Value = result; Confirm(); }
    }

    public class PermissionRequest : Java.Lang.Object
    {
        public const string ResourceAudioCapture = "android.webkit.resource.AUDIO_CAPTURE";
        public const string ResourceVideoCapture = "android.webkit.resource.VIDEO_CAPTURE";
        readonly string[] resources;

        internal PermissionRequest(string[] resources) { this.resources = resources; }

        public Android.Net.Uri Origin { get; internal set; }
        public string[] Granted { get; private set; }
        public bool Denied { get; private set; }
        public string[] GetResources() => resources;
        public void Grant(string[] resources) => Granted = resources;
        public void Deny() => Denied = true;
    }

    public class ConsoleMessage : Java.Lang.Object
    {
        readonly string message, sourceId;
        readonly int lineNumber;
        readonly MessageLevel level;

        public ConsoleMessage(string message, string sourceId, int lineNumber, MessageLevel messageLevel)
        {
            this.message = message; this.sourceId = sourceId; this.lineNumber = lineNumber; level = messageLevel;
        }

        public string Message() => message;
        public string SourceId() => sourceId;
        public int LineNumber() => lineNumber;
        public MessageLevel MessageLevelValue() => level;

        /// <summary>
        /// Only Log, Warning and Error exist, unlike Android, which also has Tip and Debug levels.
        /// </summary>
        public sealed class MessageLevel : Java.Lang.Object
        {
            MessageLevel() { }
            public static readonly MessageLevel Log = new MessageLevel();
            public static readonly MessageLevel Warning = new MessageLevel();
            public static readonly MessageLevel Error = new MessageLevel();
        }
    }

    public interface IValueCallback : IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class MimeTypeMap : Java.Lang.Object
    {
        /// <summary>
        /// A fixed short table: any other extension gives null, unlike Android's MimeTypeMap, which
        /// knows many more types.
        /// </summary>
        static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["png"] = "image/png", ["gif"] = "image/gif", ["webp"] = "image/webp",
            ["pdf"] = "application/pdf", ["txt"] = "text/plain", ["html"] = "text/html", ["htm"] = "text/html", ["css"] = "text/css",
            ["js"] = "application/javascript", ["json"] = "application/json", ["csv"] = "text/comma-separated-values",
            ["doc"] = "application/msword", ["docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            ["xls"] = "application/vnd.ms-excel", ["xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
            ["zip"] = "application/zip", ["mp4"] = "video/mp4", ["mp3"] = "audio/mpeg",
        };

        MimeTypeMap() { }

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        public string GetMimeTypeFromExtension(string extension) => extension != null && types.TryGetValue(extension.ToLowerInvariant(), out var t) ? t : null;
        public static string GetFileExtensionFromUrl(string url) => Path.GetExtension(url?.Split('?', '#')[0] ?? "").TrimStart('.');
    }
}

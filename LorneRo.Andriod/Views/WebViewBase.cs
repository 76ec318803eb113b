/*
 * Base for views whose content is rendered in an Android WebView and served by in-app web APIs.
 * The first time a WebView id is seen, it configures the view and installs chrome and view
 * clients. The chrome client is cached in WebViewCache by id, and a shell page is loaded with the
 * shared head and client script. Later navigations reuse the cached client, pointing it at this
 * view and rebuilding its API list. Unless Preload is set, it registers a /body route that streams
 * the subclass's page body and asks the page to load through window.ApeLoad. Dialog notifications
 * from the page move a counter that shows or hides the native dialog container.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using LorneRo.Andriod.Controls;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Container = LorneRo.Shared.ViewModel.Container;
using System.IO;
using System.Reactive.Linq;
using System.Text;
using Android.Webkit;
using AndroidX.AppCompat.App;


namespace LorneRo.Andriod.Views
{
    public abstract class WebViewBase<T> : ViewBase<T>, IWebView where T : ViewModelBase
    {
        /// <summary>
        /// Number of page dialogs currently open. It is not clamped, and any non-zero value,
        /// negative included, makes the dialog container visible.
        /// </summary>
        private int _dialogLevel;

        protected WebViewBase(ViewModelBase viewModel) : base(viewModel)
        {
        }

        protected abstract void GenerateBasePageBody(TextWriter container);
        protected abstract List<WebApiBase> InitializeWebApis();
        protected abstract string GetBaseUrl();

        public override int ResourceId => 0;
        public WebView AssignedWebView { get; set; }
        /// <summary>
        /// When true, GenerateWebViewContent still sets up the WebView and its clients but skips
        /// the /body route and the ApeLoad call.
        /// </summary>
        public bool Preload { get; set; }
        /// <summary>
        /// Passed to window.ApeLoad as its second argument, in lowercase as a JavaScript boolean.
        /// </summary>
        public bool AutoInit { get; set; } = true;
        public List<string> ConsoleMessages { get; set; } = new List<string>();


        protected virtual void GenerateBasePageHead(StringBuilder container)
        {
            container.AppendLine("<meta name=\"HandheldFriendly\" content=\"true\">");
            container.AppendLine("<meta name=\"mobile-web-app-capable\" content=\"yes\">");
            container.AppendLine("<meta name=\"viewport\" content=\"width=device-width\">");
            container.AppendLine("<link rel=\"stylesheet\" media=\"all\" href=\"/assets/font-awesome.css\" />");
            container.AppendLine("<link rel=\"stylesheet\" media=\"all\" href=\"/assets/fonts/roboto.css\" />");
            container.AppendLine("<link rel=\"stylesheet\" media=\"all\" href=\"/assets/fonts/raleway.css\" />");
            // Head scripts run before DOMContentLoaded fires, so apeAndroidEnvironment.js has
            // already run when this handler passes window.ApeAndroidEnvironment on.
            container.AppendLine("<script type=\"text/javascript\">document.addEventListener('DOMContentLoaded', function () { window.ApeInitialisation(window.ApeAndroidEnvironment); });</script>");
            container.AppendLine("<script src=\"/assets/apeAndroidEnvironment.js\"></script>");
            // Turns off text selection and the long-press callout; touch-action manipulation turns
            // off double-tap zoom.
            container.AppendLine("<style type=\"text/css\">html { touch-action: manipulation; } body { -webkit-touch-callout:none; -webkit-user-select:none; -khtml-user-select:none; -moz-user-select:none; -ms-user-select:none; user-select:none; }</style>");
        }

        /// <summary>
        /// The WebView is set up only after base navigation completes; because this is async void,
        /// the caller regains control at the await, and exceptions are not returned to it.
        /// </summary>
        public override async void OnNavigatedTo(AppCompatActivity activity)
        {
            await base.OnNavigatedToAsync(activity);

            GenerateWebViewContent();
        }

        public void GenerateWebViewContent()
        {
            var webView = AssignedWebView;
            // Root URL plus the subclass path, used both as the shell page's base URL, so
            // root-relative /assets paths resolve against its origin, and as the URL given to
            // ApeLoad.
            var webViewContentUrl = Container.Get<ApeAndriodApp>().RootUrl + GetBaseUrl();

            // Keyed by the WebView's Id, so a WebView shared by several views is configured and
            // loaded only once; AssignedWebView must be set before this runs or reading Id throws.
            if (!WebViewCache.Clients.ContainsKey(webView.Id))
            {
                webView.Settings.JavaScriptEnabled = true;
                webView.Settings.CacheMode = CacheModes.NoCache;
                webView.Settings.SetPluginState( WebSettings.PluginState.Off);
                webView.Settings.SetSupportZoom(false);
                webView.SetLayerType(LayerType.Hardware, null);


                // The chrome client is given this view and its API list, and the view client is
                // built around that same chrome client.
                var webChromeClient = new ApeWebChromeClient(webView) { WebView = this, WebApis = InitializeWebApis() };
                WebViewCache.Clients[webView.Id] = webChromeClient;

                webView.SetWebChromeClient(webChromeClient);
                webView.SetWebViewClient(new ApeWebViewClient(webView, webChromeClient));

                var container = new StringBuilder();
                container.AppendLine("<!DOCTYPE html>");
                container.AppendLine("<html>");
                container.AppendLine("<head>");
                GenerateBasePageHead(container);
                container.AppendLine("</head>");
                container.AppendLine("<body class=\"android-body\" style=\"display: flex; flex-direction: column;\">");
                container.AppendLine("</body>");
                container.AppendLine("<script src=\"/assets/ape-client.js\"></script>");
                container.AppendLine("</html>");
                string htmlString = container.ToString();

                // The shell has an empty body; its content comes from GenerateBody, exposed below
                // as the /body route.
                webView.LoadDataWithBaseURL(webViewContentUrl, htmlString, "text/html; charset=UTF-8", null, null);
            }
            else
            {
                // On reuse, only the view and the API list are replaced; the settings and the
                // shell page from the first load stay as they are.
                WebViewCache.Clients[webView.Id].WebView = this;
                WebViewCache.Clients[webView.Id].WebApis = InitializeWebApis();
            }
                

            if (!Preload)
            {
                // Added after the list is assigned, so it joins whichever list the cached client
                // now holds; each request calls GenerateBody and gets a fresh stream.
                WebViewCache.Clients[webView.Id].WebApis.Add(new DelegateRouteWebApi("/body", request =>
                {
                    return new WebApiResponse
                    {
                        StreamBody = GenerateBody(),
                        MimeType = "text/html"
                    };
                }));

                var app = Container.Get<IApp>();

                // Posted to the app's synchronization context, so the load script is issued later
                // on that context instead of within this call.
                app.SynchronizationContext.Post(state =>
                {
                    // bool.ToString gives "True" or "False", so it is lowercased into a JavaScript
                    // literal, for example window.ApeLoad('…', true);
                    var autoInit = AutoInit.ToString().ToLowerInvariant();
                    EvaluateJavascriptWhenReady($"window.ApeLoad('{webViewContentUrl}', {autoInit});");
                }, null);
            }
        }

        /// <summary>
        /// Doubled braces in the interpolated string produce literal JavaScript braces, and the
        /// script is inlined into both branches; nothing is sent if no WebView is assigned.
        /// </summary>
        protected void EvaluateJavascriptWhenReady(string script)
        {
            // Webkit considers view ready too soon, and can ignore scrollTop changes.
            // Use a small timeout to avoid these issues
            var processed = $"if (document.readyState === 'complete') {{ setTimeout(function() {{ {script} }}, 50); }} else {{ document.addEventListener('DOMContentLoaded', function () {{ setTimeout(function() {{ {script} }}, 50); }}); }}";
            AssignedWebView?.EvaluateJavascript(processed, null);
        }

        /// <summary>
        /// The writer is created with leaveOpen true, so disposing it flushes into the memory
        /// stream without closing it; the stream is rewound to the start and the caller owns it.
        /// </summary>
        protected Stream GenerateBody()
        {
            var stream = new MemoryStream();

            using (var writer = new StreamWriter(stream, Encoding.UTF8, 1024, true))
                GenerateBasePageBody(writer);

            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        protected override void CreateOptionsMenu(IMenu menu)
        {
            base.CreateOptionsMenu(menu);
        }

        public override void OnShowing()
        {
            base.OnShowing();

            var ll = Activity.FindViewById<LinearLayout>(Resource.Id.dialog_container);
            
            // Reapplies the current dialog level to the activity's dialog container each time this
            // view is shown.
            ll.Visibility = (_dialogLevel == 0) ? ViewStates.Invisible : ViewStates.Visible;

        }

        /// <summary>
        /// Open notifications raise the level and close notifications lower it, so nested dialogs
        /// keep the container visible until the last one closes: opening a lightbox and then a
        /// signature pad gives 2, and closing one leaves 1, still visible. Other types are ignored.
        /// </summary>
        public virtual void HandleHostNotification(string type, Dictionary<string, object> data)
        {
            switch (type)
            {
                case "ShowSignaturePad":
                case "ShowActionEditor":
                case "ShowTableRowEditor":
                case "ShowLightbox":
                    _dialogLevel++;
                    var ll = Activity.FindViewById<LinearLayout>(Resource.Id.dialog_container);
                    
                    ll.Visibility = (_dialogLevel == 0) ? ViewStates.Invisible : ViewStates.Visible;
                    break;
                case "CloseSignaturePad":
                case "CloseActionEditor":
                case "CloseTableRowEditor":
                case "CloseLightbox":
                    _dialogLevel--;
                    var ll2 = Activity.FindViewById<LinearLayout>(Resource.Id.dialog_container);
                    
                    ll2.Visibility = (_dialogLevel == 0) ? ViewStates.Invisible : ViewStates.Visible;
                    break;
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // Only the reference is cleared; the WebView and the client cached for its id are kept
            // for later views to reuse.
            AssignedWebView = null;
        }
    }
}

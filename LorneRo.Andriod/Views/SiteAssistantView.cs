/*
 * Hosts a web page in a WebView and lets that page use Android's SpeechRecognizer in place of
 * browser speech recognition. On navigation the view configures the WebView and loads the embed
 * URL only if the view model has not loaded yet. The WebView's settings and chrome client are set
 * up once per view id and cached in WebViewCache.Clients. A fresh web view client is attached on
 * every navigation. When the page sends a "SpeechShimStart" host notification, the view requests
 * the record-audio permission, builds a recognizer intent from the options the page passed, and
 * starts the shared recognizer with a ShimSpeechListener. That listener turns recognizer callbacks
 * into "onstart", "onend", "onerror" and "onresult" events sent through the view model, and keeps
 * the model's IsListening flag in step.
 */
using Android.App;
using Android.Runtime;
using Android.Webkit;
using Android.OS;
using Android.Content;
using LorneRo.Shared.ViewModel;
using System;
using Android.Widget;
using Android.Speech;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using LorneRo.Andriod.Controls;
using LorneRo.Shared.WebApi;
using AndroidX.AppCompat.App;
using System.Web;
using Android.Views.InputMethods;

namespace LorneRo.Andriod.Views
{
    public class SiteAssistantView : ViewBase<SiteAssistantViewModel>, IWebView
    {
        /// <summary>
        /// Forwards recognizer callbacks to Model, which must be assigned before listening starts
        /// because every non-empty handler dereferences it. The buffer, RMS, event and
        /// beginning-of-speech callbacks do nothing.
        /// </summary>
        protected class ShimSpeechListener : Java.Lang.Object, IRecognitionListener
        {
            private IApp _app;

            public ISpeechRecognitionShim Model { protected get; set; }

            public void OnBufferReceived(byte[] buffer)
            {
            }

            public void OnRmsChanged(float rmsdB)
            {
            }

            public void OnEvent(int eventType, Bundle parameters)
            {
            }

            public void OnReadyForSpeech(Bundle parameters)
            {
                // The flag is raised before "onstart" is sent; OnError relies on it to decide
                // whether an ended session still needs an "onend".
                Model.IsListening = true;
                Model.SendSpeechShimEvent("onstart", new object());
            }

            public void OnBeginningOfSpeech()
            {
            }

            protected IApp App
            {
                get { return _app ?? (_app = Container.Get<IApp>()); }
            }

            public void OnEndOfSpeech()
            {
                // Clearing the flag after "onend" means a later error in the same session will not
                // emit a second "onend".
                Model.SendSpeechShimEvent("onend", new object());
                Model.IsListening = false;
            }

            public void OnError([GeneratedEnum] SpeechRecognizerError error)
            {
                // Connectivity errors become one offline message with an empty error code. The
                // final branch instead sends the enum name (for example "Audio") with an empty
                // message.
                if (error == SpeechRecognizerError.Network ||
                    error == SpeechRecognizerError.NetworkTimeout ||
                    error == SpeechRecognizerError.Server)
                {
                    Model.SendSpeechShimEvent("onerror", new
                    {
                        error = "",
                        message = "You need to be online to use Site Assistant"
                    });
                }
                else if (error == SpeechRecognizerError.RecognizerBusy ||
                    error == SpeechRecognizerError.NoMatch ||
                    error == SpeechRecognizerError.SpeechTimeout ||
                    error == SpeechRecognizerError.Client)
                {
                    //ignore these for now, mirror web behaviour
                    // (the web still ends the recognition; a busy recognizer goes on with its earlier one)
                    if (error != SpeechRecognizerError.RecognizerBusy && Model.IsListening)
                    {
                        // Reuses OnEndOfSpeech so the page gets exactly one "onend" and the flag
                        // is cleared.
                        OnEndOfSpeech();
                    }
                }
                else
                {
                    Model.SendSpeechShimEvent("onerror", new
                    {
                        error = error.ToString(),
                        message = ""
                    });
                }
            }

            public void OnPartialResults(Bundle results)
            {
                _OnResult(results, false);
            }

            public void OnResults(Bundle results)
            {
                _OnResult(results, true);
            }

            private void _OnResult(Bundle results, bool isFinalResult)
            {
                // Pairs each transcript with the confidence score at the same index.
                var transcriptList = results.GetStringArrayList(SpeechRecognizer.ResultsRecognition).ToArray();
                var confidenceScores = results.GetFloatArray(SpeechRecognizer.ConfidenceScores);
                // Partial results may come without scores, so each transcript gets a confidence of
                // 1f and still yields an item. Final results without scores yield an empty array,
                // because the range length falls to 0.
                if (!isFinalResult && confidenceScores == null)
                {
                    confidenceScores = transcriptList.Select((a) => 1f).ToArray();
                }
                // The item count follows the score array. For example, transcripts ["a","b"] with
                // scores [0.4, 0.9] are sent as b (0.9) then a (0.4).
                var result = Enumerable.Range(0, confidenceScores?.Length ?? 0)
                    .Select((i) => new SpeechResultItem()
                    {
                        Transcript = transcriptList[i],
                        Confidence = confidenceScores[i],
                        IsFinal = isFinalResult
                    }).OrderByDescending(a => a.Confidence);
                Model.SendSpeechShimEvent("onresult", result.ToArray());
            }
        }

        /// <summary>
        /// Created on first use and reused for every session. Each start sets a new listener on it,
        /// replacing the previous one.
        /// </summary>
        private SpeechRecognizer _speech;
        private IApp _app;

        public override int ResourceId => 0;

        public WebView AssignedWebView { get; set; }

        /// <summary>
        /// Always true, so the start checks depend only on the permission result.
        /// </summary>
        private bool HasMicrophone
        {
            get
            {
                return true;
            }
        }

        private SpeechRecognizer Speech
        {
            get
            {
                return _speech ?? (_speech = SpeechRecognizer.CreateSpeechRecognizer(Android.App.Application.Context));
            }
        }

        protected Shared.ViewModel.IApp App
        {
            get { return _app ?? (_app = Container.Get<IApp>()); }
        }

        private bool _isLoading;
        private bool _fullyLoaded;

        /// <summary>
        /// The setter shows or hides the loading indicator, which needs Activity to be set. A
        /// change from true to false marks the page as fully loaded.
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                // Trace: LoadSiteAssistant sets _fullyLoaded false and IsLoading true.
                // OnLoadFinished then sets IsLoading false, so _fullyLoaded becomes true and later
                // load failures are ignored. Setting false while already false marks nothing.
                if (_isLoading && _isLoading != value)
                {
                    _fullyLoaded = true;
                }
                _isLoading = value;

                Activity.FindViewById(Resource.Id.siteAssistantLoadingIndicator).Visibility = _isLoading ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Invisible;
            }
        }

        public List<string> ConsoleMessages { get; set; } = new List<string>();

        public SiteAssistantView(ViewModelBase viewModel) : base(viewModel)
        {
            // Lets the view model run script in the page. Calls made while no WebView is assigned
            // are dropped.
            ViewModel.EvaluateJavascriptHook = (js) =>
            {
                AssignedWebView?.EvaluateJavascript(js, null);
            };
        }

        public override void OnNavigatedTo(AppCompatActivity activity)
        {
            base.OnNavigatedTo(activity);

            // Hides the indicator. If a load was still marked in progress, this true-to-false
            // change also counts as fully loaded.
            IsLoading = false;

            ConfigureApeChromeWebClient(AssignedWebView);
            
            // A page loaded earlier is kept, so returning to the view does not reload it.
            if (!ViewModel.HasLoaded)
            {
                LoadSiteAssistant();
            }
        }

        protected void ConfigureApeChromeWebClient(WebView webView)
        {
            if (webView is ApeWebView)
            {
                (webView as ApeWebView).DisableGoButton = false;
            }

            // Settings and the chrome client are applied only the first time a given view id is
            // seen. The web view client below is replaced on every call because its callbacks
            // capture this view instance.
            if (!WebViewCache.Clients.ContainsKey(webView.Id))
            {
                // enable JavaScript for this WebView, disable plugins and zoom
                webView.Settings.JavaScriptEnabled = true;
                webView.Settings.CacheMode = CacheModes.Default;
                webView.Settings.SetPluginState(WebSettings.PluginState.Off);
                webView.Settings.SetSupportZoom(false);
                webView.SetLayerType(Android.Views.LayerType.Hardware, null);

                // The chrome client receives this view as its IWebView and an empty web API list.
                var client = new ApeWebChromeClient(webView)
                {
                    WebView = this,
                    WebApis = InitializeWebApis()
                };

                WebViewCache.Clients[webView.Id] = client;

                webView.SetWebChromeClient(client);
            }

            // Failures count only before the first completed load. In that case the view shows the
            // error, clears the embed URL and blanks the page.
            webView.SetWebViewClient(new SiteAssistantWebViewClient(webView, this.ViewModel)
            {
                OnLoadFinished = (sender, url) => IsLoading = false,
                OnLoadFailed = (sender, errorDescription) =>
                {
                    if (!_fullyLoaded)
                    {
                        ViewModel.ShowCouldNotLoadError(errorDescription);
                        IsLoading = false;
                        ViewModel.AssistantEmbedUrl = null;
                        webView.LoadUrl("about:blank");
                    }
                }
            });
        }

        protected async void LoadSiteAssistant()
        {
            // Fetches a fresh embed URL. A null result leaves the WebView as it is.
            var url = await ViewModel?.RefreshEmbedUrl();

            if (url != null)
            {
                // Reset before raising IsLoading so that a failure during this load is reported.
                _fullyLoaded = false;
                IsLoading = true;
                AssignedWebView.LoadUrl(url.ToString());
            }
        }

        public override void OnShowing()
        {
            // Activity is taken from the main activity each time the view shows. The IsLoading
            // setter looks up the indicator through it.
            Activity = MainActivity.Instance;
        }

        /// <summary>
        /// Starts recognition with page-supplied options. Without the permission it sends "onend"
        /// immediately, so the page does not wait for results.
        /// </summary>
        protected async void StartListening(Dictionary<string, object> options)
        {
            if (!HasMicrophone || !await MainActivity.Instance.RequestPermissions(Android.Manifest.Permission.RecordAudio))
            {
                ViewModel.SendSpeechShimEvent("onend", new object());
                return;
            }

            // Defaults are the web_search model, one result, no partial results and online
            // recognition. The options below override them. The silence and minimum-length extras
            // are in milliseconds.
            var intent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
            intent.PutExtra(RecognizerIntent.ExtraLanguageModel, "web_search");
            intent.PutExtra(RecognizerIntent.ExtraMaxResults, 1);
            intent.PutExtra(RecognizerIntent.ExtraPartialResults, false);
            intent.PutExtra(RecognizerIntent.ExtraPreferOffline, false);

            // Convert accepts numeric types such as long or double from deserialized JSON; for
            // example "maxAlternatives": 3 allows up to three transcripts. A value that cannot
            // convert throws.
            if (options.ContainsKey("maxAlternatives"))
            {
                intent.PutExtra(RecognizerIntent.ExtraMaxResults, Convert.ToInt32(options["maxAlternatives"]));
            }

            if (options.ContainsKey("interimResults"))
            {
                intent.PutExtra(RecognizerIntent.ExtraPartialResults, Convert.ToBoolean(options["interimResults"]));
            }

            if (options.ContainsKey("lang"))
            {
                intent.PutExtra(RecognizerIntent.ExtraLanguage, Convert.ToString(options["lang"]));
            }

            // more compatible with web
            intent.PutExtra("android.speech.extras.SPEECH_INPUT_COMPLETE_SILENCE_LENGTH_MILLIS", 10000);
            intent.PutExtra("android.speech.extras.SPEECH_INPUT_POSSIBLY_COMPLETE_SILENCE_LENGTH_MILLIS", 10000);
            intent.PutExtra("android.speech.extras.SPEECH_INPUT_MINIMUM_LENGTH_MILLIS", 15000);

            // A new listener bound to the view model replaces any earlier one on the shared
            // recognizer.
            Speech.SetRecognitionListener(new ShimSpeechListener()
            {
                Model = ViewModel
            });
            Speech.StartListening(intent);
        }

        protected List<WebApiBase> InitializeWebApis()
        {
            return new List<WebApiBase>();
        }

        /// <summary>
        /// Sends "onend" only while the model still reports listening. It does not clear the flag
        /// itself.
        /// </summary>
        private void HandleSpeechTaskCompleted(System.Threading.Tasks.Task t)
        {
            if (ViewModel.IsListening)
            {
                ViewModel.SendSpeechShimEvent("onend", new object());
            }
        }

        /// <summary>
        /// Every notification goes to the view model first. Only "SpeechShimStart" is then handled
        /// here.
        /// </summary>
        public async void HandleHostNotification(string type, Dictionary<string, object> data)
        {
            ViewModel.HandleHostNotification(type, data);

            if (type == "SpeechShimStart")
            {
                // The permission is requested before the microphone check. Either failing sends an
                // empty "onend" payload and stops.
                var hasPermission = await MainActivity.Instance.RequestPermissions(Android.Manifest.Permission.RecordAudio);
                if (!HasMicrophone || !hasPermission)
                {
                    ViewModel.SendSpeechShimEvent("onend", new { });
                    return;
                }

                // Built the same way as in StartListening, with the option keys read from the
                // notification data.
                var intent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
                intent.PutExtra(RecognizerIntent.ExtraLanguageModel, "web_search");
                intent.PutExtra(RecognizerIntent.ExtraMaxResults, 1);
                intent.PutExtra(RecognizerIntent.ExtraPartialResults, false);
                intent.PutExtra(RecognizerIntent.ExtraPreferOffline, false);

                if (data.ContainsKey("maxAlternatives"))
                {
                    intent.PutExtra(RecognizerIntent.ExtraMaxResults, Convert.ToInt32(data["maxAlternatives"]));
                }

                if (data.ContainsKey("interimResults"))
                {
                    intent.PutExtra(RecognizerIntent.ExtraPartialResults, Convert.ToBoolean(data["interimResults"]));
                }

                if (data.ContainsKey("lang"))
                {
                    intent.PutExtra(RecognizerIntent.ExtraLanguage, Convert.ToString(data["lang"]));
                }

                // more compatible with web
                intent.PutExtra("android.speech.extras.SPEECH_INPUT_COMPLETE_SILENCE_LENGTH_MILLIS", 10000);
                intent.PutExtra("android.speech.extras.SPEECH_INPUT_POSSIBLY_COMPLETE_SILENCE_LENGTH_MILLIS", 10000);
                intent.PutExtra("android.speech.extras.SPEECH_INPUT_MINIMUM_LENGTH_MILLIS", 15000);

                Speech.SetRecognitionListener(new ShimSpeechListener()
                {
                    Model = ViewModel
                });
                // Results and errors arrive asynchronously through the listener's callbacks, not
                // through this method.
                Speech.StartListening(intent);
            }
        }
    }
}

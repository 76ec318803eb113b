/*
 * Connects a hosted page to native Android code. It shows native dialogs for JavaScript alert and
 * confirm, and grants permission requests only when the request comes from the page's own scheme,
 * host and port. Console output doubles as a message channel: lines prefixed ApeHostNotification:,
 * ApePreFetch: or ApeFetchServer[id]: are parsed. Notifications go to the IWebView. Fetch requests
 * go to the first WebApiBase that accepts them, and PostResponse sends each result back through
 * window.ApeAndroidEnvironment.postFetchResponse on the UI thread. The WebApis and WebView
 * properties must be set by the caller before those paths do anything.
 */
using Android.App;
using Android.Content;
using Android.Webkit;
using LorneRo.Andriod.Controls;
using LorneRo.Andriod.Views;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorneRo.Andriod
{
    public class ApeWebChromeClient : WebChromeClient
    {
        /// <summary>
        /// WebView given at construction. Its Url is the reference for permission checks, and
        /// PostResponse runs script in it whether or not the WebView property is set.
        /// </summary>
        private WebView _view;

        public Dictionary<int, WebApiResponse> Responses { get; set; } = new Dictionary<int, WebApiResponse>();

        /// <summary>
        /// Handlers are tried in list order and the first whose ShouldHandleUri returns true wins.
        /// When this is null, prefetch and fetch messages find no handler, and an empty list also
        /// skips fetch handling.
        /// </summary>
        public List<WebApiBase> WebApis { get; set; }

        /// <summary>
        /// Receives collected console lines and host notifications; when null, both are skipped.
        /// </summary>
        public IWebView WebView { get; set; }

        public ApeWebChromeClient(WebView view)
        {
            _view = view;
        }

        public override bool OnJsPrompt(WebView view, string url, string message, string defaultValue, JsPromptResult result)
        {
            // Passes the fixed string "LorneRo" to the base handler in place of the page URL.
            return base.OnJsPrompt(view, "LorneRo", message, defaultValue, result);
        }

        public override void OnPermissionRequest(PermissionRequest request)
        {
            var origin = request.Origin;
            var pageUrl = _view.Url;
            var page = pageUrl != null ? Android.Net.Uri.Parse(pageUrl) : null;
            if (origin != null && page != null
                && string.Equals(origin.Scheme, page.Scheme, StringComparison.OrdinalIgnoreCase)
                && string.Equals(origin.Host, page.Host, StringComparison.OrdinalIgnoreCase)
                && origin.Port == page.Port)
            {
                request.Grant(request.GetResources());
            }
            else
            {
                request.Deny();
            }
        }

        public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
        {
            // Not cancelable, so the Ok button is the way to close it, and that confirms the
            // result the page's alert call is waiting on. Returning true tells the WebView this
            // client shows the dialog.
            var dialog = new AlertDialog.Builder(MainActivity.Instance)
                .SetTitle("Information")
                .SetMessage(message)
                .SetPositiveButton("Ok", new OnClickListenerDelegate<IDialogInterface>(() =>
                {
                    result.Confirm();
                }))
                .Create();
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            dialog.Show();
            return true;
        }

        public override bool OnJsConfirm(WebView view, string url, string message, JsResult result)
        {
            string title = "Confirm";
            string yesText = "Ok";
            string cancelText = "Cancel";
            // A message wrapped in braces is read as JSON options, e.g.
            // {"title":"Delete","message":"Sure?","yesText":"Yes","cancelText":"No"}. Any field
            // left out becomes null.
            if (message.StartsWith("{") && message.EndsWith("}"))
            {
                // Deserialize the options.
                MessageOptions options = JsonConvert.DeserializeObject<MessageOptions>(message);
                title = options.title;
                message = options.message;
                yesText = options.yesText;
                cancelText = options.cancelText;
            }

            var dialog = new AlertDialog.Builder(MainActivity.Instance)
                .SetTitle(title)
                .SetMessage(message)
                .SetPositiveButton(yesText, new OnClickListenerDelegate<IDialogInterface>(() =>
                {
                    result.Confirm();
                }))
                .SetNegativeButton(cancelText, new OnClickListenerDelegate<IDialogInterface>(() =>
                {
                    // Cancel makes the page's confirm() call return false.
                    result.Cancel();
                }))
                .Create();
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            dialog.Show();
            return true;
        }

        public override bool OnConsoleMessage(ConsoleMessage consoleMessage)
        {
            // Per IR-25079, do not allow console messages to be seen in production.
            if (WebView != null)
            {
                // Entries are stored as message plus the last path segment of the source and the
                // line, e.g. "boom app.js:12".
                var app = Container.Get<IApp>();
                if(app.CurrentUser?.CanViewDiagnostics == true)
                {
                    WebView.ConsoleMessages.Add($"{consoleMessage.Message()} {consoleMessage.SourceId().Split('/').Last()}:{consoleMessage.LineNumber()}");
                }
            }

            // Runs whether or not the line was stored. Returning true marks the message as handled
            // by this client.
            HandleConsoleMessage(consoleMessage.Message(), consoleMessage.LineNumber(), consoleMessage.SourceId());
            return true;
        }

        public bool HandleConsoleMessage(string message, int lineNumber, string sourceId)
        {
            var app = Container.Get<ApeAndriodApp>();
            if (WebView != null && message?.StartsWith("ApeHostNotification:") == true)
            {
                var payload = message.Split(new char[] { ':' }, 2)[1];
                var request = JsonConvert.DeserializeObject<Dictionary<string, object>>(payload);
                if (request.TryGetValue("type", out var type))
                {
                    WebView.HandleHostNotification(type.ToString(), request);
                }
            }

            if (message?.StartsWith("ApePreFetch:") == true)
            {
                var payload = message.Split(new char[] { ':' }, 2)[1];
                // Prefetch is a fire-and-forget GET. Its result is discarded, only faults are
                // logged, and nothing is posted back to the page.
                var request = new WebApiRequest
                {
                    Url = app.ToRelativeUrl(payload),
                    Options = new WebApiRequestOptions
                    {
                        Method = WebApiRequestMethod.Get
                    }
                };

                var api = WebApis?.FirstOrDefault(item => item.ShouldHandleUri(request));
                if (api != null)
                {
                    api.Handle(request).ContinueWith((task) =>
                    {
                        if (task.IsFaulted)
                        {
                            Log.Warning("HandleConsoleMessage").Submit(task.Exception);
                        }
                    });
                }
            }

            // Expected form is "ApeFetchServer[7]:{json}". The number between the brackets is
            // parsed first; if parsing fails, fetchId stays 0.
            if (WebApis?.Count > 0 && message?.StartsWith("ApeFetchServer[") == true)
            {
                var fetchId = 0;
                int.TryParse(message.Split(new char[] { '[', ']' }, 3)[1], out fetchId);

                try
                {
                    // Any exception while parsing or routing is reported as a Reject carrying the
                    // bracket id, so the page can still match it to its request.
                    var payload = message.Split(new char[] { ':' }, 2)[1];
                    var fetchRequest = JsonConvert.DeserializeObject<WebApiRequest>(payload);
                    fetchRequest.Url = app.ToRelativeUrl(fetchRequest.Url);
                    var api = WebApis.FirstOrDefault(item => item.ShouldHandleUri(fetchRequest));

                    if (api != null)
                    {
                        api.Handle(fetchRequest).ContinueWith(task =>
                        {
                            // A handler that completes with null is answered with a Reject instead
                            // of an empty response.
                            if (task.IsCompleted && !task.IsFaulted)
                            {
                                PostResponse(fetchRequest, task.Result ?? new WebApiResponse { Status = WebApiResponseStatus.Reject, RejectMessage = "Handled with no response" });
                            }
                            else if (task.IsFaulted)
                            {
                                // The handler's inner exception message becomes the RejectMessage,
                                // with an Error response code.
                                var exception = task?.Exception?.InnerException ?? new Exception("Unknown fault");
                                Log.Exception(exception);
                                PostResponse(fetchRequest, new WebApiResponse
                                {
                                    Status = WebApiResponseStatus.Reject,
                                    RejectMessage = exception.Message,
                                    ResponseCode = WebApiResponseCode.Error
                                });
                            }
                            else
                            {
                                PostResponse(fetchRequest, task.Result ?? new WebApiResponse { Status = WebApiResponseStatus.Reject, RejectMessage = "Handler cancelled (should not happen)" });
                            }
                        });
                    }
                    else
                    {
                        PostResponse(fetchRequest, new WebApiResponse
                        {
                            Status = WebApiResponseStatus.Reject,
                            RejectMessage = $"No handler for {fetchRequest.Url}"
                        });
                    }
                }
                catch (Exception ex)
                {
                    PostResponse(new WebApiRequest { FetchId = fetchId }, new WebApiResponse { Status = WebApiResponseStatus.Reject, RejectMessage = ex.Message });
                }
                // Only fetch messages report true; notification and prefetch messages fall through
                // to false.
                return true;
            }
            return false;
        }

        protected void PostResponse(WebApiRequest request, WebApiResponse response)
        {
            // Copying the id lets the page pair this response with its pending request.
            response.FetchId = request.FetchId;
            var responseMessage = JsonConvert.SerializeObject(response);

            var app = Container.Get<ApeAndriodApp>();
            // EvaluateJavascript has to run on the UI thread, and this is reached from task
            // continuations that may run elsewhere. The serialized JSON is inserted as an object
            // literal argument.
            app.RunOnUi(() =>
            {
                _view.EvaluateJavascript($"window.ApeAndroidEnvironment.postFetchResponse({responseMessage});", null);
            });
        }

        /// <summary>
        /// Shape of the JSON options a page may pass to confirm() in place of plain text.
        /// </summary>
        private class MessageOptions
        {
            public string title { get; set; }
            public string message { get; set; }
            public string yesText { get; set; }
            public string cancelText { get; set; }
        }
    }
}

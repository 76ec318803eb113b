/*
 * Answers the WebView's requests to the app's private host inside the app, and leaves every other
 * URL to the default handling. A path under /assets/ is streamed from the Android asset store. Any
 * other path is offered to the web APIs that the chrome client holds, and the first API whose
 * ShouldHandleUri accepts the request builds the response synchronously. A private-host request
 * that no API claims, or that arrives while the chrome client has no WebApis, also falls back to
 * the base handler.
 */
using Android.Webkit;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace LorneRo.Andriod
{
    /// <summary>
    /// Serves what the page asks of http://private.ape itself: /assets/* from the app's assets, and the
    /// routes of the view's web APIs (such as /body, whose answer is a StreamBody the console bridge cannot carry).
    /// </summary>
    public class ApeWebViewClient : WebViewClient
    {
        /// <summary>
        /// Prefix of relative URLs that are served from the app assets; its length is cut off to
        /// give the asset name.
        /// </summary>
        private const string AssetsPath = "/assets/";

        private WebView _view;
        private ApeWebChromeClient _chromeClient;

        public ApeWebViewClient(WebView view, ApeWebChromeClient chromeClient)
        {
            _view = view;
            _chromeClient = chromeClient;
        }

        public override WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request)
        {
            var url = request.Url?.ToString();
            // The check ignores case, so an upper-case host is still intercepted; a request with
            // no URL is left to the base handler.
            if (url == null || !url.StartsWith("http://private.ape/", StringComparison.OrdinalIgnoreCase))
            {
                return base.ShouldInterceptRequest(view, request);
            }

            var app = Container.Get<ApeAndriodApp>();
            var relativeUrl = app.ToRelativeUrl(url);

            if (relativeUrl.StartsWith(AssetsPath, StringComparison.OrdinalIgnoreCase))
            {
                // The query and fragment are dropped before the asset is opened, so
                // '/assets/app.js?v=2' gives the asset name 'app.js'.
                var assetName = relativeUrl.Substring(AssetsPath.Length).Split('?', '#')[0];
                // An extension the type map does not know yields null, which falls back to
                // application/octet-stream below.
                var mimeType = Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(Android.Webkit.MimeTypeMap.GetFileExtensionFromUrl(assetName));
                try
                {
                    return new WebResourceResponse(mimeType ?? "application/octet-stream", "UTF-8", MainActivity.Instance.Assets.Open(assetName));
                }
                catch (Java.IO.IOException)
                {
                    // A missing asset makes Assets.Open throw IOException, which becomes a
                    // plain-text 404 response.
                    return new WebResourceResponse("text/plain", "UTF-8", 404, "Not Found", null, new MemoryStream(Encoding.UTF8.GetBytes("404")));
                }
            }

            WebApiRequestMethod method;
            // Matching ignores case against the enum member names; a verb with no matching member
            // is treated as GET.
            if (!Enum.TryParse(request.Method, true, out method))
            {
                method = WebApiRequestMethod.Get;
            }

            var apiRequest = new WebApiRequest
            {
                Url = relativeUrl,
                Options = new WebApiRequestOptions { Method = method }
            };

            // ToList takes a snapshot of the API collection before the search, and the first match
            // in list order wins.
            var api = _chromeClient.WebApis?.ToList().FirstOrDefault(item => item.ShouldHandleUri(apiRequest));
            if (api == null)
            {
                return base.ShouldInterceptRequest(view, request);
            }

            WebApiResponse response;
            try
            {
                // Blocks on the handler's task because this override returns a response directly;
                // a null result becomes the shared not-found answer.
                response = api.Handle(apiRequest).Result ?? WebApiResponse.NotFoundDefault;
            }
            catch (Exception ex)
            {
                VelteVik.Common.Log.Exception(ex);
                // A handler failure is logged and turned into an exception response, so it is not
                // thrown into the WebView.
                response = WebApiResponse.Exception(ex);
            }

            Stream data;
            if (response.StreamBody is MemoryStream memoryStream)
            {
                // a shared answer (NotFoundDefault) keeps its stream for the next request
                data = new MemoryStream(memoryStream.ToArray());
            }
            else
            {
                // Order of precedence: a stream that is not a MemoryStream is passed through as it
                // is, then BinaryBody, then the Body text, then RejectMessage, and finally an
                // empty body.
                data = response.StreamBody
                    ?? new MemoryStream(response.BinaryBody ?? Encoding.UTF8.GetBytes(response.Body ?? response.RejectMessage ?? ""));
            }

            // The enum name of the status code is also used as the reason phrase.
            return new WebResourceResponse(response.MimeType, "UTF-8", (int)response.ResponseCode, response.ResponseCode.ToString(), null, data);
        }
    }
}

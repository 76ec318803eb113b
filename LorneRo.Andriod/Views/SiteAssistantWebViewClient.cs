/*
 * Handles navigation for a WebView on behalf of a SiteAssistantViewModel. Every URL load is
 * intercepted; loads whose authority equals the view model's ServerHost are passed to the view
 * model's OnLoadUrl, and the rest are dropped. Network and HTTP errors set _loadingFailed and
 * raise OnLoadFailed with a message. OnPageFinished raises OnLoadFinished only while no error has
 * been recorded, and since the flag is never cleared, no later finish is reported once any error
 * occurs.
 */
using Android.Net.Http;
using Android.Webkit;
using LorneRo.Shared.ViewModel;
using System;
using System.Net;

namespace LorneRo.Andriod.Views
{
    public class SiteAssistantWebViewClient : WebViewClient
    {
        bool _loadingFailed;
        WebView _view;
        SiteAssistantViewModel _viewModel;
        public Action<object, string> OnLoadFailed { get; set; }
        public Action<object, string> OnLoadFinished { get; set; }

        public SiteAssistantWebViewClient(WebView view, SiteAssistantViewModel viewModel)
        {
            _view = view;
            _viewModel = viewModel;
        }

        [Obsolete]
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            // The deprecated string overload and the request overload both convert to System.Uri
            // and share one check.
            return ShouldOverrideUrlLoadingShared(view, new Uri(url));
        }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            return ShouldOverrideUrlLoadingShared(view, new Uri(request.Url.ToString()));
        }

        bool ShouldOverrideUrlLoadingShared(WebView view, Uri uri)
        {
            if (uri.Authority == _viewModel.ServerHost)
            {
                _viewModel.OnLoadUrl(uri);
            }
            // Returns true for every URL, so the WebView never loads a page itself. Only
            // ServerHost URLs are acted on.
            return true;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            if (!_loadingFailed)
            {
                OnLoadFinished?.Invoke(this, url);
            }
            base.OnPageFinished(view, url);
        }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            _loadingFailed = true;
            OnLoadFailed?.Invoke(this, error.DescriptionFormatted.ToString());
            base.OnReceivedError(view, request, error);
        }

        public override void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse)
        {
            _loadingFailed = true;
            // For example, status 404 gives "404 NotFound". An undefined status such as 599 gives
            // "599 599", because converting an undefined value of HttpStatusCode to a string
            // yields its number.
            OnLoadFailed?.Invoke(this, $"{errorResponse.StatusCode} {DescriptionForStatusCode(errorResponse.StatusCode)}");
            base.OnReceivedHttpError(view, request, errorResponse);
        }

        public override void OnReceivedSslError(WebView view, SslErrorHandler handler, SslError error)
        {
            // SSL errors go only to the base handler. Unlike the other errors, they neither set
            // _loadingFailed nor raise OnLoadFailed.
            base.OnReceivedSslError(view, handler, error);
        }

        string DescriptionForStatusCode(int statusCode)
        {
            try
            {
                var httpStatus = (HttpStatusCode)statusCode;
                return httpStatus.ToString();
            }
            catch
            {
                return "";
            }
        }
    }
}

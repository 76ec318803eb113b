/*
 * Declares the contract for a web-view host. It holds the WebView it drives, receives host
 * notifications as a type name plus a string-keyed data dictionary, and keeps a list of console
 * messages.
 */
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using AndroidX.Fragment.App;
using Java.Interop;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using VelteVik.Common;
using LorneRo.Shared.ViewModel;
using Microsoft.AppCenter.Analytics;

namespace LorneRo.Andriod.Views
{
    public interface IWebView {
        WebView AssignedWebView { get; set; }
        void HandleHostNotification(string type, Dictionary<string, object> data);
        List<string> ConsoleMessages { get; set; }
    }
}

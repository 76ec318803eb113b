using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Webkit;

namespace LorneRo.Andriod.Views
{
    /// <summary>
    /// The site assistant's WebView (layout LayoutShell/activity_main, siteAssistantWebView).
    /// DisableGoButton asks the soft keyboard for a plain Enter key instead of its Go action.
    /// </summary>
    public class ApeWebView : WebView
    {
        public bool DisableGoButton { get; set; }

        public ApeWebView(Context context) : base(context)
        {
        }

        public ApeWebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ApeWebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

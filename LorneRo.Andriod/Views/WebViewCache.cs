/*
 * A process-wide static lookup from integer keys to ApeWebChromeClient instances.
 */
using System.Collections.Generic;
using Android.Webkit;
using Android.Widget;

namespace LorneRo.Andriod.Views
{
    public static class WebViewCache
    {
        public static Dictionary<int, ApeWebChromeClient> Clients = new Dictionary<int, ApeWebChromeClient>();
    }
}

// Plain stand-in of the Android host (no device, no rendering): the soft keyboard, animations and the
// small Android.Util / Android root members the app (001) uses.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    [Flags]
    public enum ShowFlags
    {
        None = 0,
        Implicit = 1,
        Forced = 2,
    }

    [Flags]
    public enum ImeAction
    {
        ImeNull = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
        Previous = 7,
        ImeMaskAction = 255,
    }

    [Flags]
    public enum ImeFlags
    {
        NoFullscreen = 0x2000000,
        NoEnterAction = 0x40000000,
    }

    public class EditorInfo : Java.Lang.Object
    {
        public ImeAction ImeOptions { get; set; }
    }

    public interface IInputConnection : IJavaObject { }

    // The soft keyboard takes the lower 40% of the window while shown
    public class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager() { }

        /// <summary>
        /// The flags argument is ignored here and the keyboard appears at once whenever the view
        /// has a window, at 2/5 of the display height (2340 * 2 / 5 = 936 px). Android instead
        /// passes the request and its flags to the input method service.
        /// </summary>
        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            var window = view.Window;
            if (window == null) return false;
            window.KeyboardHeight = window.Context.Resources.DisplayMetrics.HeightPixels * 2 / 5;
            return true;
        }

        /// <summary>
        /// The flags are ignored, so ImplicitOnly still hides a keyboard that ShowSoftInput put up,
        /// where Android leaves an explicitly shown keyboard in place for that flag. Here false
        /// means only an unknown token or a keyboard that is already hidden.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            var window = Window.ForToken(windowToken);
            if (window == null || window.KeyboardHeight == 0) return false;
            window.KeyboardHeight = 0;
            return true;
        }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object { }
}

namespace Android.Views.Accessibility
{
    public class AccessibilityEvent : Java.Lang.Object { }
}

namespace Android.Util
{
    [Register("android/util/AttributeSet", "", "Android.Util.IAttributeSetInvoker")]
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
    }

    // an attribute set handed over from Java: the stand-in's Java side holds no attributes
    internal sealed class IAttributeSetInvoker : Java.Lang.Object, IAttributeSet
    {
        public IAttributeSetInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public int AttributeCount => 0;
        public string GetAttributeName(int index) => throw new IndexOutOfRangeException();
        public string GetAttributeValue(int index) => throw new IndexOutOfRangeException();
        public string GetAttributeValue(string namespaceUri, string name) => null;
    }

    // The attributes of one element of a layout XML file
    internal class AttributeSet : Java.Lang.Object, IAttributeSet
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";
        public const string AppNs = "http://schemas.android.com/apk/res-auto";
        readonly XAttribute[] attributes;

        public AttributeSet(XElement element)
        {
            Element = element;
            attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
        }

        public XElement Element { get; }
        public int AttributeCount => attributes.Length;
        public string GetAttributeName(int index) => attributes[index].Name.LocalName;
        public string GetAttributeValue(int index) => attributes[index].Value;
        public string GetAttributeValue(string namespaceUri, string name) =>
            attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;

        // "match_parent", "wrap_content", "12dp", "12sp", "12px" or "@dimen/x" in pixels
        internal static int Dimension(Context context, IAttributeSet attrs, string name, int defaultValue)
        {
            var text = attrs?.GetAttributeValue(AndroidNs, name);
            if (text == null) return defaultValue;
            text = context.Resources.Resolve(text, "dimen");
            if (text == "match_parent" || text == "fill_parent") return -1;
            if (text == "wrap_content") return -2;
            var unit = new string(text.SkipWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            var number = float.Parse(text.Substring(0, text.Length - unit.Length), CultureInfo.InvariantCulture);
            var metrics = context.Resources.DisplayMetrics;
            return (int)Math.Round(unit switch
            {
                "dp" or "dip" => number * metrics.Density,
                "sp" => number * metrics.ScaledDensity,
                _ => number,
            });
        }
    }

    // The stand-in device's display: 1080 x 2340 px at 420 dpi
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 2.625f;
        public float ScaledDensity { get; set; } = 2.625f;
        public Android.Util.DisplayMetricsDensity DensityDpi { get; set; } = (DisplayMetricsDensity)420;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 2340;
        public float Xdpi { get; set; } = 420f;
        public float Ydpi { get; set; } = 420f;
    }

    public enum DisplayMetricsDensity
    {
        Low = 120,
        Medium = 160,
        Tv = 213,
        High = 240,
        Xhigh = 320,
        Xxhigh = 480,
        Xxxhigh = 640,
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5,
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
        {
            ComplexUnitType.Dip => value * metrics.Density,
            ComplexUnitType.Sp => value * metrics.ScaledDensity,
            ComplexUnitType.Pt => value * metrics.Xdpi / 72f,
            ComplexUnitType.In => value * metrics.Xdpi,
            ComplexUnitType.Mm => value * metrics.Xdpi / 25.4f,
            _ => value,
        };
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Content = 16908290;
            public const int Home = 16908332;
        }
    }

    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
            public const string Camera = "android.permission.CAMERA";
        }
    }
}

// Plain stand-in of the Android host (no device, no rendering): Google.Android.Material's
// NavigationView as the app (001) uses it. Its menu is read from the app's menu XML
// (app:menu="@menu/..."), its header from app:headerLayout; performing a menu item
// (Menu.PerformIdentifierAction) raises NavigationItemSelected.
using System;
using System.Xml.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.Navigation
{
    public class NavigationView : FrameLayout
    {
        readonly Menu menu;

        public NavigationView(Context context) : this(context, null) { }

        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            menu = new Menu(context, item =>
            {
                var args = new NavigationItemSelectedEventArgs(true, item);
                NavigationItemSelected?.Invoke(this, args);
                return NavigationItemSelected != null && args.Handled;
            });
            var menuRef = attrs?.GetAttributeValue(AttributeSet.AppNs, "menu");
            if (menuRef != null) menu.Inflate(XElement.Load(context.Resources.FilePath(context.Resources.IdOf(menuRef), "menu")));
            var header = attrs?.GetAttributeValue(AttributeSet.AppNs, "headerLayout");
            if (header != null) AddView(LayoutInflater.From(context).Inflate(context.Resources.IdOf(header), this, false));
        }

        protected NavigationView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IMenu Menu => menu;

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem) { Handled = handled; MenuItem = menuItem; }
            public bool Handled { get; set; }
            public IMenuItem MenuItem { get; }
        }
    }
}

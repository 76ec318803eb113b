// Plain stand-in of the Android host (no device, no rendering): an activity's window, the layout
// inflater that builds views from the app's layout XML, and menus (options menu, navigation menu).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x00000080,
        Fullscreen = 0x00000400,
        Secure = 0x00002000,
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        AdjustUnspecified = 0,
        AdjustResize = 16,
        AdjustPan = 32,
        AdjustNothing = 48,
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public WindowManagerFlags Flags { get; set; }
        public SoftInput SoftInputMode { get; set; }
    }

    public class Window : Java.Lang.Object
    {
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IBinder, Window> byToken = new System.Runtime.CompilerServices.ConditionalWeakTable<IBinder, Window>();
        bool traversalScheduled;
        int keyboardHeight;

        internal static Window ForToken(IBinder token) => token != null && byToken.TryGetValue(token, out var w) ? w : null;

        internal Window(Context context, ViewGroup contentFrame)
        {
            Context = context;
            Decor = new DecorFrame(context, this);
            ContentFrame = contentFrame;
            contentFrame.Id = Android.Resource.Id.Content;
            contentFrame.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            Decor.AddView(contentFrame);
            DecorView.DispatchAttachedToWindow();
            byToken.Add(Token, this);
        }

        public Context Context { get; }
        public View DecorView => Decor;
        internal DecorFrame Decor { get; }
        internal ViewGroup ContentFrame { get; }
        internal IBinder Token { get; } = new Android.OS.Binder();
        public WindowManagerLayoutParams Attributes { get; } = new WindowManagerLayoutParams();

        // height of the soft keyboard over the window (0 while hidden)
        internal int KeyboardHeight
        {
            get => keyboardHeight;
            set
            {
                if (keyboardHeight == value) return;
                keyboardHeight = value;
                ScheduleTraversal();
            }
        }

        /// <summary>
        /// Flags are only recorded in Attributes. Unlike Android, KeepScreenOn, Fullscreen and
        /// Secure change nothing in this stub, since there is no screen.
        /// </summary>
        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
        public void SetSoftInputMode(SoftInput mode) => Attributes.SoftInputMode = mode;

        // lays the tree out on the main thread, then tells the global-layout listeners
        internal void ScheduleTraversal()
        {
            if (traversalScheduled) return;
            traversalScheduled = true;
            Android.App.Application.SynchronizationContext.Post(_ =>
            {
                traversalScheduled = false;
                var metrics = Context.Resources.DisplayMetrics;
                // With AdjustResize the height loses the keyboard (2340 - 936 = 1404 px). With
                // AdjustPan the tree keeps the full height and nothing moves, whereas Android pans
                // the window so the focused view stays visible.
                var height = metrics.HeightPixels - (Attributes.SoftInputMode.HasFlag(SoftInput.AdjustResize) ? keyboardHeight : 0);
                DecorView.Layout(0, 0, metrics.WidthPixels, height);
                DecorView.ViewTreeObserver.DispatchOnGlobalLayout();
            }, null);
        }

        internal class DecorFrame : ViewGroup
        {
            public DecorFrame(Context context, Window window) : base(context) { Window = window; }
            internal override Window Window { get; }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        static readonly string[] ShortNamePackages = { "android.widget.", "android.views.", "android.webkit." };
        static Dictionary<string, Type> viewTypes;
        readonly Context context;

        internal LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var path = context.Resources.FilePath(resource, "layout");
            var element = XElement.Load(path);
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(element, root);
                return root;
            }
            var view = CreateView(element, root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        View CreateView(XElement element, ViewGroup parent)
        {
            if (element.Name.LocalName == "include")
            {
                var layout = (string)element.Attribute("layout");
                var included = XElement.Load(context.Resources.FilePath(context.Resources.IdOf(layout), "layout"));
                // Every android: attribute of the include tag is copied onto the included root,
                // not only the android:id, android:visibility and layout_ ones that Android
                // applies. An included file whose root is merge fails with InflateException here,
                // unlike Android, which adds that file's children to the parent.
                foreach (var a in element.Attributes().Where(a => a.Name.NamespaceName == AttributeSet.AndroidNs))
                    included.SetAttributeValue(a.Name, a.Value);
                element = included;
            }
            var attrs = new AttributeSet(element);
            var name = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
            var type = FindViewType(name) ?? throw new InflateException($"Binary XML file: Error inflating class {name}");
            var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) })
                ?? throw new InflateException($"Error inflating class {name}: no ({nameof(Context)}, {nameof(IAttributeSet)}) constructor");
            View view;
            try { view = (View)ctor.Invoke(new object[] { context, attrs }); }
            catch (TargetInvocationException e) { throw new InflateException($"Error inflating class {name}: {e.InnerException.Message}"); }
            // A view inflated with no parent still gets MarginLayoutParams read from its layout_
            // attributes. Android leaves such a root view without layout parameters.
            view.LayoutParameters = parent?.GenerateLayoutParams(attrs) ?? new ViewGroup.MarginLayoutParams(context, attrs);
            if (view is ViewGroup group) InflateChildren(element, group);
            return view;
        }

        void InflateChildren(XElement element, ViewGroup group)
        {
            // requestFocus tags are dropped without giving any view focus, where Android requests
            // focus for the enclosing view.
            foreach (var child in element.Elements().Where(e => e.Name.LocalName != "requestFocus"))
                group.AddView(CreateView(child, group));
        }

        // "LinearLayout", "androidx.drawerlayout.widget.DrawerLayout", "com.google.android.material.navigation.NavigationView"
        // or the app's own "LorneRo.Andriod.Views.LoginViewPager" (any case)
        internal static Type FindViewType(string name) => FindViewType(name, false);

        static Type FindViewType(string name, bool reloaded)
        {
            if (viewTypes == null)
            {
                var types = new Dictionary<string, Type>();
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
                {
                    Type[] all;
                    try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in all.Where(t => typeof(View).IsAssignableFrom(t) && t.FullName != null))
                        types.TryAdd(t.FullName.Replace('+', '.').ToLowerInvariant(), t);
                }
                viewTypes = types;
            }
            var key = name.ToLowerInvariant();
            if (key.StartsWith("com.google.", StringComparison.Ordinal)) key = key.Substring(4);
            if (key.StartsWith("android.view.", StringComparison.Ordinal)) key = "android.views." + key.Substring(13);
            var type = key.Contains('.')
                ? viewTypes.GetValueOrDefault(key)
                : ShortNamePackages.Select(p => viewTypes.GetValueOrDefault(p + key)).FirstOrDefault(t => t != null);
            if (type != null || reloaded) return type;
            // an assembly loaded since the types were listed may hold it
            viewTypes = null;
            return FindViewType(name, true);
        }
    }

    // ---- menus ----

    [Flags]
    public enum ShowAsAction
    {
        Never = 0,
        IfRoom = 1,
        Always = 2,
        WithText = 4,
        CollapseActionView = 8,
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        ISubMenu AddSubMenu(string title);
        ISubMenu AddSubMenu(int groupId, int itemId, int order, string title);
        void Clear();
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        void RemoveItem(int id);
        int Size();
        bool PerformIdentifierAction(int id, int flags);
    }

    public interface ISubMenu : IMenu
    {
        IMenuItem Item { get; }
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        string Title { get; }
        bool IsChecked { get; }
        bool IsCheckable { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool HasSubMenu { get; }
        ISubMenu SubMenu { get; }
        Drawable Icon { get; }
        View ActionView { get; }
        ShowAsAction ShowAsAction { get; }
        void SetShowAsAction(ShowAsAction actionEnum);
        IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetCheckable(bool checkable);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetTitle(string title);
        IMenuItem SetActionView(View view);
    }

    public interface IMenuItemOnMenuItemClickListener : IJavaObject
    {
        bool OnMenuItemClick(IMenuItem item);
    }

    // A menu whose items run their click listener, then the owner's callback (options item selected,
    // navigation item selected) when the host performs them
    internal class Menu : Java.Lang.Object, IMenu
    {
        readonly List<MenuItem> items = new List<MenuItem>();
        readonly Context context;
        readonly Func<IMenuItem, bool> onSelected;

        public Menu(Context context, Func<IMenuItem, bool> onSelected) { this.context = context; this.onSelected = onSelected; }

        public IMenuItem Add(string title) => Add(0, 0, 0, title);

        /// <summary>
        /// The order argument is ignored, so items stay in the order they were added, where Android
        /// sorts a menu by order.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(context, this, groupId, itemId, title);
            items.Add(item);
            return item;
        }

        public ISubMenu AddSubMenu(string title) => AddSubMenu(0, 0, 0, title);

        public ISubMenu AddSubMenu(int groupId, int itemId, int order, string title)
        {
            var item = (MenuItem)Add(groupId, itemId, order, title);
            item.Sub = new SubMenu(context, item, onSelected);
            return item.Sub;
        }

        public void Clear() => items.Clear();
        public IMenuItem FindItem(int id)
        {
            foreach (var item in items)
            {
                if (item.ItemId == id) return item;
                var found = item.Sub?.FindItem(id);
                if (found != null) return found;
            }
            return null;
        }
        public IMenuItem GetItem(int index) => items[index];
        public void RemoveItem(int id) => items.RemoveAll(i => i.ItemId == id);
        public int Size() => items.Count;

        public bool PerformIdentifierAction(int id, int flags) => FindItem(id) is MenuItem item && item.Invoke();

        internal bool Selected(IMenuItem item) => onSelected != null && onSelected(item);

        // <menu><item android:id android:title android:visible android:checkable><menu>...</menu></item><group>...</group></menu>
        internal void Inflate(XElement menu, int groupId = 0)
        {
            foreach (var e in menu.Elements())
            {
                var attrs = new AttributeSet(e);
                if (e.Name.LocalName == "group")
                {
                    Inflate(e, context.Resources.IdOf(attrs.GetAttributeValue(AttributeSet.AndroidNs, "id")));
                    continue;
                }
                if (e.Name.LocalName != "item") continue;
                var id = context.Resources.IdOf(attrs.GetAttributeValue(AttributeSet.AndroidNs, "id"));
                var title = context.Resources.Resolve(attrs.GetAttributeValue(AttributeSet.AndroidNs, "title"), "string");
                var sub = e.Elements().FirstOrDefault(c => c.Name.LocalName == "menu");
                var item = (MenuItem)(sub != null ? ((SubMenu)AddSubMenu(groupId, id, 0, title)).Item : Add(groupId, id, 0, title));
                if (attrs.GetAttributeValue(AttributeSet.AndroidNs, "visible") == "false") item.SetVisible(false);
                if (attrs.GetAttributeValue(AttributeSet.AndroidNs, "enabled") == "false") item.SetEnabled(false);
                if (attrs.GetAttributeValue(AttributeSet.AndroidNs, "checkable") == "true") item.SetCheckable(true);
                if (attrs.GetAttributeValue(AttributeSet.AndroidNs, "checked") == "true") item.SetChecked(true);
                if (sub != null) item.Sub.Inflate(sub);
            }
        }
    }

    internal class SubMenu : Menu, ISubMenu
    {
        public SubMenu(Context context, MenuItem item, Func<IMenuItem, bool> onSelected) : base(context, onSelected) { Item = item; }
        public IMenuItem Item { get; }
    }

    internal class MenuItem : Java.Lang.Object, IMenuItem
    {
        readonly Context context;
        readonly Menu menu;
        IMenuItemOnMenuItemClickListener clickListener;

        public MenuItem(Context context, Menu menu, int groupId, int itemId, string title)
        {
            this.context = context; this.menu = menu;
            GroupId = groupId; ItemId = itemId; Title = title;
        }

        internal SubMenu Sub { get; set; }

        public int ItemId { get; }
        public int GroupId { get; }
        public string Title { get; private set; }
        public bool IsChecked { get; private set; }
        public bool IsCheckable { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public bool HasSubMenu => Sub != null;
        public ISubMenu SubMenu => Sub;
        public Drawable Icon { get; private set; }
        public View ActionView { get; private set; }
        public ShowAsAction ShowAsAction { get; private set; }

        public void SetShowAsAction(ShowAsAction actionEnum) => ShowAsAction = actionEnum;
        public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener listener) { clickListener = listener; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetIcon(int iconRes) { Icon = context.GetDrawable(iconRes); return this; }
        public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
        public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }
        public IMenuItem SetCheckable(bool checkable) { IsCheckable = checkable; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetTitle(string title) { Title = title; return this; }
        public IMenuItem SetActionView(View view) { ActionView = view; return this; }

        // what tapping the item does: its own listener first, then the menu's owner
        internal bool Invoke()
        {
            if (!IsEnabled || !IsVisible) return false;
            if (clickListener != null && clickListener.OnMenuItemClick(this)) return true;
            if (HasSubMenu) return true;
            return menu.Selected(this);
        }

        public override string ToString() => Title;
    }
}

// Plain stand-in of the Android host (no device, no rendering): the AndroidX libraries as the app
// (001) uses them: AppCompat (activity, action bar, toolbar, drawer toggle), DrawerLayout, ViewPager
// with its adapters, support fragments, FileProvider and Custom Tabs. Drawers open and close and
// pagers change page when asked, telling their listeners as the real ones do.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.DrawerLayout.Widget;

namespace AndroidX.AppCompat.App
{
    [Register("androidx/appcompat/app/AppCompatActivity", DoNotGenerateAcw = true)]
    public class AppCompatActivity : Activity
    {
        ActionBar actionBar;
        AndroidX.Fragment.App.FragmentManager supportFragmentManager;

        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        protected override ViewGroup CreateContentFrame() => new AndroidX.AppCompat.Widget.ContentFrameLayout(this);

        public ActionBar SupportActionBar => actionBar;
        public AndroidX.Fragment.App.FragmentManager SupportFragmentManager => supportFragmentManager ??= new AndroidX.Fragment.App.FragmentManager(this);

        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) =>
            actionBar = toolbar == null ? null : new ActionBar(this, toolbar);

        internal override void OnOptionsMenuShown(IMenu menu) => actionBar?.Toolbar.ShowActionItems(menu);
    }

    // The action bar shown by the toolbar: its title is the toolbar's title
    public class ActionBar : Java.Lang.Object
    {
        readonly Context context;
        readonly AndroidX.AppCompat.Widget.Toolbar toolbar;

        internal ActionBar(Context context, AndroidX.AppCompat.Widget.Toolbar toolbar) { this.context = context; this.toolbar = toolbar; }

        internal AndroidX.AppCompat.Widget.Toolbar Toolbar => toolbar;

        public string Title
        {
            get => toolbar.Title;
            set => toolbar.Title = value;
        }

        public void SetTitle(int resId) => Title = context.GetString(resId);
    }

    public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {
        readonly Activity activity;
        readonly DrawerLayout.Widget.DrawerLayout drawerLayout;
        readonly AndroidX.AppCompat.Widget.Toolbar toolbar;
        readonly int openDescription, closeDescription;

        /// <summary>
        /// Unlike AndroidX, whose toggle built with a toolbar sets the toolbar's navigation click
        /// listener to open and close the drawer, this one sets no listener, so
        /// PerformNavigationClick does nothing unless the app sets one itself.
        /// </summary>
        public ActionBarDrawerToggle(Activity activity, DrawerLayout.Widget.DrawerLayout drawerLayout, AndroidX.AppCompat.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            this.activity = activity;
            this.drawerLayout = drawerLayout;
            this.toolbar = toolbar;
            openDescription = openDrawerContentDescRes;
            closeDescription = closeDrawerContentDescRes;
        }

        public bool DrawerIndicatorEnabled { get; set; } = true;
        public int HomeAsUpIndicator { get; private set; }
        public float Position { get; private set; }

        public void SetHomeAsUpIndicator(int resId) => HomeAsUpIndicator = resId;

        // the navigation button's description follows the drawer's state
        public void SyncState()
        {
            Position = drawerLayout.IsDrawerOpen((int)GravityFlags.Start) ? 1 : 0;
            if (toolbar != null) toolbar.NavigationContentDescription = activity.GetString(Position == 1 ? closeDescription : openDescription);
        }

        public void OnDrawerOpened(View drawerView) => SyncState();
        public void OnDrawerClosed(View drawerView) => SyncState();
        public void OnDrawerSlide(View drawerView, float slideOffset) => Position = slideOffset;
        public void OnDrawerStateChanged(int newState) { }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        View.IOnClickListener navigationListener;

        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Title = context.Resources.Resolve(attrs?.GetAttributeValue(AttributeSet.AppNs, "title"), "string");
        }
        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Title { get; set; }
        public string NavigationContentDescription { get; set; }

        public void SetNavigationOnClickListener(View.IOnClickListener listener) => navigationListener = listener;

        readonly List<View> actionItems = new List<View>();

        // the menu's items shown as actions (Always / IfRoom), each a view with the item's id, as ActionMenuItemView
        internal void ShowActionItems(IMenu menu)
        {
            actionItems.ForEach(RemoveView);
            actionItems.Clear();
            for (var i = 0; menu != null && i < menu.Size(); i++)
            {
                var item = menu.GetItem(i);
                if (!item.IsVisible || (item.ShowAsAction & (ShowAsAction.Always | ShowAsAction.IfRoom)) == 0) continue;
                var view = new TextView(Context) { Id = item.ItemId, Text = item.Title, Enabled = item.IsEnabled };
                view.Click += (s, e) => ((Android.Views.MenuItem)item).Invoke();
                actionItems.Add(view);
                AddView(view);
            }
        }

        // host side: the user taps the navigation (hamburger/back) button
        public bool PerformNavigationClick()
        {
            if (navigationListener == null) return false;
            navigationListener.OnClick(this);
            return true;
        }
    }

    public class ContentFrameLayout : FrameLayout
    {
        public ContentFrameLayout(Context context) : base(context) { }
        public ContentFrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ContentFrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public const int LockModeUnlocked = 0;
        public const int LockModeLockedClosed = 1;
        public const int LockModeLockedOpen = 2;

        readonly List<IDrawerListener> listeners = new List<IDrawerListener>();
        readonly HashSet<int> open = new HashSet<int>();

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int LockMode { get; private set; }

        public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;
        public event EventHandler<DrawerClosedEventArgs> DrawerClosed;
        public event EventHandler<DrawerSlideEventArgs> DrawerSlide;

        public void AddDrawerListener(IDrawerListener listener) => listeners.Add(listener);
        public void RemoveDrawerListener(IDrawerListener listener) => listeners.Remove(listener);

        /// <summary>
        /// Only locked-closed acts on the drawers here; AndroidX also opens the drawer for
        /// LockModeLockedOpen, which this stub just records.
        /// </summary>
        public void SetDrawerLockMode(int lockMode)
        {
            LockMode = lockMode;
            if (lockMode == LockModeLockedClosed) CloseDrawers();
        }

        // the drawer is the child whose layout_gravity is start (or the last child)
        View Drawer => Children.LastOrDefault();

        static int Side(int gravity) => (gravity & (int)GravityFlags.Start) == (int)GravityFlags.Start || gravity == (int)GravityFlags.Left ? (int)GravityFlags.Start : (int)GravityFlags.End;

        public bool IsDrawerOpen(int drawerGravity) => open.Contains(Side(drawerGravity));

        public void OpenDrawer(int gravity)
        {
            // A drawer locked closed ignores OpenDrawer here, unlike AndroidX, where the lock only
            // stops the user and openDrawer still opens it; AndroidX also throws when no child has
            // the given gravity, which this stub never checks.
            if (LockMode == LockModeLockedClosed || !open.Add(Side(gravity))) return;
            var drawer = Drawer;
            // There is no animation: listeners get a single slide at the end offset and
            // OnDrawerStateChanged is never called, unlike AndroidX, which reports many offsets
            // and the dragging, settling and idle states.
            foreach (var l in listeners.ToList()) l.OnDrawerSlide(drawer, 1f);
            DrawerSlide?.Invoke(this, new DrawerSlideEventArgs(drawer, 1f));
            foreach (var l in listeners.ToList()) l.OnDrawerOpened(drawer);
            DrawerOpened?.Invoke(this, new DrawerOpenedEventArgs(drawer));
        }

        public void CloseDrawer(int gravity)
        {
            if (!open.Remove(Side(gravity))) return;
            var drawer = Drawer;
            foreach (var l in listeners.ToList()) l.OnDrawerSlide(drawer, 0f);
            DrawerSlide?.Invoke(this, new DrawerSlideEventArgs(drawer, 0f));
            foreach (var l in listeners.ToList()) l.OnDrawerClosed(drawer);
            DrawerClosed?.Invoke(this, new DrawerClosedEventArgs(drawer));
        }

        public void CloseDrawers()
        {
            foreach (var side in open.ToList()) CloseDrawer(side);
        }

        public interface IDrawerListener : IJavaObject
        {
            void OnDrawerClosed(View drawerView);
            void OnDrawerOpened(View drawerView);
            void OnDrawerSlide(View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }

        public class DrawerOpenedEventArgs : EventArgs
        {
            public DrawerOpenedEventArgs(View drawerView) { DrawerView = drawerView; }
            public View DrawerView { get; }
        }

        public class DrawerClosedEventArgs : EventArgs
        {
            public DrawerClosedEventArgs(View drawerView) { DrawerView = drawerView; }
            public View DrawerView { get; }
        }

        public class DrawerSlideEventArgs : EventArgs
        {
            public DrawerSlideEventArgs(View drawerView, float slideOffset) { DrawerView = drawerView; SlideOffset = slideOffset; }
            public View DrawerView { get; }
            public float SlideOffset { get; }
        }
    }
}

namespace AndroidX.Core.Content
{
    // content://<authority>/files/<path> uris for the app's files, readable through the ContentResolver
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            var path = file.AbsolutePath;
            // Every segment of the absolute path goes under a fixed files segment, unlike
            // AndroidX, which maps the file through the provider's configured paths and throws for
            // a file outside them.
            var uri = Android.Net.Uri.Parse("content://" + authority + "/files" + string.Concat(path.Split('/').Where(s => s.Length > 0).Select(s => "/" + System.Uri.EscapeDataString(s))));
            ContentResolver.RegisterContent(uri, path);
            return uri;
        }
    }
}

namespace AndroidX.Fragment.App
{
    [Register("androidx/fragment/app/Fragment", DoNotGenerateAcw = true)]
    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Bundle Arguments { get; set; }
        public View View { get; internal set; }
        public Android.App.Activity Activity { get; internal set; }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(Android.App.Activity activity) { Activity = activity; }
        internal Android.App.Activity Activity { get; }
        public IList<Fragment> Fragments { get; } = new List<Fragment>();
    }

    // Each page is a fragment: its view is created and added to the pager when the page is made
    public abstract class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        readonly FragmentManager fm;

        protected FragmentPagerAdapter(FragmentManager fm) { this.fm = fm; }

        public abstract Fragment GetItem(int position);

        /// <summary>
        /// GetItem is called each time the page is made and the fragment goes straight into the
        /// list, unlike AndroidX, which first looks the fragment up by tag in the manager, reuses
        /// it if found, and adds it through a fragment transaction.
        /// </summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            fragment.Activity = fm.Activity;
            fm.Fragments.Add(fragment);
            fragment.View = fragment.OnCreateView(LayoutInflater.From(container.Context), container, null);
            if (fragment.View != null) container.AddView(fragment.View);
            return fragment;
        }

        /// <summary>
        /// The fragment leaves the manager's list here; AndroidX's FragmentPagerAdapter only
        /// detaches it, so it stays in the manager.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj)
        {
            var fragment = (Fragment)obj;
            fm.Fragments.Remove(fragment);
            if (fragment.View != null) container.RemoveView(fragment.View);
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object obj) => ((Fragment)obj).View == view;
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        internal event Action Changed;

        public abstract int Count { get; }
        public abstract bool IsViewFromObject(View view, Java.Lang.Object obj);
        public virtual int GetItemPosition(Java.Lang.Object obj) => PositionUnchanged;
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new Java.Lang.UnsupportedOperationException("Required method instantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj) => throw new Java.Lang.UnsupportedOperationException("Required method destroyItem was not overridden");

        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    // Keeps the pages within OffscreenPageLimit of the current one made, and tells its listeners
    // when the page changes
    public class ViewPager : ViewGroup
    {
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        readonly List<(int Position, Java.Lang.Object Object)> items = new List<(int, Java.Lang.Object)>();
        PagerAdapter adapter;
        int currentItem;
        int offscreenPageLimit = 1;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.Changed -= DataSetChanged;
                    foreach (var (position, obj) in items) adapter.DestroyItem(this, position, obj);
                    items.Clear();
                }
                adapter = value;
                currentItem = 0;
                if (adapter == null) return;
                adapter.Changed += DataSetChanged;
                Populate();
            }
        }

        public int CurrentItem
        {
            get => currentItem;
            set => SetCurrentItem(value, true);
        }

        public int OffscreenPageLimit
        {
            get => offscreenPageLimit;
            set
            {
                offscreenPageLimit = Math.Max(1, value);
                Populate();
            }
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);
        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => listeners.Remove(listener);

        /// <summary>
        /// smoothScroll is ignored and the page changes at once, so OnPageScrollStateChanged is
        /// never called, unlike AndroidX, which reports the dragging, settling and idle states
        /// during a smooth scroll.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count <= 0) return;
            item = Math.Max(0, Math.Min(item, adapter.Count - 1));
            var changed = item != currentItem;
            currentItem = item;
            Populate();
            foreach (var l in listeners.ToList()) l.OnPageScrolled(item, 0f, 0);
            if (changed) foreach (var l in listeners.ToList()) l.OnPageSelected(item);
        }

        void DataSetChanged()
        {
            for (var i = items.Count - 1; i >= 0; i--)
            {
                var newPosition = adapter.GetItemPosition(items[i].Object);
                if (newPosition == PagerAdapter.PositionUnchanged) continue;
                if (newPosition == PagerAdapter.PositionNone)
                {
                    adapter.DestroyItem(this, items[i].Position, items[i].Object);
                    items.RemoveAt(i);
                }
                else items[i] = (newPosition, items[i].Object);
            }
            var count = adapter.Count;
            if (count <= 0) return; // as Android: an empty pager keeps its current item and selects no page
            var item = Math.Max(0, Math.Min(currentItem, count - 1));
            var changed = item != currentItem;
            currentItem = item;
            Populate();
            if (changed) foreach (var l in listeners.ToList()) l.OnPageSelected(item);
        }

        void Populate()
        {
            if (adapter == null) return;
            var count = adapter.Count;
            int first = Math.Max(0, currentItem - offscreenPageLimit), last = Math.Min(count - 1, currentItem + offscreenPageLimit);
            foreach (var stale in items.Where(i => i.Position < first || i.Position > last).ToList())
            {
                adapter.DestroyItem(this, stale.Position, stale.Object);
                items.Remove(stale);
            }
            for (var p = first; p <= last; p++)
                if (!items.Any(i => i.Position == p)) items.Add((p, adapter.InstantiateItem(this, p)));
        }

        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        public class SimpleOnPageChangeListener : Java.Lang.Object, IOnPageChangeListener
        {
            public virtual void OnPageScrollStateChanged(int state) { }
            public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }
            public virtual void OnPageSelected(int position) { }
        }
    }
}

namespace AndroidX.Browser.CustomTabs
{
    public class CustomTabsClient : Java.Lang.Object
    {
        internal CustomTabsClient() { }
        public bool WarmedUp { get; private set; }
        /// <summary>
        /// Always answers true here; AndroidX returns what the browser's service answers.
        /// </summary>
        public bool Warmup(long flags) => WarmedUp = true;
    }

    public class CustomTabsIntent : Java.Lang.Object { }

    public delegate void CustomTabsServiceConnectedDelegate(ComponentName name, CustomTabsClient client);

    // Xamarin's helper: binds the browser's Custom Tabs service and opens urls in it
    public class CustomTabsActivityManager
    {
        readonly Activity activity;

        public CustomTabsActivityManager(Activity activity) { this.activity = activity; }

        public CustomTabsClient Client { get; private set; }

        public event CustomTabsServiceConnectedDelegate CustomTabsServiceConnected;

        public bool BindService(string packageName = null)
        {
            var package = packageName ?? activity.PackageManager.QueryIntentActivities(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://")), 0)
                .Select(r => r.ActivityInfo.PackageName).FirstOrDefault();
            if (package == null) return false;
            Client = new CustomTabsClient();
            var name = new ComponentName(package, "CustomTabsService");
            Android.App.Application.SynchronizationContext.Post(_ => CustomTabsServiceConnected?.Invoke(name, Client), null);
            return true;
        }

        public bool Warmup(long flags) => Client?.Warmup(flags) ?? false;

        /// <summary>
        /// The Custom Tabs intent is ignored and a plain view intent is started, unlike a real
        /// Custom Tabs launch, which carries that intent's extras.
        /// </summary>
        public void LaunchUrl(string url, CustomTabsIntent customTabsIntent = null) =>
            activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
    }
}

// Plain stand-in of the Android host (no device, no rendering): Android.Widget as the app (001) uses it.
// Text views keep their text (from the layout XML or set by code) and tell their watchers when it
// changes; lists, popups and toasts keep what they show so the host can read and drive them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        Toast(string text, ToastLength duration) { Text = text; Duration = duration; }

        public string Text { get; }
        public ToastLength Duration { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text, duration);

        public void Show()
        {
            // Android draws the toast on screen for a while, but this stub only adds its text to a
            // shared list, under a lock, for the host to read.
            lock (Android.App.Instrumentation.ShownToasts) Android.App.Instrumentation.ShownToasts.Add(Text);
        }
    }

    [Register("android/widget/FrameLayout", DoNotGenerateAcw = true)]
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs?.GetAttributeValue(AttributeSet.AndroidNs, "orientation") == "vertical") Orientation = Orientation.Vertical;
        }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Orientation Orientation { get; set; }

        internal override bool StacksChildren(bool horizontal) => horizontal == (Orientation == Orientation.Horizontal);

        protected internal override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
    }

    public enum LayoutRules
    {
        LeftOf = 0,
        RightOf = 1,
        Above = 2,
        Below = 3,
        AlignParentBottom = 12,
        CenterInParent = 13,
        CenterHorizontal = 14,
        CenterVertical = 15,
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected internal override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            readonly HashSet<LayoutRules> rules = new HashSet<LayoutRules>();

            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
                if (source is LayoutParams r) rules.UnionWith(r.rules);
            }
            /// <summary>
            /// Android reads every layout rule from the XML, but this stub reads only
            /// layout_centerInParent and layout_alignParentBottom and keeps any other rule
            /// attribute out of the set.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (attrs?.GetAttributeValue(AttributeSet.AndroidNs, "layout_centerInParent") == "true") rules.Add(LayoutRules.CenterInParent);
                if (attrs?.GetAttributeValue(AttributeSet.AndroidNs, "layout_alignParentBottom") == "true") rules.Add(LayoutRules.AlignParentBottom);
            }

            public IReadOnlyCollection<LayoutRules> Rules => rules;
            public void AddRule(LayoutRules verb) => rules.Add(verb);
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class TextView : View
    {
        string text = "";
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { ApplyText(attrs); }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { ApplyText(attrs); }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { ApplyText(attrs); }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Android reads many text attributes from the layout, such as color, size and maxLines,
        /// but this stub reads only text and hint and leaves the other properties at their
        /// defaults.
        /// </summary>
        void ApplyText(IAttributeSet attrs)
        {
            if (attrs == null) return;
            text = Context.Resources.Resolve(attrs.GetAttributeValue(AttributeSet.AndroidNs, "text"), "string") ?? "";
            Hint = Context.Resources.Resolve(attrs.GetAttributeValue(AttributeSet.AndroidNs, "hint"), "string") ?? "";
        }

        public string Text
        {
            get => text;
            set
            {
                var old = text;
                var now = value ?? "";
                foreach (var w in watchers.ToList()) w.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, now.Length);
                text = now;
                var args = new TextChangedEventArgs(new Java.Lang.String(now), 0, old.Length, now.Length);
                foreach (var w in watchers.ToList()) w.OnTextChanged(args.Text, 0, old.Length, now.Length);
                TextChanged?.Invoke(this, args);
                var editable = new Editable(now);
                foreach (var w in watchers.ToList()) w.AfterTextChanged(editable);
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
                if (old.Length != now.Length) RequestLayout();
            }
        }

        public string Hint { get; set; } = "";
        public Color CurrentTextColor { get; private set; } = Color.Black;
        public float TextSize { get; private set; } = 14f;
        public int MaxLines { get; private set; } = int.MaxValue;
        public PaintFlags PaintFlags { get; set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);
        public void RemoveTextChangedListener(ITextWatcher watcher) => watchers.Remove(watcher);

        public void SetTextColor(Color color) => CurrentTextColor = color;
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, Context.Resources.DisplayMetrics);
        public void SetMaxLines(int maxLines) => MaxLines = maxLines;

        /// <summary>
        /// Android measures text with its font, but this stub counts a fixed 24 pixels per
        /// character across and 48 per line down; for example, "ab\ncd" gives 120 across and 96
        /// down.
        /// </summary>
        internal override int ContentSize(bool horizontal) =>
            base.ContentSize(horizontal) + (text.Length == 0 ? 0 : horizontal ? text.Length * 24 : Math.Min(MaxLines, text.Split('\n').Length) * 48);
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var src = attrs?.GetAttributeValue(AttributeSet.AndroidNs, "src");
            if (src != null && src.StartsWith("@drawable/", StringComparison.Ordinal)) ImageResource = Context.Resources.IdOf(src);
        }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ImageResource { get; private set; }
        public void SetImageResource(int resId) => ImageResource = resId;
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class PopupWindow : Java.Lang.Object
    {
        readonly Context context;

        public PopupWindow(Context context) { this.context = context; }

        public bool Focusable { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public float Elevation { get; set; }
        public View ContentView { get; set; }
        public Drawable Background { get; private set; }
        public bool IsShowing { get; private set; }
        public View Anchor { get; private set; }

        public event EventHandler DismissEvent;

        public void SetBackgroundDrawable(Drawable background) => Background = background;

        // the room below (or above) the anchor on the display, less the keyboard
        public int GetMaxAvailableHeight(View anchor, int yOffset, bool ignoreBottomDecorations)
        {
            // Android places the anchor by its position on screen and uses
            // ignoreBottomDecorations, but this stub ignores that flag and takes the anchor's top
            // from GetY.
            var frame = new Rect();
            anchor.GetWindowVisibleDisplayFrame(frame);
            var anchorTop = (int)anchor.GetY();
            var below = frame.Bottom - (anchorTop + anchor.Height) - yOffset;
            var above = anchorTop - frame.Top + yOffset;
            return Math.Max(below, above);
        }

        // shown, it is a window over the activity, as a dialog is: the host sees and taps its content
        Android.App.Dialog window;

        /// <summary>
        /// Android places the popup below the anchor using xoff, yoff and gravity, but this stub
        /// ignores those three and opens the content in a dialog instead.
        /// </summary>
        public void ShowAsDropDown(View anchor, int xoff, int yoff, GravityFlags gravity)
        {
            Anchor = anchor;
            IsShowing = true;
            window = new Android.App.Dialog(context);
            window.SetContentView(ContentView);
            window.DismissEvent += (s, e) => Dismiss();
            window.Show();
            if (ContentView != null)
            {
                ContentView.Measure(View.MeasureSpec.MakeMeasureSpec(Width, Width >= 0 ? MeasureSpecMode.Exactly : MeasureSpecMode.Unspecified), 0);
                ContentView.Layout(0, 0, ContentView.MeasuredWidth, Height >= 0 ? Height : ContentView.MeasuredHeight);
            }
        }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            window?.Dismiss();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Update(int width, int height)
        {
            Width = width;
            Height = height;
            ContentView?.Layout(0, 0, width >= 0 ? width : ContentView.Width, height >= 0 ? height : ContentView.Height);
        }
    }

    public class SearchView : LinearLayout
    {
        string query = "";

        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SearchView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Query => query;

        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;

        /// <summary>
        /// Android submits the query when submit is true, but this stub ignores submit and only
        /// raises QueryTextChange.
        /// </summary>
        public void SetQuery(string text, bool submit)
        {
            query = text ?? "";
            QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(true, query));
        }

        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; }
            public bool Handled { get; set; }
            public string NewText { get; }
        }
    }

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public interface IFilterable : IJavaObject
    {
        Filter Filter { get; }
    }

    [Register("android/widget/AdapterView", DoNotGenerateAcw = true)]
    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        [Register("android/widget/AdapterView$OnItemClickListener", "", "Android.Widget.AdapterView/IOnItemClickListenerInvoker")]
        public interface IOnItemClickListener : IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public class ListView : AdapterView
    {
        IListAdapter adapter;

        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IListAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter old) old.Changed -= Refill;
                adapter = value;
                if (adapter is BaseAdapter now) now.Changed += Refill;
                Refill();
            }
        }

        // one row view per adapter item
        void Refill()
        {
            // Android builds only the visible rows and reuses old ones, but this stub drops every
            // row and builds one per item with no view to reuse.
            RemoveAllViews();
            if (adapter == null) return;
            for (var i = 0; i < adapter.Count; i++) AddView(adapter.GetView(i, null, this));
        }
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        internal event Action Changed;

        public abstract int Count { get; }
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    // Shows each item's ToString() in a row inflated from the given layout (its first TextView)
    public class ArrayAdapter<T> : BaseAdapter, IFilterable
    {
        readonly IList<T> source;
        List<T> shown;
        readonly Context context;
        readonly int resource;
        Filter filter;

        public ArrayAdapter(Context context, int resource, IList<T> objects)
        {
            this.context = context;
            this.resource = resource;
            source = objects;
            shown = objects.ToList();
        }

        public Context Context => context;
        public override int Count => shown.Count;
        public T GetItem(int position) => shown[position];
        public int GetPosition(T item) => shown.IndexOf(item);

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false);
            // Android's ArrayAdapter throws when the row from the resource is not itself a
            // TextView, but this stub takes the first TextView among its descendants and, if there
            // is none, leaves the row unchanged.
            var text = view as TextView ?? ((view as ViewGroup)?.SelfAndDescendants().OfType<TextView>().FirstOrDefault());
            if (text != null) text.Text = GetItem(position)?.ToString();
            return view;
        }

        public Filter Filter => filter ??= new Filter(prefix =>
        {
            var p = (prefix ?? "").ToLowerInvariant();
            shown = p.Length == 0 ? source.ToList() : source.Where(item =>
            {
                var value = (item?.ToString() ?? "").ToLowerInvariant();
                return value.StartsWith(p, StringComparison.Ordinal) || value.Split(' ').Any(word => word.StartsWith(p, StringComparison.Ordinal));
            }).ToList();
            NotifyDataSetChanged();
        });
    }

    public class Filter : Java.Lang.Object
    {
        readonly Action<string> apply;
        internal Filter(Action<string> apply) { this.apply = apply; }

        /// <summary>
        /// Android runs the filter on a worker thread and publishes the results later, but this
        /// stub runs it at once on the calling thread.
        /// </summary>
        public void InvokeFilter(string constraint) => apply(constraint);
    }
}

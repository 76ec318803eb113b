// Plain stand-in of the Android host (no device, no rendering): views as the app (001) uses them.
// A view tree with ids, parents, children, visibility, layout parameters and focus; events fire
// when the host raises them (PerformClick, DispatchTouchEvent) or when the tree changes (attach,
// layout). Sizes come from a simple layout pass over the display size; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum LayerType
    {
        None = 0,
        Software = 1,
        Hardware = 2,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Center = 17,
        Top = 48,
        Bottom = 80,
        Start = 8388611,
        End = 8388613,
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1073741824,
        AtMost = -2147483648,
    }

    [Register("android/view/View", DoNotGenerateAcw = true)]
    public class View : Java.Lang.Object
    {
        ViewStates visibility = ViewStates.Visible;
        ViewGroup.LayoutParams layoutParameters;
        ViewTreeObserver treeObserver;
        IOnClickListener clickListener;
        int left, top, right, bottom;
        bool focused;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { ApplyAttributes(attrs); }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Context = Android.App.Application.Context; }

        // android:id, android:visibility, android:enabled, android:layout_* from the layout XML
        void ApplyAttributes(IAttributeSet attrs)
        {
            if (attrs == null) return;
            var id = attrs.GetAttributeValue(AttributeSet.AndroidNs, "id");
            if (id != null) Id = Context.Resources.IdOf(id);
            switch (attrs.GetAttributeValue(AttributeSet.AndroidNs, "visibility"))
            {
                case "invisible": visibility = ViewStates.Invisible; break;
                case "gone": visibility = ViewStates.Gone; break;
            }
            if (attrs.GetAttributeValue(AttributeSet.AndroidNs, "enabled") == "false") Enabled = false;
            var tag = attrs.GetAttributeValue(AttributeSet.AndroidNs, "tag");
            if (tag != null) Tag = new Java.Lang.String(tag);
        }

        public Context Context { get; }
        public int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public IViewParent Parent { get; internal set; }
        public bool IsAttachedToWindow { get; private set; }
        public Android.Views.Animations.Animation Animation { get; set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float Alpha { get; set; } = 1f;
        public bool IsFocused => focused;
        public bool Focusable { get; set; } = true;
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public Color BackgroundColor { get; private set; }
        public LayerType LayerType { get; private set; }

        public ViewStates Visibility
        {
            get => visibility;
            set
            {
                if (visibility == value) return;
                visibility = value;
                RequestLayout();
            }
        }

        public ViewGroup.LayoutParams LayoutParameters
        {
            get => layoutParameters;
            set
            {
                layoutParameters = value;
                RequestLayout();
            }
        }

        public int Left => left;
        public int Top => top;
        public int Right => right;
        public int Bottom => bottom;
        public int Width => right - left;
        public int Height => bottom - top;
        public int MeasuredWidth { get; protected set; }
        public int MeasuredHeight { get; protected set; }

        public float GetX() => left + TranslationX;
        public float GetY() => top + TranslationY;

        public View RootView
        {
            get
            {
                var v = this;
                while (v.Parent is View p) v = p;
                return v;
            }
        }

        public ViewTreeObserver ViewTreeObserver => RootView == this ? (treeObserver ??= new ViewTreeObserver()) : RootView.ViewTreeObserver;

        public Android.OS.IBinder WindowToken => IsAttachedToWindow ? (RootView as Window.DecorFrame)?.Window.Token : null;

        internal virtual Window Window => (RootView as Window.DecorFrame)?.Window;

        public event EventHandler Click;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;
        public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;
        public event EventHandler<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow;

        public void SetOnClickListener(IOnClickListener listener) => clickListener = listener;

        public bool PerformClick()
        {
            var handled = clickListener != null || Click != null;
            clickListener?.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
            return handled;
        }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled) return true;
            }
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled) return false;
            // Only an Up event with a click handler counts here, and Down is never consumed; on
            // Android a clickable view consumes every event of the gesture and clicks only if the
            // press began on it.
            if (e.Action == MotionEventActions.Up && (clickListener != null || Click != null)) return PerformClick();
            return false;
        }

        public View FindViewById(int id) => id == -1 ? null : FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        internal virtual IEnumerable<View> SelfAndDescendants() { yield return this; }

        public View FindFocus() => SelfAndDescendants().FirstOrDefault(v => v.focused);

        public bool RequestFocus()
        {
            // Focusable starts true on every view here and touch mode plays no part; on Android a
            // plain view is by default focusable only when it is clickable.
            if (!Focusable || visibility != ViewStates.Visible || !Enabled) return false;
            foreach (var v in RootView.SelfAndDescendants()) v.focused = false;
            focused = true;
            return true;
        }

        public void ClearFocus() => focused = false;

        public void BringToFront()
        {
            if (Parent is ViewGroup g) g.MoveToFront(this);
        }

        public void SetBackgroundColor(Color color) => BackgroundColor = color;
        /// <summary>
        /// Padding changes do not request a new layout here, unlike Android.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void SetLayerType(LayerType layerType, Paint paint) => LayerType = layerType;

        /// <summary>
        /// Each call makes a new animator, whereas Android keeps one animator per view and returns
        /// it every time.
        /// </summary>
        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            var window = Window;
            var metrics = Context.Resources.DisplayMetrics;
            outRect.Set(0, 0, metrics.WidthPixels, metrics.HeightPixels - (window?.KeyboardHeight ?? 0));
        }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            MeasuredWidth = Size(widthMeasureSpec, true);
            MeasuredHeight = Size(heightMeasureSpec, false);
        }

        int Size(int spec, bool horizontal)
        {
            var mode = MeasureSpec.GetMode(spec);
            var size = MeasureSpec.GetSize(spec);
            if (mode == MeasureSpecMode.Exactly) return size;
            var wanted = ContentSize(horizontal);
            return mode == MeasureSpecMode.AtMost ? Math.Min(size, wanted) : wanted;
        }

        // the size the content asks for when wrapped (no fonts here: one line of text is 48 px high)
        internal virtual int ContentSize(bool horizontal) => horizontal ? PaddingLeft + PaddingRight : PaddingTop + PaddingBottom;

        public void Layout(int l, int t, int r, int b)
        {
            int ol = left, ot = top, or = right, ob = bottom;
            left = l; top = t; right = r; bottom = b;
            OnLayout(ol != l || ot != t || or != r || ob != b, l, t, r, b);
            if (ol != l || ot != t || or != r || ob != b)
                LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b, ol, ot, or, ob));
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

        // the connection an input method talks to while the view has focus (text editors make one)
        public virtual Android.Views.InputMethods.IInputConnection OnCreateInputConnection(Android.Views.InputMethods.EditorInfo outAttrs) => null;

        public void RequestLayout() => Window?.ScheduleTraversal();
        public void Invalidate() { }

        internal void DispatchAttachedToWindow()
        {
            foreach (var v in SelfAndDescendants().ToList())
            {
                if (v.IsAttachedToWindow) continue;
                v.IsAttachedToWindow = true;
                v.ViewAttachedToWindow?.Invoke(v, new ViewAttachedToWindowEventArgs(v));
            }
        }

        internal void DispatchDetachedFromWindow()
        {
            foreach (var v in SelfAndDescendants().ToList())
            {
                if (!v.IsAttachedToWindow) continue;
                v.IsAttachedToWindow = false;
                v.focused = false;
                v.ViewDetachedFromWindow?.Invoke(v, new ViewDetachedFromWindowEventArgs(v));
            }
        }

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public static class MeasureSpec
        {
            const int ModeMask = 3 << 30;
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);
            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            {
                Left = left; Top = top; Right = right; Bottom = bottom;
                OldLeft = oldLeft; OldTop = oldTop; OldRight = oldRight; OldBottom = oldBottom;
            }
            public int Left { get; }
            public int Top { get; }
            public int Right { get; }
            public int Bottom { get; }
            public int OldLeft { get; }
            public int OldTop { get; }
            public int OldRight { get; }
            public int OldBottom { get; }
        }

        public class ViewAttachedToWindowEventArgs : EventArgs
        {
            public ViewAttachedToWindowEventArgs(View attachedView) { AttachedView = attachedView; }
            public View AttachedView { get; }
        }

        public class ViewDetachedFromWindowEventArgs : EventArgs
        {
            public ViewDetachedFromWindowEventArgs(View detachedView) { DetachedView = detachedView; }
            public View DetachedView { get; }
        }
    }

    public interface IViewParent : IJavaObject { }

    [Register("android/view/ViewGroup", DoNotGenerateAcw = true)]
    public class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public int IndexOfChild(View child) => children.IndexOf(child);

        public void AddView(View child) => AddView(child, -1);

        public void AddView(View child, int index)
        {
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters ??= GenerateDefaultLayoutParams();
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
            child.Parent = this;
            if (IsAttachedToWindow) child.DispatchAttachedToWindow();
            RequestLayout();
        }

        public void AddView(View child, LayoutParams lp)
        {
            child.LayoutParameters = lp;
            AddView(child);
        }

        public void RemoveView(View view)
        {
            if (!children.Remove(view)) return;
            view.Parent = null;
            view.DispatchDetachedFromWindow();
            RequestLayout();
        }

        public void RemoveAllViews()
        {
            foreach (var child in children.ToList()) RemoveView(child);
        }

        internal void MoveToFront(View child)
        {
            children.Remove(child);
            children.Add(child);
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            if (!OnInterceptTouchEvent(e))
            {
                // The event is tested against each child's bounds but handed on unchanged, without
                // shifting it into the child's coordinates or keeping the child chosen at Down for
                // the rest of the gesture, as Android does.
                var target = children.LastOrDefault(c => c.Visibility == ViewStates.Visible
                    && e.GetX() >= c.Left && e.GetX() < c.Right && e.GetY() >= c.Top && e.GetY() < c.Bottom);
                if (target != null && target.DispatchTouchEvent(e)) return true;
            }
            return base.DispatchTouchEvent(e);
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id) return this;
            foreach (var child in children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null) return found;
            }
            return null;
        }

        internal override IEnumerable<View> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in children.ToList())
                foreach (var v in child.SelfAndDescendants())
                    yield return v;
        }

        protected internal virtual LayoutParams GenerateDefaultLayoutParams() => new MarginLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        protected internal virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);

        internal IReadOnlyList<View> Children => children;

        internal override int ContentSize(bool horizontal)
        {
            var visible = children.Where(c => c.Visibility != ViewStates.Gone).ToList();
            if (visible.Count == 0) return base.ContentSize(horizontal);
            // Children are measured with spec 0, an unspecified size, so neither their margins nor
            // the group's limits bound them; Android passes each child a spec derived from the
            // parent's.
            foreach (var c in visible) c.Measure(0, 0);
            return base.ContentSize(horizontal) + (StacksChildren(horizontal)
                ? visible.Sum(c => horizontal ? c.MeasuredWidth : c.MeasuredHeight)
                : visible.Max(c => horizontal ? c.MeasuredWidth : c.MeasuredHeight));
        }

        // a vertical LinearLayout stacks its children top to bottom; other groups lay them over each other
        internal virtual bool StacksChildren(bool horizontal) => false;

        /// <summary>
        /// Children sit at their top and left margins, one after another only where StacksChildren
        /// says so, and gravity is ignored; on Android ViewGroup leaves this method to each layout
        /// class.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int offset = 0;
            foreach (var child in children)
            {
                if (child.Visibility == ViewStates.Gone) { child.Layout(0, 0, 0, 0); continue; }
                var lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
                var m = lp as MarginLayoutParams;
                int w = Extent(lp.Width, r - l - (m?.LeftMargin ?? 0) - (m?.RightMargin ?? 0), child, true);
                int h = Extent(lp.Height, b - t - (m?.TopMargin ?? 0) - (m?.BottomMargin ?? 0), child, false);
                int x = m?.LeftMargin ?? 0, y = m?.TopMargin ?? 0;
                if (StacksChildren(false)) { y += offset; offset = y + h + (m?.BottomMargin ?? 0); }
                if (StacksChildren(true)) { x += offset; offset = x + w + (m?.RightMargin ?? 0); }
                child.Layout(x, y, x + w, y + h);
            }
        }

        /// <summary>
        /// Wrap content is measured with no limit and not clamped to the space available, whereas
        /// Android measures it at most as large as the parent allows.
        /// </summary>
        static int Extent(int wanted, int available, View child, bool horizontal)
        {
            if (wanted == LayoutParams.MatchParent) return Math.Max(0, available);
            if (wanted >= 0) return wanted;
            child.Measure(0, 0);
            return horizontal ? child.MeasuredWidth : child.MeasuredHeight;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) { Width = source.Width; Height = source.Height; }
            public LayoutParams(Context c, IAttributeSet attrs)
            {
                Width = AttributeSet.Dimension(c, attrs, "layout_width", WrapContent);
                Height = AttributeSet.Dimension(c, attrs, "layout_height", WrapContent);
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m) { LeftMargin = m.LeftMargin; TopMargin = m.TopMargin; RightMargin = m.RightMargin; BottomMargin = m.BottomMargin; }
            }
            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                var all = AttributeSet.Dimension(c, attrs, "layout_margin", 0);
                // Start and end margins always map to left and right here; Android swaps them in
                // right-to-left layouts.
                LeftMargin = AttributeSet.Dimension(c, attrs, "layout_marginLeft", AttributeSet.Dimension(c, attrs, "layout_marginStart", all));
                RightMargin = AttributeSet.Dimension(c, attrs, "layout_marginRight", AttributeSet.Dimension(c, attrs, "layout_marginEnd", all));
                TopMargin = AttributeSet.Dimension(c, attrs, "layout_marginTop", all);
                BottomMargin = AttributeSet.Dimension(c, attrs, "layout_marginBottom", all);
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
        }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        readonly List<IOnGlobalLayoutListener> globalLayoutListeners = new List<IOnGlobalLayoutListener>();

        internal ViewTreeObserver() { }

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) { lock (globalLayoutListeners) globalLayoutListeners.Add(listener); }
        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) { lock (globalLayoutListeners) globalLayoutListeners.Remove(listener); }

        public void DispatchOnGlobalLayout()
        {
            IOnGlobalLayoutListener[] listeners;
            lock (globalLayoutListeners) listeners = globalLayoutListeners.ToArray();
            foreach (var l in listeners) l.OnGlobalLayout();
        }

        public interface IOnGlobalLayoutListener : IJavaObject
        {
            void OnGlobalLayout();
        }
    }

    // Animations end at once: there are no frames to draw
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        internal ViewPropertyAnimator(View view) { this.view = view; }

        public ViewPropertyAnimator TranslationY(float value)
        {
            view.TranslationY = value;
            return this;
        }

        public ViewPropertyAnimator Alpha(float value)
        {
            view.Alpha = value;
            return this;
        }

        public ViewPropertyAnimator SetDuration(long duration) => this;

        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable runnable)
        {
            Android.App.Application.SynchronizationContext.Post(_ => runnable.Run(), null);
            return this;
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
    }

    public class MotionEvent : Java.Lang.Object
    {
        float x, y;

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
            new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, x = x, y = y };

        public long DownTime { get; private set; }
        public long EventTime { get; private set; }
        public MotionEventActions Action { get; private set; }
        public float GetX() => x;
        public float GetY() => y;
        /// <summary>
        /// Raw coordinates equal the event's own here; on Android they are screen coordinates and
        /// differ from GetX and GetY once the event is shifted into a view.
        /// </summary>
        public float RawX => x;
        public float RawY => y;
    }

    // Recognises taps and flings from the motion events handed to it
    public class GestureDetector : Java.Lang.Object
    {
        /// <summary>
        /// A fixed slop in pixels; Android takes it from ViewConfiguration, scaled to the screen
        /// density.
        /// </summary>
        const int TouchSlop = 16;
        readonly IOnGestureListener listener;
        MotionEvent down;

        public GestureDetector(Context context, IOnGestureListener listener) { this.listener = listener; }

        /// <summary>
        /// Move events are ignored, so OnScroll, OnShowPress and OnLongPress never fire, and a tap
        /// calls OnSingleTapConfirmed at once on Up, where Android first waits out the double-tap
        /// timeout.
        /// </summary>
        public bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    down = e;
                    return listener.OnDown(e);
                case MotionEventActions.Up when down != null:
                    var start = down;
                    down = null;
                    float dx = e.GetX() - start.GetX(), dy = e.GetY() - start.GetY();
                    if (Math.Abs(dx) < TouchSlop && Math.Abs(dy) < TouchSlop)
                    {
                        var handled = listener.OnSingleTapUp(e);
                        return (listener is IOnDoubleTapListener d && d.OnSingleTapConfirmed(e)) || handled;
                    }
                    // Velocity is the average over the whole gesture in pixels per second, with no
                    // minimum: 200 px in 100 ms gives 2000; Android measures it with a velocity
                    // tracker and ignores flings below a minimum speed.
                    var seconds = Math.Max(1, e.EventTime - start.EventTime) / 1000f;
                    return listener.OnFling(start, e, dx / seconds, dy / seconds);
            }
            return false;
        }

        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }

        public interface IOnDoubleTapListener : IJavaObject
        {
            bool OnSingleTapConfirmed(MotionEvent e);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
        {
            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
            public virtual void OnLongPress(MotionEvent e) { }
            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
            public virtual void OnShowPress(MotionEvent e) { }
            public virtual bool OnSingleTapUp(MotionEvent e) => false;
            public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
        }
    }

    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message) { }
    }
}

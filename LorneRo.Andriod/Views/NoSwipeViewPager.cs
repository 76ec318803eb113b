/*
 * A ViewPager that ignores touch unless EnableSwipe is true. Because EnableSwipe starts false,
 * pages change only from code by default.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.ViewPager.Widget;
using LorneRo.Shared.ViewModel;
using System;

namespace LorneRo.Andriod.Views
{
    public class NoSwipeViewPager : ViewPager
    {
        protected NoSwipeViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public NoSwipeViewPager(Context context) : base(context) { }
        public NoSwipeViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public bool EnableSwipe { get; set; }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // With swiping off, the && short-circuits, so the base pager never sees the event and
            // it is reported as unhandled.
            return this.EnableSwipe && base.OnTouchEvent(e);
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return this.EnableSwipe && base.OnInterceptTouchEvent(ev);
        }
    }
}

/*
 * A ViewPager that keeps a row of dot images in step with the current page. Both attaching to the
 * window and each page selection call SelectDot. SelectDot gives the dot at the page's position
 * the selected image and every other dot the unselected one.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using LorneRo.Andriod;
using System;

namespace LorneRo.Andriod.Views
{
    public class SplashViewPager : ViewPager
    {
        private LinearLayout _dotLayout;

        public SplashViewPager(Context context) : base(context) { Initialize(); }
        public SplashViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { Initialize(); }
        protected SplashViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Initialize(); }

        private void Initialize()
        {
            AddOnPageChangeListener(new SplashOnPageChangeListener { viewPager = this });

            ViewAttachedToWindow += (s, e) =>
            {
                SelectDot(CurrentItem);
            };
        }

        private class SplashOnPageChangeListener : SimpleOnPageChangeListener
        {
            public SplashViewPager viewPager { protected get; set; }

            public override void OnPageSelected(int position)
            {
                base.OnPageSelected(position);
                viewPager.SelectDot(position);
            }
        }

        private void SelectDot(int position)
        {
            // The dot row is in the activity's layout rather than inside the pager, so it is found
            // through MainActivity and cached after the first successful lookup.
            _dotLayout = _dotLayout ?? (MainActivity.Instance as Activity).FindViewById<LinearLayout>(Resource.Id.dotLayout);

            // If the row is not found, the comparison with a null ChildCount is false and no dot
            // changes.
            for (int i = 0; i < _dotLayout?.ChildCount; i++)
            {
                // Children that are not ImageViews are skipped but still count toward the index,
                // so dot i matches page i only when every child is a dot.
                if(_dotLayout.GetChildAt(i) is Android.Widget.ImageView imageView)
                {
                    imageView?.SetImageResource(i == position ? Resource.Drawable.dot_selected : Resource.Drawable.dot_unselected);
                }
            }
        }
    }
}

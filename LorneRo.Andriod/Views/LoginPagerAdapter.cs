/*
 * Drives the login pager as a navigation stack of PageIndex values rather than a list of created
 * pages. Each page is an existing child of ViewContainer whose child index equals the PageIndex
 * cast to int, so stack positions map to children and children map back to stack entries. Pushing
 * first trims any pages ahead of the pager's current item, giving browser-like forward history.
 * Pages are shown and hidden through their visibility instead of being added to or removed from
 * the container.
 */
using Android.Content;
using Android.Views;
using AndroidX.ViewPager.Widget;
using LorneRo.Shared.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorneRo.Andriod.Views
{
    public class LoginPagerAdapter : PagerAdapter
    {
        private Context _context;

        public ViewGroup ViewContainer { get; set; }

        public override int Count => _pageStack.Count;

        protected LoginViewPager _viewPager => ViewContainer as LoginViewPager;

        List<PageIndex> _pageStack = new List<PageIndex>();

        public LoginPagerAdapter(Context context, ViewGroup container) 
        {
            _context = context;
            ViewContainer = container;
        }

        /// <summary>
        /// Example: a stack [A, B, C] with current item 0 pops C and then B without notifying,
        /// leaving [A], and pushing D gives [A, D]. A page equal to the top of the stack is not
        /// added twice in a row.
        /// </summary>
        public void PushPage(PageIndex page)
        {
            while(_viewPager.CurrentItem < Count - 1)
            {
                PopPage(false);
            }

            if (Count == 0 || _pageStack.LastOrDefault() != page)
                _pageStack.Add(page);

            NotifyDataSetChanged();
        }

        public void ClearPageStack()
        {
            _pageStack.Clear();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Throws on an empty stack.
        /// </summary>
        public PageIndex PopPage(bool notifiyChanged = true)
        {
            if (Count == 0)
                throw new InvalidOperationException("Cannot pop from empty page stack");

            PageIndex page = _pageStack.LastOrDefault();
            _pageStack.RemoveAt(_pageStack.Count - 1);

            if (notifiyChanged)
                NotifyDataSetChanged();

            return page;
        }

        public PageIndex PageForPosition(int position)
        {
            return _pageStack[position];
        }

        public int PositionForPage(PageIndex pageIndex)
        {
            return _pageStack.IndexOf(pageIndex);
        }

        public View ViewForPosition(int position)
        {
            // This relies on PageIndex values matching the child order in the container.
            return ViewContainer.GetChildAt((int)PageForPosition(position));
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object obj)
        {
            return view == obj;
        }

        /// <summary>
        /// Maps the view back to its PageIndex through its child index. A page no longer in the
        /// stack returns PositionNone, so the pager drops it.
        /// </summary>
        public override int GetItemPosition(Java.Lang.Object view)
        {
            var viewIndex = ViewContainer.IndexOfChild(view as View);
            var stackPosition = PositionForPage((PageIndex)viewIndex);
            
            if (stackPosition >= 0)
            {
                return stackPosition;
            }
            else
            {
                return PositionNone;
            }
        }

        /// <summary>
        /// Returns the existing child itself, which is why IsViewFromObject compares by identity.
        /// </summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var view = ViewForPosition(position);
            view.Visibility = ViewStates.Visible;

            return view;
        }

        /// <summary>
        /// Hides the view instead of removing it, so the child stays in the container for
        /// InstantiateItem to reuse.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object view)
        {
            ((View)view).Visibility = ViewStates.Invisible;
        }
    }
}

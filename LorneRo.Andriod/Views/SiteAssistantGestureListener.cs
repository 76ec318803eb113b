/*
 * Maps gestures to the ShouldShow and ShouldHide callbacks. An upward swipe shows, a downward
 * swipe hides, and a single tap picks one of the two based on IsVisible.
 */
using Android.Views;
using System;

namespace LorneRo.Andriod.Views
{
    class SiteAssistantGestureListener : OnSwipeListener
    {
        private View _containerView;

        public Action ShouldShow { get; set; }
        public Action ShouldHide { get; set; }

        /// <summary>
        /// The container is looked up through the main activity and cached once found; while the
        /// lookup returns null, it is retried on each access.
        /// </summary>
        public View ContainerView => _containerView = _containerView ?? (MainActivity.Instance as Android.App.Activity).FindViewById<View>(Resource.Id.mapViewContainer);
        public bool IsVisible => ContainerView?.TranslationY != 0;    //will be null for a while, during which we can assume it's visible

        public override bool OnSwipe(OnSwipeListener.SwipeDirectionValue direction)
        {
            // Left and right swipes return false, so they stay unconsumed.
            if (direction == OnSwipeListener.SwipeDirectionValue.Up)
            {
                ShouldShow();
            }
            else if (direction == OnSwipeListener.SwipeDirectionValue.Down)
            {
                ShouldHide();
            }
            else return false;

            return true;
        }

        public override bool OnSingleTapConfirmed(MotionEvent e)
        {
            // IsVisible is true while TranslationY is non-zero or while the container has not been
            // found.
            if(IsVisible)
            {
                ShouldShow();
            }
            else
            {
                ShouldHide();
            }

            return true;
        }

        private void Show()
        {
            ContainerView.Animate().TranslationY(0);
        }

        private void Hide()
        {
        }
    }
}

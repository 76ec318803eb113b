/*
 * Detects the soft keyboard by listening for global layout passes on the first child of a
 * LinearLayout and comparing that view's visible window height with its root view height.
 * WatchActivity keeps a single static watcher and disposes the previous one, so only the newest
 * listener stays attached. When the view lookup fails, initialisation is posted again through the
 * application synchronization context, for up to five attempts. Every layout pass reports the
 * visible height to the app, and it also signals the keyboard as shown when more than a quarter of
 * the root height is hidden.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Java.Lang;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Andriod
{
    public class ApeAndroidKeyboardWatcher : IDisposable
    {
        static ApeAndroidKeyboardWatcher Instance;
        View _mainLayoutChild;
        OnGlobalLayoutListener _onGlobalLayoutListener;
        bool _inited;
        int _tryCount;

        public static void WatchActivity(Activity activity, int layoutId)
        {
            Instance?.Dispose();
            Instance = new ApeAndroidKeyboardWatcher(activity, layoutId);            
        }

        private ApeAndroidKeyboardWatcher(Activity activity, int layoutId)
        {
            Init(activity, layoutId);
        }

        void Init(Activity activity, int layoutId)
        {
            try
            {
                // The counter lives on the instance, so it keeps counting across reposted retries
                // of the same watcher.
                _tryCount++;
                LinearLayout mainLayout = (LinearLayout)activity.FindViewById(layoutId);
                _mainLayoutChild = mainLayout.GetChildAt(0);
                _onGlobalLayoutListener = new OnGlobalLayoutListener(() => { CheckIfKeyboardShown(); });
                _mainLayoutChild
                    .ViewTreeObserver
                    .AddOnGlobalLayoutListener(_onGlobalLayoutListener);
                _inited = true;
            }
            catch (System.Exception ex)
            {
                // Retrying stops after the fifth failed attempt, or right away when there is no
                // context to post to; a warning is logged and the watcher stays uninitialised.
                if (_tryCount >= 5 || Android.App.Application.SynchronizationContext == null)
                {
                    VelteVik.Common.Log.Warning().Submit(new System.Exception("Couldn't init ApeAndroidKeyboardWatcher", ex));
                    return;
                }
                // The retry is queued instead of run inline, so the layout can be inflated before
                // the next lookup.
                Android.App.Application.SynchronizationContext.Post((state) => { Init(activity, layoutId); }, null);
            }
            
        }

        void CheckIfKeyboardShown()
        {
            int height = ComputeUsableHeight();
            var rootHeight = _mainLayoutChild.RootView.Height;

            // For example, a root height of 2000 and a visible height of 1200 hide 800, which is
            // more than 500, so the keyboard counts as shown.
            if ((rootHeight) - (height) > (rootHeight) / 4)
            {
                Container.Get<ApeAndriodApp>()?.OnSoftKeyboardShown();
            }

            // The height is reported on every layout pass, whether or not the keyboard was
            // detected.
            Container.Get<ApeAndriodApp>()?.OnLayoutSizeChanged(height);
        }

        int ComputeUsableHeight()
        {
            Rect r = new Rect();
            _mainLayoutChild.GetWindowVisibleDisplayFrame(r);            
            // The visible display frame leaves out the area covered by system bars and the soft
            // keyboard.
            return (r.Bottom - r.Top);
        }

        public void Dispose()
        {
            // The _inited check prevents a call on a null view when every initialisation attempt
            // failed.
            if(_inited)
                _mainLayoutChild.ViewTreeObserver.RemoveOnGlobalLayoutListener(_onGlobalLayoutListener);
        }

        /// <summary>
        /// The class derives from Java.Lang.Object so it can be registered with Android's
        /// ViewTreeObserver as a native listener.
        /// </summary>
        class OnGlobalLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
        {
            Action _action;
            public OnGlobalLayoutListener(Action action)
            {
                _action = action;
            }

            public void OnGlobalLayout()
            {
                _action();
            }
        }
    }   
}

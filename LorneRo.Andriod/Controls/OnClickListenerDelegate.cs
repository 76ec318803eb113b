/*
 * Adapts a C# callback into a single Java listener object that can be set on dialogs, menu items
 * and views. Each callback gets the sender cast with as, so it arrives as null when it is not a T.
 */
using Android.Content;
using Android.Views;
using System;

namespace LorneRo.Andriod.Controls
{
    public class OnClickListenerDelegate<T> : Java.Lang.Object, IDialogInterfaceOnClickListener, IMenuItemOnMenuItemClickListener, View.IOnClickListener where T: class
    {
        Action<T> _clicked;

        public OnClickListenerDelegate(Action<T> clicked)
        {
            _clicked = clicked;
        }

        /// <summary>
        /// Wraps the parameterless action and ignores the sender.
        /// </summary>
        public OnClickListenerDelegate(Action clicked)
        {
            _clicked = (context) => clicked();
        }

        public void OnClick(IDialogInterface dialog, int which)
        {
            _clicked(dialog as T);
        }

        public bool OnMenuItemClick(IMenuItem item)
        { 
            _clicked(item as T);
            // Returning true marks the menu click as handled.
            return true;
        }

        void View.IOnClickListener.OnClick(View v)
        {
            _clicked(v as T);
        }
    }
}

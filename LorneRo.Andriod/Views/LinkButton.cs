/*
 * A Button styled as a text link, with underlined text on a transparent background.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using System;

namespace LorneRo.Andriod.Views
{
    public class LinkButton : Button
    {
        public LinkButton(Context context) : base(context) { Initialize(); }
        public LinkButton(Context context, IAttributeSet attrs) : base(context, attrs) { Initialize(); }
        public LinkButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Initialize(); }
        public LinkButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Initialize(); }
        /// <summary>
        /// Every constructor runs Initialize, including the one that wraps an existing Java object,
        /// so the link look holds however the button is created.
        /// </summary>
        protected LinkButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Initialize(); }

        protected void Initialize()
        {
            // The flag is OR-ed in so that paint flags already set, for example from XML
            // attributes, are kept.
            this.PaintFlags |= PaintFlags.UnderlineText;
            this.SetBackgroundColor(Color.Transparent);
        }
    }
}

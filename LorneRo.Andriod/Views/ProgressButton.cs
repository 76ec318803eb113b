/*
 * A button that can show a busy state through IApeProgessButton. Setting IsLoading disables it and
 * swaps its text for LoadingText; clearing it re-enables the button and puts the earlier text
 * back.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using LorneRo.Shared.ViewModel;
using System;

namespace LorneRo.Andriod.Views
{
    public class ProgressButton : Button, IApeProgessButton
    {
        private bool _isLoading;
        string _loadingText = "Loading...";
        string _normalText = "";

        public ProgressButton(Context context) : base(context) { }
        public ProgressButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ProgressButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ProgressButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Changing LoadingText while loading updates the visible text at once; otherwise the new
        /// text takes effect on the next load.
        /// </summary>
        public string LoadingText 
        { 
            get => _loadingText;
            set
            {
                if (_loadingText != value)
                {
                    _loadingText = value;
                    if (this.IsLoading)
                        this.Text = _loadingText;
                }
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                // Setting the current value again does nothing, so a repeated true never
                // overwrites the saved text with the loading text.
                if(_isLoading != value)
                {
                    _isLoading = value;
                    this.Enabled = !_isLoading;
                    if (_isLoading)
                    {
                        // The text is captured when loading starts, and any text set on the button
                        // while loading is replaced by this saved value when loading ends.
                        _normalText = this.Text;
                        this.Text = _loadingText;
                    }
                    else
                    {
                        this.Text = _normalText;
                    }
                }
            }
        }
    }
}

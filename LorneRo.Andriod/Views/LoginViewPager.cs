/*
 * Hosts a multi-step sign-in flow as a non-swiping pager whose pages are its own child layouts,
 * navigated through a LoginPagerAdapter stack. Once attached, it wires buttons either to move
 * between pages or to raise OnSendMagicLink and OnManualSignIn with the clicked button and the
 * typed or stored email or server. A private page change listener raises OnPageWillAppear with the
 * page, its view and the pager whenever a page is selected. The click handlers read ViewModel, so
 * it must be set before they run.
 */
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using LorneRo.Shared.ViewModel;
using System;
using System.Threading.Tasks;

namespace LorneRo.Andriod.Views
{
    public class LoginViewPager : NoSwipeViewPager
    {
        /// <summary>
        /// Raised with the page, its view and this pager each time a page is selected or
        /// ManuallyTriggerOnPageSelected is called.
        /// </summary>
        public Action<PageIndex, View, LoginViewPager> OnPageWillAppear;
        public Action<IApeProgessButton, string> OnSendMagicLink;
        public Action<IApeProgessButton, string> OnManualSignIn;

        public LoginViewModel ViewModel { protected get; set; }

        public LoginViewPager(Context context) : base(context) { Initialize(); }
        public LoginViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { Initialize(); }
        protected LoginViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Initialize(); }

        private LoginOnPageChangeListener _pageChangeListener;
        private class LoginOnPageChangeListener : SimpleOnPageChangeListener
        {
            public LoginViewPager viewPager { protected get; set; }
            public override void OnPageSelected(int position)
            {
                base.OnPageSelected(position);

                // Both lookups go through the same stack position, so the view and the page refer
                // to the same entry.
                var view = viewPager?.Adapter.ViewForPosition(position);
                var page = viewPager?.Adapter.PageForPosition(position);

                if (view != null && page.HasValue)
                    viewPager?.OnPageWillAppear?.Invoke(page.Value, view, viewPager);
            }

            public override void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {
                base.OnPageScrolled(position, positionOffset, positionOffsetPixels);
            }
        }

        #region Getters

        public EditText ServerEdit => FindViewById<EditText>(Resource.Id.serverText);
        public EditText EmailEdit => FindViewById<EditText>(Resource.Id.emailEditText);
        public TextView AccountNameLabel => FindViewById<TextView>(Resource.Id.nameLabel);
        public TextView AccountServerLabel => FindViewById<TextView>(Resource.Id.serverLabel);

        public LinearLayout SignInAsLayout => FindViewById<LinearLayout>(Resource.Id.signInAsLayout);
        public TextView SignInAsNameLabel => FindViewById<TextView>(Resource.Id.signInAsNameLabel);
        public TextView SignInAsServerLabel => FindViewById<TextView>(Resource.Id.signInAsServerLabel);

        public TextView EmailStatusLabel => FindViewById<TextView>(Resource.Id.emailStatusLabel);

        /// <summary>
        /// Hides the base property so callers get the stack-based adapter; an adapter of any other
        /// type reads back as null.
        /// </summary>
        public new LoginPagerAdapter Adapter { get => base.Adapter as LoginPagerAdapter; set => base.Adapter = value; }

        #endregion Getters

        private void Initialize()
        {
            this.AddOnPageChangeListener(_pageChangeListener = new LoginOnPageChangeListener { viewPager = this });

            // InitializeSubViews runs on each attach to the window, and its handlers are added at
            // that point.
            this.ViewAttachedToWindow += (s, e) =>
            {
                InitializeSubViews();
            };
        }

        /// <summary>
        /// Handlers for the other-email and other-server buttons branch on
        /// ViewModel.UseStoredEmailAndServer. When it is true they send with the stored value at
        /// once; when it is false they move to the page where the value is typed.
        /// </summary>
        public void InitializeSubViews()
        {
            FindViewById<ProgressButton>(Resource.Id.sendMagicLinkButton).Click += (s, e) =>
            {
                OnSendMagicLink?.Invoke(s as IApeProgessButton, EmailEdit.Text);
            };
    
            FindViewById<View>(Resource.Id.otherEmailButton).Click += (s, e) =>
            {
                if (ViewModel.UseStoredEmailAndServer)
                {
                    OnSendMagicLink?.Invoke(s as IApeProgessButton, ViewModel.Email);
                }
                else
                {
                    GoToNamedPage(PageIndex.EnterEmail);
                }
            };

            FindViewById<ProgressButton>(Resource.Id.manulLoginButton).Click += (s, e) =>
            {
                OnManualSignIn?.Invoke(s as IApeProgessButton, ServerEdit.Text);
            };
            FindViewById<View>(Resource.Id.otherServerButton).Click += (s, e) =>
            {
                if (ViewModel.UseStoredEmailAndServer)
                {
                    OnManualSignIn?.Invoke(s as IApeProgessButton, ViewModel.Server);
                }
                else
                {
                    GoToNamedPage(PageIndex.EnterServer);
                }
            };

            FindViewById<View>(Resource.Id.openChangeAccountButton).Click += (s, e) =>
            {
                // Switching account mode sets ShouldUseStoredEmailAndServer and then returns to
                // the sign-in type page.
                ViewModel.ShouldUseStoredEmailAndServer = true;
                GoToNamedPage(PageIndex.SignInTypeSelect);
            };

            FindViewById<Button>(Resource.Id.signInAsOtherAccountButton).Click += (s, e) =>
            {
                ViewModel.ShouldUseStoredEmailAndServer = false;
                GoToNamedPage(PageIndex.SignInTypeSelect);
            };


            // The server field shows "your-url" as a hint only while it is empty and clears the
            // hint once text is typed. On every change, urlLabel shows the URL that ViewModel
            // completes from the current text.
            var urlLabel = FindViewById<TextView>(Resource.Id.urlLabel);
            FindViewById<EditText>(Resource.Id.serverText).AfterTextChanged += (s, e) =>
            {
                var edit = s as EditText;
                var text = e.Editable.ToString();

                if (text.Length == 0 && edit.Hint == "")
                {
                    edit.Hint = "your-url";
                }
                else if (text.Length > 0 && edit.Hint != "")
                {
                    edit.Hint = "";
                }

                urlLabel.Text = ViewModel.AutoCompleteUrl(edit.Text);
            };

            FindViewById<View>(Resource.Id.mailappButton).Click += (s, e) =>
            {
                // Opens the device's email app through the main launcher action in the email
                // category.
                Intent intent = new Intent(Intent.ActionMain);
                intent.AddCategory(Intent.CategoryAppEmail);
                MainActivity.Instance.StartActivity(intent);
            };

            FindViewById<View>(Resource.Id.backToEmailButton).Click += (s, e) =>
            {
                GoToNamedPage(PageIndex.SignInTypeSelect);
            };


            FindViewById<View>(Resource.Id.useServerButton).Click += (s, e) =>
            {
                GoToNamedPage(PageIndex.EnterEmail);
            };

            FindViewById<Button>(Resource.Id.getStartedButton).Click += (s, e) =>
            {
                GoToNamedPage(PageIndex.EnterServer);
            };
        }

        /// <summary>
        /// Lets callers raise OnPageWillAppear for the current item without a page change.
        /// </summary>
        public void ManuallyTriggerOnPageSelected()
        {
            _pageChangeListener.OnPageSelected(CurrentItem);
        }

        /// <summary>
        /// Steps back one position without popping the stack, so the page stays in the stack until
        /// a later push trims it.
        /// </summary>
        public void GoBack()
        {
            if (Adapter.Count > 1)
            {
                this.CurrentItem--;
            }
        }

        /// <summary>
        /// A page already in the stack at or before the current item is jumped to without
        /// animation. Any other page is pushed, which first trims the pages ahead of the current
        /// item, and is scrolled to with animation. Example: with stack [SignInTypeSelect,
        /// EnterEmail] at item 1, going to SignInTypeSelect selects item 0. Going to EnterServer
        /// after that pops EnterEmail, pushes EnterServer and animates to item 1.
        /// </summary>
        public void GoToNamedPage(PageIndex page)
        {
            var index = Adapter.PositionForPage(page);

            if (index >= 0 && index <= this.CurrentItem)
            {
                SetCurrentItem(index, false);
            }
            else
            {
                Adapter.PushPage(page);
                SetCurrentItem(Adapter.Count - 1, true);
            }
        }

        public void GoToSyncStatus()
        {
            this.GoToNamedPage(PageIndex.SyncStatus);
            // The soft keyboard is hidden 350 ms later through ContinueOnUi, after the page change
            // has begun.
            Task.Delay(350).ContinueOnUi(t => Container.Get<ApeAndriodApp>().HideSoftKeyboard());
        }
    }
}

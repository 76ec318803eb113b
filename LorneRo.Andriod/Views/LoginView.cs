/*
 * Drives the Android login screen for a LoginViewModel. On navigation it shows the login root,
 * binds the status text to the view model's Message, preloads a web view, keeps the screen on, and
 * sets up a splash pager and a paged login flow. The login pager's callbacks come back here: a
 * page about to appear gets its fields filled from the view model, and the magic-link and manual
 * sign-in buttons call the view model's async checks. A valid server opens the login URI in a
 * browser or a Custom Tab. ViewModel.IsBusy is shared by both button handlers and Back, so one
 * operation runs at a time and back navigation waits until it ends.
 */
using Android.Content;
using Android.Content.PM;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;

using AndroidX.Browser.CustomTabs;

using VelteVik.Common;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Andriod.Views
{
    public class LoginView : ViewBase<LoginViewModel>, IInterceptBack
    {
        /// <summary>
        /// Looked up on each access rather than cached, so it always uses the current Activity.
        /// </summary>
        View LoginRoot => Activity.FindViewById<View>(Resource.Id.LoginRoot);

        public override int ResourceId => Resource.Layout.login_page;

        LoginViewPager _viewPager;
        ViewPager _splashViewPager;

        public LoginView(ViewModelBase viewModel) : base(viewModel) { }

        TextView _statusText;
        /// <summary>
        /// Resolved on first use and then cached; Activity must already be set.
        /// </summary>
        public TextView statusText => _statusText ?? (_statusText = Activity.FindViewById<TextView>(Resource.Id.textLoading));

        public override void OnNavigatedTo(AppCompatActivity activity)
        {
            // The base call stores Activity before its first await, so the lookups below work.
            // Because the base method is async void, the rest of this method runs without waiting
            // for NavigatingTo or OnShowing.
            base.OnNavigatedTo(activity);

            // On screens smaller than the large size class a specific orientation is requested;
            // the login-success handler below resets it to Unspecified.
            if ((activity.Resources.Configuration.ScreenLayout & Android.Content.Res.ScreenLayout.SizeMask) < Android.Content.Res.ScreenLayout.SizeLarge)
                activity.RequestedOrientation = (ScreenOrientation)15;

            ViewModel.LoginSuccessful += (s, e) =>
            {
                // Email and server are lower-cased before they go to App Center; null values stay
                // null.
                AppCenter.SetUserId(ViewModel.Email?.ToLower());

                Analytics.TrackEvent(
                    "OnNavigatedTo",
                    new Dictionary<string, string>
                    { 
                        { "Server", ViewModel.Server?.ToLower() } 
                    } 
                );
                activity.RequestedOrientation = ScreenOrientation.Unspecified;
            };

            LinearLayout mainContainer = Activity.FindViewById<LinearLayout>(Resource.Id.main_content);
            View loadingContainer = Activity.FindViewById<View>(Resource.Id.loading_indicator);
            // The login root is shown while the main content and the loading indicator are hidden.
            LoginRoot.Visibility = ViewStates.Visible;
            mainContainer.Visibility = ViewStates.Invisible;
            loadingContainer.Visibility = ViewStates.Invisible;


            // Message changes are sampled every 250 ms, so only the latest value in each window
            // reaches the status text. They are moved to the app's synchronization context before
            // the TextView is touched, and the subscription is registered with the view model
            // through DisposeWith.
            ViewModel
                .ObserveProperty(nameof(LoginViewModel.Message))
                .Sample(TimeSpan.FromMilliseconds(250.0))
                .ObserveOn(Container.Get<IApp>().SynchronizationContext)
                .InitAndSubscribe(
                    args =>
                    {
                        statusText.Text = ViewModel.Message;
                    })
                .DisposeWith(ViewModel);

            var webView = Activity.FindViewById<WebView>(Resource.Id.webView);
            var preload = new PreloadWebView(ViewModel) { AssignedWebView = webView };
            preload.GenerateWebViewContent();

            // Keeps the screen on during the login flow; Dispose clears the flag.
            MainActivity.Instance.Window.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);

            InitializeSplashPager();

            // Reuses the pager found on an earlier navigation.
            _viewPager = _viewPager ?? Activity.FindViewById<LoginViewPager>(Resource.Id.viewPager);
            _viewPager.ViewModel = ViewModel;
            InitializeLoginViewPager(_viewPager);
        }

        public override void Dispose()
        {
            // Clears the flag set in OnNavigatedTo before the base disposes the view model.
            MainActivity.Instance.Window.ClearFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
            base.Dispose();
        }

        private void InitializeSplashPager()
        {
            _splashViewPager = Activity.FindViewById<ViewPager>(Resource.Id.splashViewPager);
            // The adapter is created only once, so a repeated navigation keeps the existing splash
            // pages.
            if (_splashViewPager.Adapter == null)
            {
                _splashViewPager.Adapter = new ImagePagerAdapter(
                    MainActivity.Instance.SupportFragmentManager,
                    ViewModel.SplashViewPagerData
                );
            }
        }

        private void InitializeLoginViewPager(LoginViewPager viewPager)
        {
            if (viewPager.Adapter == null)
            {
                viewPager.Adapter = new LoginPagerAdapter(Activity.ApplicationContext, viewPager);
            }
            // The page stack is cleared before a start page is chosen, so GoBack cannot return to
            // pages from an earlier visit.
            viewPager.Adapter.ClearPageStack();
            // A limit of ChildCount - 1 keeps every other page alive off screen; for example, four
            // children give a limit of three.
            viewPager.OffscreenPageLimit = viewPager.ChildCount - 1;
            ViewModel.LoginStarting += (s, e) =>
            {
                viewPager.GoToSyncStatus();
            };
            viewPager.OnPageWillAppear = OnPageWillAppear;
            viewPager.OnSendMagicLink = OnMagicLinkSendButtonClick;
            viewPager.OnManualSignIn = OnManualSignInButtonClick;

            // Chooses the start page. A user who needs no login sees the account list and goes
            // straight to sync status. One with a stored email and server sees the account list.
            // Anyone else starts on the splash page.
            if (!ViewModel.RequiresLogin)
            {
                viewPager.GoToNamedPage(PageIndex.AccountList);
                viewPager.GoToSyncStatus();
            }
            else if (ViewModel.HasStoredEmailAndServer)
            {
                viewPager.GoToNamedPage(PageIndex.AccountList);
            } else
            {
                viewPager.GoToNamedPage(PageIndex.Splash); // start on the welcome page
            }

            viewPager.Adapter.NotifyDataSetChanged();
            // Runs the page-selected handling for the start page after the adapter refresh.
            viewPager.ManuallyTriggerOnPageSelected();
        }

        private void OnPageWillAppear(PageIndex page, View view, LoginViewPager viewPager)
        {
            if (page == PageIndex.EnterServer)
            {
                viewPager.ServerEdit.RequestFocus();
            }

            if (page == PageIndex.AccountList)
            {
                string name = ViewModel.AccountName;
                // Falls back to the email when the account name is null or empty; for example, an
                // empty AccountName shows the stored Email instead.
                if (String.IsNullOrEmpty(name))
                {
                    name = ViewModel.Email;
                }

                viewPager.AccountNameLabel.Text = name;
                viewPager.AccountServerLabel.Text = ViewModel.Server;
            }

            if (page == PageIndex.EnterEmail)
            {
                viewPager.EmailEdit.Text = ViewModel.Email ?? "";
                viewPager.EmailEdit.RequestFocus();
            }

            if (page == PageIndex.SignInTypeSelect)
            {
                if (ViewModel.UseStoredEmailAndServer)
                {
                    viewPager.SignInAsLayout.Visibility = ViewStates.Visible;
                }  
                else
                {
                    viewPager.SignInAsLayout.Visibility = ViewStates.Gone;
                }

                // The labels are filled only when the sign-in-as row is shown.
                if(viewPager.SignInAsLayout.Visibility == ViewStates.Visible) { 
                    viewPager.SignInAsNameLabel.Text = ViewModel.AccountName ?? "";
                    viewPager.SignInAsServerLabel.Text = ViewModel.Server ?? "";
                }
            }
        }

        private async void OnMagicLinkSendButtonClick(IApeProgessButton button, string email)
        {
            // IsBusy blocks a second tap while a request is in flight; Back also ignores presses
            // while it is set.
            if (ViewModel.IsBusy)
                return;

            button.LoadingText = "Sending...";
            EditText emailEdit = _viewPager.EmailEdit;
            try
            {
                ViewModel.IsBusy = true;
                // A blank or whitespace email returns early, but the finally block still resets
                // the button and clears IsBusy.
                if (String.IsNullOrWhiteSpace(email))
                    return;

                emailEdit.ClearFocus();
                emailEdit.Enabled = false;
                button.IsLoading = true;

                var result = await ViewModel.RequestMagicLink(email);
                // Only a successful result moves to the EmailSent page; otherwise the user stays
                // on the email page with the controls enabled again.
                if (result.Ok)
                {
                    _viewPager.EmailStatusLabel.Text = "The magic link is on its way to " + email + ", just click to log in!";
                    _viewPager.GoToNamedPage(PageIndex.EmailSent);
                }
            }
            finally
            {
                button.IsLoading = false;
                emailEdit.Enabled = true;
                ViewModel.IsBusy = false;
            }
        }

        private async void OnManualSignInButtonClick(IApeProgessButton button, string urlFragment)
        {
            if (ViewModel.IsBusy)
                return;
            EditText serverEdit = _viewPager.ServerEdit;

            try
            {
                ViewModel.IsBusy = true;
                button.LoadingText = "Checking Server...";
                serverEdit.Enabled = false;
                button.IsLoading = true;
                // A null normalized address or a failed server check ends the attempt, and the
                // finally block restores the controls.
                var serverAddress = ViewModel.NormalizeServerUrl(urlFragment);
                if (serverAddress != null)
                    if (await ViewModel.IsServerValid(serverAddress))
                    {
                        serverEdit.ClearFocus();
                        button.LoadingText = "Loading...";
                        OnLoginClick(button, serverAddress);
                        // Keeps the button in its loading state for one second after login starts,
                        // before the finally block resets it.
                        await Task.Delay(1000); // just to make sure the library had time to start
                    }
            }
            finally
            {
                button.IsLoading = false;
                serverEdit.Enabled = true;
                ViewModel.IsBusy = false;
            }
        }

        private void OnLoginClick(object sender, Uri serverAddress)
        {

            // Below API level 24 the login URI opens in another app through an ACTION_VIEW intent;
            // from 24 on a Custom Tab is used.
            if ((int)Android.OS.Build.VERSION.SdkInt < 24)
            {
                var uriString = ViewModel.LoginUriForServer(serverAddress).ToString();
                var intent = new Intent(Intent.ActionView)
                    .SetData(Android.Net.Uri.Parse(uriString));

                MainActivity.Instance.StartActivity(intent);
            }
            else
            {
                // runOnce limits the launch to the first service connection, even if the callback
                // fires again.
                var runOnce = true;
                var mgr = new CustomTabsActivityManager(Activity);
                mgr.CustomTabsServiceConnected += (ComponentName name, CustomTabsClient client) =>
                {
                    if (runOnce)
                    {
                        runOnce = false;
                        mgr.Warmup(0);
                        mgr.LaunchUrl(ViewModel.LoginUriForServer(serverAddress).ToString(), null);
                    }
                };

                // Binding the service raises CustomTabsServiceConnected, whose handler warms up
                // the tab and launches the URL.
                mgr.BindService(null);
            }
            // The event is tracked as soon as the launch has been started, whether or not the
            // Custom Tab later opens.
            Analytics.TrackEvent(
                "OnLoginClick",
                new Dictionary<string, string>
                {
                        { "last_ui_action", "login" }
                }
            );
        }

        public Task Back()
        {
            // Back presses do nothing while an operation is busy; otherwise the pager steps back
            // one page.
            if (!ViewModel.IsBusy)
                _viewPager?.GoBack();

            // Returns an already completed task whose result value is never used.
            return Task.FromResult(Type.Missing);
        }
    }
}

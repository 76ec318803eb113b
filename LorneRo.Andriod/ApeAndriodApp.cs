/*
 * Hosts the app on Android: it builds views for view models from two tables keyed by type, and it
 * also supplies device services. Shell navigation uses the activity's five web views as a stack. A
 * web view is occupied when it has an attached view in its native tag, and new views go into the
 * first free one. The drawer toggle switches between menu mode and back mode by how many web views
 * are occupied. Root navigation disposes and replaces the whole root view and view model on the UI
 * thread. Form state and validation rules come from page script run in the first web view, and the
 * results arrive later through a callback. The file also covers connectivity checks, location
 * polling, file picking and viewing, email, dialogs, toasts and error reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Locations;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Telephony;
using Android.Webkit;
using Android.Widget;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.DrawerLayout.Widget;
using LorneRo.Andriod.Controls;
using LorneRo.Andriod.Views;
using LorneRo.Shared.ViewModel;
using VelteVik.Common;
using VelteVik.Data;
using VelteVik.Data.Api;
using VelteVik.Data.Api.v3;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.JsonValues;
using VelteVik.Data.Storage.Model;
using global::Android.Views.InputMethods;
using Java.Interop;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json.Linq;
using Sharpbrake.Client;
using Syravo.Chat;
using Syravo.Configurations;
using Syravo.Messaging;
using Syravo.Support;
using Syravo.Support.Guide;
using JavaString = Java.Lang.String;
using AndroidDialogInterface = Android.Content.IDialogInterface;
using AndroidDialogClickEventHandler = System.EventHandler<Android.Content.DialogClickEventArgs>;
using AndroidFile = Java.IO.File;
using File = VelteVik.Data.Storage.Model.File;
using Path = System.IO.Path;

namespace LorneRo.Andriod
{
    /// <summary>
    /// Android side of AppBase. It keeps the current root view, the drawer wiring and the site
    /// assistant view. The five shell web views form a stack, and a web view's native tag holding a
    /// view marks its slot as occupied.
    /// </summary>
    public class ApeAndriodApp : AppBase
    {
        /// <summary>
        /// View attached to the dedicated site assistant web view. Null means nothing is loaded,
        /// and LoadSiteAssistant uses that to choose between creating a view and only re-notifying
        /// the existing one.
        /// </summary>
        private SiteAssistantView _siteAssistantView;

        /// <summary>
        /// Root view created by NavigateRootFrame. It is disposed when the next root navigation
        /// replaces it, and it receives layout-size and resume notifications.
        /// </summary>
        private IViewBase _currentRootView;
        /// <summary>
        /// Whether EnableNavigation has wired the toolbar and drawer toggle. OnResume resets it to
        /// false so the next EnableNavigation rebuilds that wiring against the activity's current
        /// views.
        /// </summary>
        private bool inited;

        /// <summary>
        /// True when some web view has no attached view. When the web views cannot be found yet,
        /// GetWebViews returns null and this gives true, so navigation goes ahead and
        /// FindWebViewAndAssignViewModel retries later.
        /// </summary>
        public bool HasFreeWebView => GetWebViews()?.Any(item => item.GetNativeTag<IViewBase>() == null) ?? true;

        private DrawerLayout _drawerLayout;
        private ActionBarDrawerToggle _actionBarDrawerToggle;

        public override DraveTorPlatform Platform => DraveTorPlatform.Android;

        /// <summary>
        /// Collects the forms of the templated-item view models attached to the web views.
        /// Unoccupied web views and other view model types drop out through the null propagation
        /// and OfType. NavigateShellFrameInternal caps this list at three.
        /// </summary>
        public override List<IFormBase> OpenFormList => (GetWebViews() ?? new List<WebView>()).Select(item =>
                item.GetNativeTag<IViewBase>()?.ViewModelBase)
            .OfType<IProjectTemplatedItemViewModel>()
            .Select(v => v.Form)
            .ToList();

        /// <summary>
        /// Builds the version text as "VersionName (VersionCode)" from the installed package's
        /// info. The constructor passes it to the base class.
        /// </summary>
        private static string GetVersionFromPackageInfo(Android.App.Activity activity)
        {
            var packageInfo = activity.PackageManager.GetPackageInfo(activity.PackageName, 0);
            return $"{packageInfo.VersionName} ({packageInfo.VersionCode})";
        }

        /// <summary>
        /// Reads the live network state on every get. It is true only when an active network exists
        /// and reports itself connected.
        /// </summary>
        public override bool IsInternetAvailable
        {
            get
            {
                var activeNetworkInfo = ((ConnectivityManager)MainActivity.GetSystemService("connectivity")).ActiveNetworkInfo;
                return activeNetworkInfo != null && activeNetworkInfo.IsConnected;
            }
            // Assignments are ignored, so the value always comes from the connectivity manager.
            set { }
        }

        public override bool IsFastConnection
        {
            get
            {
                var activeNetworkInfo = ((ConnectivityManager)MainActivity.GetSystemService("connectivity")).ActiveNetworkInfo;
                // With no active network or no connection, the connection is not fast.
                if (activeNetworkInfo == null || !activeNetworkInfo.IsConnected)
                {
                    return false;
                }

                // Only mobile connections are checked further. Wi-Fi, ethernet and other types
                // count as fast.
                if (activeNetworkInfo.Type == ConnectivityType.Mobile)
                {
                    // Without a telephony manager the type falls back to Unknown. Unknown is not
                    // among the cases below, so the connection counts as fast.
                    var networkType = TelephonyManager.FromContext(MainActivity)?.NetworkType ?? NetworkType.Unknown;
                    // The listed older mobile network types count as slow. Every other mobile
                    // type, including newer ones and Unknown, reaches the final return true.
                    switch (networkType)
                    {
                        case NetworkType.Gprs:
                        case NetworkType.Edge:
                        case NetworkType.Cdma:
                        case NetworkType.OneXrtt:
                        case NetworkType.Iden:
                            return false;
                    }
                }

                return true;
            }
        }

        public IViewBase CurrentRootView => _currentRootView;

        /// <summary>
        /// Activity that hosts every view. It is used for view lookup, system services and starting
        /// other activities.
        /// </summary>
        public MainActivity MainActivity { get; set; }

        /// <summary>
        /// Mirrors the drawer state. EnableNavigation sets it true and DisableNavigation sets it
        /// false. OnResume reads it before re-running EnableNavigation so a locked state survives a
        /// resume.
        /// </summary>
        public bool AllowNavigation { get; set; } = true;

        /// <summary>
        /// Runs first inside NavigateShellFrameBack on the UI thread, before the top web view is
        /// cleared.
        /// </summary>
        public Action BackOverride { get; set; }

        /// <summary>
        /// These three colors are read once from the app resources when the type is initialized.
        /// MainActivity.Instance must therefore exist before the type is first touched.
        /// </summary>
        public static Color PrimaryButtonColor { get; private set; }
            = new Color(MainActivity.Instance.ApplicationContext.GetColor(Resource.Color.primaryColor));

        public static Color SecondaryButtonColor { get; private set; }
            = new Color(MainActivity.Instance.ApplicationContext.GetColor(Resource.Color.inputTextColor));

        public static Color SelectedColor { get; private set; }
            = new Color(MainActivity.Instance.ApplicationContext.GetColor(Resource.Color.light_blue_600));

        /// <summary>
        /// Matches the private scheme-and-host prefix plus at most one "/customer_..." segment,
        /// ignoring case. ToRelativeUrl removes it, so RootUrl followed by "/a/b" becomes "/a/b".
        /// </summary>
        private static readonly Regex ToRelativeUrlRegex = new Regex(@"^http:\/\/private\.ape(\/customer_[^\/]*){0,1}", RegexOptions.IgnoreCase);

        /// <summary>
        /// Factories for view models that navigation creates itself when none is passed in. Only
        /// the two root types are listed. A shell navigation for another type with a null view
        /// model throws KeyNotFoundException, which ends in the "invalid" toast.
        /// </summary>
        public static Dictionary<Type, Func<ViewModelBase>> ViewModelConstructor = new Dictionary<Type, Func<ViewModelBase>>
        {
            { typeof(LoginViewModel), () => new LoginViewModel(Container.Get<IApp>(), Container.Get<IServerApi>(), Container.Get<CoreStateContainer>()) },
            { typeof(ShellViewModel), () => new ShellViewModel(Container.Get<IApp>(), Container.Get<IServerApi>(), Container.Get<CoreStateContainer>()) },
        };

        /// <summary>
        /// Maps the exact runtime view model type to a view factory. A subclass that is not listed
        /// throws KeyNotFoundException in the navigation methods and ends in the "invalid" toast.
        /// </summary>
        public static Dictionary<Type, Func<ViewModelBase, IViewBase>> ViewModelToView = new Dictionary<Type, Func<ViewModelBase, IViewBase>>
        {
            { typeof(LoginViewModel), (viewModel) => new LoginView(viewModel) },
            { typeof(ShellViewModel), (viewModel) => new ShellView(viewModel) },
            { typeof(StartViewModel), (viewModel) => new StartWebView(viewModel) },
            { typeof(NewsFeedViewModel), (viewModel) => new NewsFeedWebView(viewModel) },
            { typeof(ProjectFormsViewModel), (viewModel) => new ProjectFormsWebView(viewModel) },
            { typeof(ProjectFormViewModel), (viewModel) => new ProjectFormWebView(viewModel) },
            { typeof(ProjectActionsViewModel), (viewModel) => new ProjectActionsWebView(viewModel) },
            { typeof(ProjectActionViewModel), (viewModel) => new ProjectActionWebView(viewModel) },
            { typeof(ProjectMemosViewModel), (viewModel) => new ProjectMemosWebView(viewModel) },
            { typeof(ProjectMemoViewModel), (viewModel) => new ProjectMemoWebView(viewModel) },
            { typeof(ProjectDrawingsViewModel), (viewModel) => new ProjectDrawingsWebView(viewModel) },
            { typeof(ProjectPunchListsViewModel), (viewModel) => new ProjectPunchListsWebView(viewModel) },
            { typeof(PdfViewModel), (viewModel) => new PdfViewWebView(viewModel) },
            { typeof(FilterViewModel), (viewModel) => new ProjectActionCreatePunchListWebView(viewModel) },
            { typeof(InteractionLockViewModel), (viewModel) => new InteractionLockWebView(viewModel) },
            { typeof(LogViewModel), (viewModel) => new DiagnosticsWebView(viewModel) },
            { typeof(SiteAssistantViewModel), (viewModel) => new SiteAssistantView(viewModel) },
            { typeof(SendFormViewModel), (viewModel) => new SendFormWebView(viewModel) },
        };

        /// <summary>
        /// The base constructor receives the package version. Info strings are built from the
        /// version and the device build fields.
        /// </summary>
        public ApeAndriodApp(MainActivity mainActivity, System.Threading.SynchronizationContext synchronizationContext)
            : base(GetVersionFromPackageInfo(mainActivity))
        {
            MainActivity = mainActivity;
            SynchronizationContext = synchronizationContext;
            AppInfo = $"APE Android {Version}";
            PlatformInfo = $"{Android.OS.Build.Manufacturer} {Android.OS.Build.Model} | Android {Android.OS.Build.VERSION.Release}";

            // Routes SectionFieldBase's form-state and validator creation into this class, so
            // every form's rules are evaluated by page script in Webview0.
            SectionFieldBase.FormStateEvaluator = CreateFormStateEvaluator;
            SectionFieldBase.FormStateEvaluatorIsLazy = false;
            SectionFieldBase.FormValidatorEvaluator = CreateFormValidatorEvaluator;
        }

        /// <summary>
        /// Adds the project id and key to the base settings. LogToAirbrake also reads
        /// "Environment", which must come from the base config or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public override Dictionary<string, string> GetAirbrakeConfig()
        {
            var config = base.GetAirbrakeConfig();
            config["ProjectId"] = "<airbrake-project-id>";
            config["ProjectKey"] = "<airbrake-project-key>";
            return config;
        }

        /// <summary>
        /// Builds a new notifier on every call. Because the method is async void, callers cannot
        /// await it or observe exceptions from the send.
        /// </summary>
        public override async void LogToAirbrake(string message, Dictionary<string, string> noticeParams)
        {
            var config = GetAirbrakeConfig();
            var airbrakeConfig = new AirbrakeConfig()
            {
                ProjectId = config["ProjectId"],
                ProjectKey = config["ProjectKey"],
                Environment = config["Environment"],
                AppVersion = Version,
            };
            var airbrakeNotifier = new AirbrakeNotifier(airbrakeConfig);

            var notice = airbrakeNotifier.BuildNotice(message);
            notice.Params = noticeParams;
            await airbrakeNotifier.NotifyAsync(notice);
        }

        /// <summary>
        /// Asks for coarse and fine location. The result array follows the request order, so index
        /// 0 is coarse and index 1 is fine. A later grant overrides an earlier one: coarse granted
        /// and fine denied gives Coarse, both granted gives Fine, neither registers nothing.
        /// </summary>
        public void InitializeLocationUpdates()
        {
            var permissions = new string[]
            {
                Android.Manifest.Permission.AccessCoarseLocation,
                Android.Manifest.Permission.AccessFineLocation
            };
            MainActivity.Instance.RequestPermissions(permissions, (permissionResults) =>
            {
                Accuracy accuracy = Accuracy.NoRequirement;
                if (permissionResults.Length > 0 && permissionResults[0] == Android.Content.PM.Permission.Granted)
                {
                    accuracy = Accuracy.Coarse;
                }
                if (permissionResults.Length > 1 && permissionResults[1] == Android.Content.PM.Permission.Granted)
                {
                    accuracy = Accuracy.Fine;
                }
                if (accuracy != Accuracy.NoRequirement)
                {
                    var locationManager = (LocationManager) MainActivity.Instance.GetSystemService(Context.LocationService);
                    // Chooses the best enabled provider for the accuracy reached. An empty or
                    // blank name means no provider fits, and no updates are registered.
                    var locationProvider = locationManager.GetBestProvider(new Criteria { Accuracy = accuracy }, true);
                    if (!String.IsNullOrWhiteSpace(locationProvider))
                    {
                        Container.Get<IApp>().RunOnUi(() =>
                        {
                            locationManager.GetLastKnownLocation(locationProvider);
                            // Asks for updates at most every 2000 ms and after at least 5 metres
                            // of movement. Registration runs on the UI thread because listener
                            // callbacks are delivered on the calling thread's looper.
                            locationManager.RequestLocationUpdates(locationProvider, (long)TimeSpan.FromSeconds(2).TotalMilliseconds, 5, LocationListener.Instance);
                        });
                    }
                }
            });
        }

        /// <summary>
        /// A single shared listener instance, so repeated InitializeLocationUpdates calls register
        /// the same object. It forwards fixes to the ApeAndriodApp taken from the container.
        /// </summary>
        private class LocationListener : Java.Lang.Object, ILocationListener
        {
            public static LocationListener _instance;
            public static LocationListener Instance
            {
                get
                {
                    // Created lazily on first access, without locking.
                    return _instance = _instance ?? new LocationListener();
                }
            }

            protected ApeAndriodApp App => Container.Get<ApeAndriodApp>();

            public void OnLocationChanged(Location location)
            {
                App?.SetCurrentLocation(location);
            }

            /// <summary>
            /// When a provider is disabled the cached fix is dropped. The next GetGeolocation then
            /// starts a fresh request for updates.
            /// </summary>
            public void OnProviderDisabled(string provider)
            {
                App?.ClearCurrentLocation();
            }

            public void OnProviderEnabled(string provider)
            {
            }

            public void OnStatusChanged(string provider, [Android.Runtime.GeneratedEnum] Availability status, Bundle extras)
            {
            }
        }

        /// <summary>
        /// Copies an Android fix into a GeolocationValue. location.Time is in milliseconds since
        /// the Unix epoch, which is why FromUnixTimeMilliseconds is used.
        /// </summary>
        public void SetCurrentLocation(Location location)
        {
            CurrentLocation = new GeolocationValue
            {
                Lat = location.Latitude,
                Long = location.Longitude,
                AccuracyInMeters = location.Accuracy,
                Timestamp = DateTimeOffset.FromUnixTimeMilliseconds(location.Time),
            };
        }

        public void ClearCurrentLocation()
        {
            CurrentLocation = null;
        }

        /// <summary>
        /// Starts updates only when no fix is cached. It then polls every 200 ms for up to 30000
        /// ms, which is 150 checks. It returns null if no fix arrives in that time, for example
        /// when both location permissions are refused.
        /// </summary>
        public override async Task<GeolocationValue> GetGeolocation()
        {
            if (CurrentLocation == null)
            {
                InitializeLocationUpdates();
            }
            for (var waited = 0; CurrentLocation == null && waited < 30000; waited += 200)
            {
                await Task.Delay(200);
            }
            return CurrentLocation;
        }

        /// <summary>
        /// Opens the system file picker and completes the returned task from the activity-result
        /// callback. A cancelled pick (no data) gives null, and a read failure faults the task. The
        /// whole content is loaded into memory before the file record is built.
        /// </summary>
        public override Task<Tuple<File, byte[]>> GetUserSelectedFile()
        {
            var complete = new TaskCompletionSource<Tuple<File, byte[]>>();

            var intent = CaptureDeviceFileWebApi.SelectIntentForType(CaptureDeviceFileWebApi.FileSelectType.SelectFile, String.Empty);

            // The picker starts on the UI thread, and the task is returned at once without waiting
            // for the result.
            RunOnUi(() =>
            {
                MainActivity.StartActivityForResult(intent, (result) =>
                {
                    if (result?.Data == null)
                    {
                        complete.TrySetResult(null);
                        return;
                    }
                    try
                    {
                        var contentUri = result.Data;
                        byte[] data;
                        using (var sourceStream = MainActivity.ContentResolver.OpenInputStream(contentUri))
                        using (var memoryStream = new MemoryStream())
                        {
                            sourceStream.CopyTo(memoryStream);
                            data = memoryStream.ToArray();
                        }

                        var file = new File()
                        {
                            Name = contentUri.GetFileName() ?? "unknown_file.data",
                            ClientReference = Guid.NewGuid().ToString(),
                            DataMD5 = GenerateMD5(data),
                            Length = data.Length,
                            ContentLength = data.Length,
                            ContentType = contentUri.GetMimeType()
                        };
                        complete.TrySetResult(Tuple.Create(file, data));
                    }
                    catch (Exception ex)
                    {
                        complete.TrySetException(ex);
                    }
                });
            });

            return complete.Task;
        }

        /// <summary>
        /// Replaces the root view and view model. For the login root, a fresh server API and state
        /// container are registered and every web view is cleared first. Any failure while building
        /// the pair is logged and shown as a toast instead of being thrown.
        /// </summary>
        public override void NavigateRootFrame<T>()
        {
            var type = typeof(T);
            // close first to avoid ui interaction and save message queue
            try
            {
                if (typeof(T) == typeof(LoginViewModel))
                {
                    // closes websockets
                    var api = new ServerApiV3(this);
                    Container.Register<IServerApi>(api);
                    Container.Register(new CoreStateContainer(this, api));

                    GetWebViews()?.ForEach(ClearWebView);
                }

                ViewModelBase viewModel;
                IViewBase view;

                using (Log.Debug().Time("CreateViewAndViewModel"))
                {
                    // A type missing from either table throws KeyNotFoundException here, so the
                    // catch below shows the "invalid" toast.
                    viewModel = ViewModelConstructor[type]();
                    view = ViewModelToView[type](viewModel);
                }

                if (viewModel is ShellViewModel shellViewModel)
                {
                    Analytics.TrackEvent("NavigateRootFrame", new Dictionary<string, string>
                    {
                        {"Project", shellViewModel?.CurrentProject?.DisplayName }
                    });
                    // Removing before adding keeps at most one subscription of this handler on the
                    // view model.
                    viewModel.PropertyChanged -= ViewModel_PropertyChanged;
                    viewModel.PropertyChanged += ViewModel_PropertyChanged;
                }

                // The previous root pair is disposed on the UI thread before the new pair is
                // stored and shown, so no moment exists where both are current.
                RunOnUi(() =>
                {
                    //dispose first as dispose cud block ui
                    ActiveRootFrame?.Dispose();
                    _currentRootView?.Dispose();

                    HideSoftKeyboard();

                    ActiveRootFrame = viewModel;
                    _currentRootView = view;

                    view.OnNavigatedTo(MainActivity);
                });

                // Records the root navigation target. This runs right after the UI work is posted,
                // not after it finishes.
                Analytics.TrackEvent("NavigateRootFrame", new Dictionary<string, string>
                {
                    {"last_ui_action", $"navigate_root_frame_{typeof(T)}" }
                });
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                Toast.MakeText(MainActivity, $"View or ViewModel invalid '{type.Name}'", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Logs project changes of the shell view model
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only CurrentProject changes are tracked. The project's display name, which may be
            // null, is recorded on each such change.
            if (e.PropertyName == nameof(ShellViewModel.CurrentProject))
            {
                var shellViewModel = sender as ShellViewModel;
                Analytics.TrackEvent("ViewModel_PropertyChanged", new Dictionary<string, string>
                {
                    {"Project", shellViewModel?.CurrentProject?.DisplayName }
                });
            }
        }

        /// <summary>
        /// Navigation that clears the whole web view stack before attaching the new view.
        /// </summary>
        public override void NavigateShellFrame<T>(T viewModel = null)
        {
            Analytics.TrackEvent("NavigateShellFrame", new Dictionary<string, string>
            {
                {"last_ui_action", $"navigate_shell_frame_{typeof(T)}" }
            });
            NavigateShellFrameInternal(viewModel, true);
        }

        /// <summary>
        /// Pushes the view onto the current stack without clearing it. This is the path used for
        /// modals.
        /// </summary>
        public override void NavigateShellFrameDrillDown<T>(T viewModel = null, bool retainOwnership = false)
        {
            NavigateShellFrameInternal(viewModel, false);
        }

        /// <summary>
        /// Runs the checks, then builds the pair and posts the attachment to the UI thread. The
        /// type comes from the instance when one is given, otherwise from T. Both refusals show a
        /// message and return without changing any web view.
        /// </summary>
        protected void NavigateShellFrameInternal<T>(T viewModel, bool clearStack)
             where T : ViewModelBase
        {
            var type = viewModel?.GetType() ?? typeof(T);

            try
            {
                if (IsFormAlreadyOpen(viewModel as IProjectTemplatedItemViewModel))
                {
                    ShowFormAlreadyOpenMessage();
                    return;
                }

                // Refuses when every web view is occupied, or when the target is a templated item
                // and three forms are open. For example, with three forms open a fourth form is
                // refused even if two web views are free.
                if (!HasFreeWebView || (viewModel is IProjectTemplatedItemViewModel && OpenFormList.Count >= 3))
                {
                    ShowMaxDepthMessage();
                    return;
                }

                // Only when no view model is passed is one created from the constructor table.
                viewModel = viewModel ?? ViewModelConstructor[type]() as T;
                var view = ViewModelToView[type](viewModel);

                RunOnUi(() =>
                {
                    FindWebViewAndAssignViewModel(viewModel, view, clearStack);
                });

            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                Toast.MakeText(MainActivity, $"View or ViewModel invalid '{type.Name}'", ToastLength.Short).Show();
            }
        }


        /// <summary>
        /// Attaches the view to the first free web view and updates drawer mode. Until the shell
        /// root exists and all five web views are found, it records the active shell frame and
        /// retries every 10 ms on the UI thread, with no retry limit.
        /// </summary>
        protected void FindWebViewAndAssignViewModel<T>(T viewModel, IViewBase view, bool clearStack)
            where T : ViewModelBase
        {
            var webViews = GetWebViews();
            if (webViews == null || ActiveRootFrame is not ShellViewModel)
            {
                // retry
                ActiveShellFrame = viewModel;
                Task.Delay(10).ContinueWith(task =>
                {
                    RunOnUi(() =>
                    {
                        FindWebViewAndAssignViewModel(viewModel, view, clearStack);
                    });
                });
                return;
            }

            if (clearStack)
            {
                // With clearStack every web view is emptied first, so the new view lands in
                // Webview0.
                webViews.ForEach(ClearWebView);
            }

            // Web views are scanned in the fixed order 0 to 4. Back navigation only ever clears
            // the top, so occupied slots stay contiguous from Webview0 and this pick is the slot
            // just above the current top.
            var freeWebView = webViews.FirstOrDefault(item => item.GetNativeTag<IViewBase>() == null);
            if (freeWebView != null)
            {
                HideSoftKeyboard();
                SetWebViewVisibility(freeWebView, ViewStates.Visible);

                // The native tag is what marks the slot as occupied. AssignedWebView links the
                // view back to its web view.
                freeWebView.SetNativeTag(view);
                var viewWebView = view as IWebView;
                viewWebView.AssignedWebView = freeWebView;
                ActiveShellFrame = viewModel;

                // Sometimes this triggers too fast (i.e. Zoom doesn't apply)
                Task.Delay(10).ContinueWith(task =>
                {
                    RunOnUi(() =>
                    {
                        // The 10 ms later check skips OnNavigatedTo when the view was detached in
                        // the meantime, for example by a clear.
                        if (viewWebView.AssignedWebView != null)
                        {
                            view.OnNavigatedTo(MainActivity);
                        }
                    });
                });
            }

            var withViewModelWebViews = webViews.Where(item => item.GetNativeTag<IViewBase>() != null).Reverse().ToArray();
            // More than one occupied web view means a drill-down is open, so the toggle shows back
            // mode and the drawer is locked. Exactly one gives menu mode with the drawer unlocked.
            if (withViewModelWebViews.Length > 1)
            {
                DisableNavigation();
            }
            else
            {
                EnableNavigation();
            }
        }

        /// <summary>
        /// Shows the site assistant button when the shell view model allows it, and hides it
        /// otherwise. The drawer layout then gets a bottom margin of 48 passed through
        /// DisplayPixels.DisplayPxToPx when the button is visible, and 0 when hidden.
        /// </summary>
        public override void SetSiteButtonAssistantVisibility()
        {
            RunOnUi(() =>
            {
                var drawerLayout = MainActivity.FindViewById<View>(Resource.Id.drawer_layout);
                var btnSiteAssistant = MainActivity.FindViewById<View>(Resource.Id.btn_site_assistant);

                btnSiteAssistant.Visibility = ShellView.Current?.ViewModel?.CanAccessSiteAssistant ?? false ? ViewStates.Visible : ViewStates.Invisible;

                // move up if both fellow gets hit
                var layoutSiteAssistant = new LinearLayout.LayoutParams(drawerLayout.LayoutParameters);
                layoutSiteAssistant.BottomMargin = DisplayPixels.DisplayPxToPx(btnSiteAssistant.Visibility == ViewStates.Visible ? 48 : 0);
                drawerLayout.LayoutParameters = layoutSiteAssistant;
            });
        }

        /// <summary>
        /// The first call with a view model attaches a new view to the site assistant web view on
        /// the UI thread. Later calls only re-notify the existing view. The field stays null until
        /// an assignment returns a view.
        /// </summary>
        public override void LoadSiteAssistant(SiteAssistantViewModel viewModel)
        {
            if (_siteAssistantView == null && viewModel != null)
            {
                var siteAssistantWebView = MainActivity.FindViewById<WebView>(Resource.Id.siteAssistantWebView);
                RunOnUi(() =>
                {
                    _siteAssistantView = AssignViewModelToWebView(viewModel, siteAssistantWebView) as SiteAssistantView;
                });
            }
            else if (_siteAssistantView != null)
            {
                _siteAssistantView.OnNavigatedTo(MainActivity.Instance);
            }
        }

        public override void HideSiteAssistant()
        {
            if (_siteAssistantView!= null)
            {
                // Only acts once a site assistant view has been stored, and then leaves the hiding
                // to the current shell view.
                ShellView.Current.HideSiteAssistant();
            }
        }

        /// <summary>
        /// Disposes and detaches the attached view and empties the page body if it has finished
        /// loading. The field is reset so the next LoadSiteAssistant builds a fresh view.
        /// </summary>
        public override void UnloadSiteAssistant()
        {
            var siteAssistantWebView = MainActivity.FindViewById<WebView>(Resource.Id.siteAssistantWebView);
            siteAssistantWebView.GetNativeTag<IViewBase>()?.Dispose();
            siteAssistantWebView.SetNativeTag<IViewBase>(null);
            siteAssistantWebView.EvaluateJavascript("if(document.readyState === 'complete') { document.body.innerHTML = ''; }", null);
            _siteAssistantView = null;
        }

        /// <summary>
        /// Attaches a view to a given web view outside the stack. While the shell root or the stack
        /// web views are missing, it returns null and retries itself every 100 ms on the UI thread.
        /// It throws for a null web view, or when the built view is not an IWebView.
        /// </summary>
        public IWebView AssignViewModelToWebView(ViewModelBase viewModel, WebView webView)
        {
            var webViews = GetWebViews();
            if (webViews == null || ActiveRootFrame is not ShellViewModel)
            {
                Task.Delay(100).ContinueWith(task =>
                {
                    RunOnUi(() =>
                    {
                        AssignViewModelToWebView(viewModel, webView);
                    });
                });
                return null;
            }
            var type = viewModel?.GetType();
            // A null view model gives a null type, and the dictionary indexer throws
            // ArgumentNullException for it. A view that is not an IWebView becomes null and fails
            // the check below.
            var view = ViewModelToView[type](viewModel) as IWebView;

            if (webView == null)
            {
                throw new NullReferenceException("webView required");
            }

            if (view == null)
            {
                throw new NullReferenceException($"Could not find view for {type}");
            }

            HideSoftKeyboard();
            SetWebViewVisibility(webView, ViewStates.Visible);

            webView.SetNativeTag(view);
            view.AssignedWebView = webView;

            // Sometimes this triggers too fast (i.e. Zoom doesn't apply)
            Task.Delay(10).ContinueWith(task =>
            {
                RunOnUi(() =>
                {
                    if (view.AssignedWebView != null)
                    {
                        (view as IViewBase).OnNavigatedTo(MainActivity);
                    }
                });
            });

            return view;
        }

        /// <summary>
        /// Hides the web view first, then disposes and detaches its view, which frees the slot. It
        /// then resets the page: it fires an 'AndroidResetBody' event for the page's own handlers
        /// and, if the document has loaded, empties the body.
        /// </summary>
        protected void ClearWebView(WebView webView)
        {
            SetWebViewVisibility(webView, ViewStates.Invisible);

            webView.GetNativeTag<IViewBase>()?.Dispose();
            webView.SetNativeTag<IViewBase>(null);
            webView.EvaluateJavascript("document.dispatchEvent(new Event('AndroidResetBody'));", null);
            webView.EvaluateJavascript("if(document.readyState === 'complete') { document.body.innerHTML = ''; }", null);
        }

        /// <summary>
        /// Calls the page hook in the topmost occupied web view, if the page defines one. Nothing
        /// happens when no web view is occupied or the web views are missing.
        /// </summary>
        public void OnSoftKeyboardShown()
        {
            var webView = GetWebViews()?
                .Where(item => item.GetNativeTag<IViewBase>() != null)
                .LastOrDefault();

            if (webView == null)
                return;

            webView.EvaluateJavascript("if(window.ApeSoftKeyboardShown) { window.ApeSoftKeyboardShown(); }", null);
        }

        /// <summary>
        /// Passes the new height to the root view and to the topmost attached web view, if either
        /// exists.
        /// </summary>
        public void OnLayoutSizeChanged(int height)
        {
            _currentRootView?.OnLayoutSizeChanged(height);
            GetWebViews()?
                .Select(item => item.GetNativeTag<IViewBase>())
                .LastOrDefault(item => item != null)?
                .OnLayoutSizeChanged(height);
        }

        private int _minHeight = int.MaxValue;

        /// <summary>
        /// Shows or hides the web view together with its background layout. That layout's resource
        /// name is the name ReverseIdLookup gives for the web view's id with "background" appended.
        /// An id of 0 or below means no such layout exists, and only the web view is changed.
        /// </summary>
        protected void SetWebViewVisibility(WebView webView, ViewStates viewState)
        {
            var webViewName = Resource.ReverseIdLookup(webView.Id);
            // update content background
            int backgroundId = Resource.NameToId(webViewName + "background");
            if (backgroundId > 0)
            {
                var webViewBackground = MainActivity.FindViewById<LinearLayout>(backgroundId);
                if (webViewBackground != null)
                {
                    webViewBackground.Visibility = viewState;
                }
            }
            webView.Visibility = viewState;
        }

        /// <summary>
        /// Returns the five web views in stack order, Webview0 first. If any of them is missing it
        /// returns null, and callers treat null as a signal to retry or skip.
        /// </summary>
        protected List<WebView> GetWebViews()
        {
            var webView0 = MainActivity.FindViewById<WebView>(Resource.Id.Webview0);
            var webView1 = MainActivity.FindViewById<WebView>(Resource.Id.Webview1);
            var webView2 = MainActivity.FindViewById<WebView>(Resource.Id.Webview2);
            var webView3 = MainActivity.FindViewById<WebView>(Resource.Id.Webview3);
            var webView4 = MainActivity.FindViewById<WebView>(Resource.Id.Webview4);

            var list = new List<WebView> { webView0, webView1, webView2, webView3, webView4 };

            // this still is the initial state, therefore webviews are not yet available
            // return null, to retry later (webviews are initialized by NavigateRootFrame)
            return list.Any(v => v == null) ? null : list;
        }

        /// <summary>
        /// Runs the synchronous back navigation. The returned task is already complete while the UI
        /// work may still be pending.
        /// </summary>
        public override Task NavigateShellFrameBackAsync()
        {
            NavigateShellFrameBack();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Pops the top web view on the UI thread. At least two must be occupied, so the bottom
        /// view is never removed. The one beneath becomes active and is told it is showing again.
        /// Drawer mode is then recounted: three occupied drop to two and stay in back mode, while
        /// two drop to one and return to menu mode.
        /// </summary>
        public override void NavigateShellFrameBack()
        {
            RunOnUi(() =>
            {
                /* This is implemented as a callback, because the back button
                * should not apply the pending input, rather let the last one stay */
                BackOverride?.Invoke();

                var webViews = GetWebViews();
                var withViewModelWebView = webViews
                    .Where(item => item.GetNativeTag<IViewBase>() != null)
                    .Reverse()
                    .ToArray();

                // After Reverse, index 0 is the topmost occupied web view and index 1 is the one
                // beneath it.
                if (withViewModelWebView.Length >= 2)
                {
                    HideSoftKeyboard();
                    ClearWebView(withViewModelWebView[0]);
                    var view = withViewModelWebView[1].GetNativeTag<IViewBase>();
                    view?.OnShowing();
                    ActiveShellFrame = view?.ViewModelBase;
                }

                // Recounted after the clear, because the earlier array still includes the removed
                // web view.
                withViewModelWebView = webViews.Where(item => item.GetNativeTag<IViewBase>() != null).Reverse().ToArray();
                if (withViewModelWebView.Length > 1)
                {
                    DisableNavigation();
                }
                else
                {
                    EnableNavigation();
                }
            });
        }

        /// <summary>
        /// Pops the top and then navigates. NavigateShellFrame passes clearStack true, so every web
        /// view is emptied before the new view is attached.
        /// </summary>
        public override void ReplaceShellFrame<T>(T viewModel = null)
        {
            RunOnUi(() =>
            {
                NavigateShellFrameBack();
                NavigateShellFrame<T>(viewModel);
            });
        }

        /// <summary>
        /// Polling interval in seconds, taken from the organisation setting. It is 15 when there is
        /// no shell view model or state container.
        /// </summary>
        private int DefaultClientPollingInterval => ShellView.Current?.ViewModel?.CoreStateContainer?.Organisation.DefaultClientPollingInterval ?? 15;

        /// <summary>
        /// Slows syncing while the app is paused to ten times the interval, for example 15 s
        /// becomes 150 s. OnResume restores the normal interval.
        /// </summary>
        public void OnPause()
        {
            ShellView.Current?.ViewModel?.SetSyncAllInterval(TimeSpan.FromSeconds(DefaultClientPollingInterval * 10));
        }

        /// <summary>
        /// Rebuilds the toolbar and drawer wiring, restores the earlier navigation lock, and
        /// notifies the root view and the topmost web view view. The topmost view is only notified
        /// if its view model is already navigated to.
        /// </summary>
        public void OnResume()
        {
            RunOnUi(() =>
            {
                // Captured first, because EnableNavigation always sets AllowNavigation to true.
                var allowNavigation = AllowNavigation;
                inited = false;
                EnableNavigation();
                if (!allowNavigation)
                {
                    DisableNavigation();
                }

                // notify root view to start reload if it was blocked visibility-state
                _currentRootView?.OnShowing();

                // notify current web views to startup
                var webView = this.GetWebViews()?.LastOrDefault(item => item.GetNativeTag<IViewBase>() != null);
                var view = webView?.GetNativeTag<IViewBase>();

                if (view?.ViewModelBase?.IsNavigatedTo == true)
                {
                    view.OnShowing();
                }
            });

            ShellView.Current?.ViewModel?.SetSyncAllInterval(TimeSpan.FromSeconds(DefaultClientPollingInterval));
        }

        /// <summary>
        /// A modal is a drill-down with navigation locked. ActiveModals counts how many pops
        /// DismissModal may still undo.
        /// </summary>
        public override void ShowModal<T>(T viewModel = null, bool retainOwnership = false)
        {
            RunOnUi(() =>
            {
                DisableNavigation();
                ActiveModals.Add(viewModel);
                NavigateShellFrameDrillDown(viewModel, retainOwnership);
            });
        }

        /// <summary>
        /// Removes the newest modal and pops one web view. Navigation is unlocked only when this
        /// call closes the last modal. For example, with two modals open, one dismissal leaves one
        /// modal and the drawer stays locked.
        /// </summary>
        public override void DismissModal()
        {
            RunOnUi(() =>
            {
                var lastActiveModalsCount = ActiveModals.Count;
                if (ActiveModals.Count > 0)
                {
                    // remove the last one and navigate back
                    ActiveModals.Remove(ActiveModals.Last());
                    NavigateShellFrameBack();
                }

                // Comparing with the count taken before removal keeps a call with no modals open
                // from unlocking navigation.
                if (lastActiveModalsCount > 0 && ActiveModals.Count == 0)
                {
                    // switch back to normal interaction
                    EnableNavigation();
                }
            });
        }
        /// <summary>
        /// Shows a dialog that can only be closed by a button. The first command goes to the
        /// positive button, the second to the neutral and the third to the negative, and any
        /// further commands get no button. The task completes with the command of the pressed
        /// button.
        /// </summary>
        public override Task<IAppMessageCommand> ShowMessage(AppMessage message)
        {
            var tcs = new TaskCompletionSource<IAppMessageCommand>();

            RunOnUi(() =>
            {
                Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(MainActivity);
                builder.SetTitle(message.Title);
                builder.SetMessage(message.Text);

                // A null list compares as not greater than 0, so a null list and an empty list
                // both fall back to a single OK command.
                var commands = (message.Commands?.Count > 0)
                    ? message.Commands
                    : new List<IAppMessageCommand>
                    {
                        AppMessage.OkCommand
                    };

                var action1 = commands.Skip(0).FirstOrDefault();
                if (action1 != null)
                {
                    builder.SetPositiveButton(action1.Label, (s, e) =>
                    {
                        tcs.SetResult(action1);
                    });
                }

                var action2 = commands.Skip(1).FirstOrDefault();
                if (action2 != null)
                {
                    builder.SetNeutralButton(action2.Label, (s, e) =>
                    {
                        tcs.SetResult(action2);
                    });
                }

                var action3 = commands.Skip(2).FirstOrDefault();
                if (action3 != null)
                {
                    builder.SetNegativeButton(action3.Label, (s, e) =>
                    {
                        tcs.SetResult(action3);
                    });
                }

                var dialog = builder.Create();
                dialog.SetCancelable(false);
                dialog.SetCanceledOnTouchOutside(false);
                dialog.Show();
            });

            // After any button press OnResume runs, which restores the navigation state and
            // notifies the visible views.
            tcs.Task.ContinueWith(task =>
            {
                OnResume();
            });

            return tcs.Task;
        }

        /// <summary>
        /// Opens a chooser limited to email apps, with subject, body, an optional recipient and
        /// file attachments. Each attachment is written into the downloads folder and shared
        /// through the file provider authority "&lt;package&gt;.provider". The task completes when
        /// the chooser returns, whatever the user did there.
        /// </summary>
        public override Task ComposeEmail(string subject, string body, string recipient, List<Tuple<string, byte[]>> attachments)
        {
            var tcs = new TaskCompletionSource<bool>();

            // Define intent for email
            var email = new Intent(Intent.ActionSendMultiple);
            email.SetType("*/*");
            if (!string.IsNullOrWhiteSpace(recipient))
            {
                email.PutExtra(Intent.ExtraEmail, new string[] { recipient });
            }

            email.PutExtra(Intent.ExtraSubject, subject);
            email.PutExtra(Intent.ExtraText, body);

            if (attachments != null && attachments.Count > 0)
            {
                // The Select is lazy, so the files are written and CombineWithinFolder can throw
                // when ToList runs. Null attachments are skipped.
                var uris = attachments
                    .Where(a => a != null)
                    .Select(attachment =>
                    {
                        var attachedFilePath = CombineWithinFolder(VelteVik.Common.FileIO.GetFolderPath(VelteVik.Common.Folder.Downloads), attachment.Item1);
                        System.IO.File.WriteAllBytes(attachedFilePath, attachment.Item2);
                        return FileProvider.GetUriForFile(MainActivity.BaseContext, MainActivity.BaseContext.PackageName + ".provider", new AndroidFile(attachedFilePath));
                    });
                email.PutParcelableArrayListExtra(Intent.ExtraStream, uris.OfType<IParcelable>().ToList());
            }

            void OnEmailResult(Intent item) => tcs.SetResult(true);

            MainActivity.StartActivityForResult(CreateEmailOnlyChooserIntent(email, "Send"), (Action<Intent>)OnEmailResult);
            return tcs.Task;
        }

        /// <summary>
        /// Resolves both paths in full and requires the result to lie inside the base folder. The
        /// prefix includes a trailing separator, so "/data/dl2/x" does not count as inside
        /// "/data/dl". For example, "a.pdf" gives "/data/dl/a.pdf", while "../x" gives "/data/x"
        /// and throws. An empty folder means the current directory.
        /// </summary>
        private static string CombineWithinFolder(string folder, string fileName)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            var fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            var prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(prefix, StringComparison.Ordinal))
            {
                throw new UnauthorizedAccessException($"File name '{fileName}' is not valid");
            }
            return fullPath;
        }

        /// <summary>
        /// Limits the chooser to apps that handle mailto. Each such app gets a copy of the source
        /// intent pinned to its package. The first copy is the chooser's main intent and the rest
        /// are added as initial intents. With no mail app found, a plain chooser over the source
        /// intent is returned.
        /// </summary>
        private Intent CreateEmailOnlyChooserIntent(Intent source, string chooserTitle)
        {
            List<Intent> targetedShareIntents = new List<Intent>();

            Intent emailIntent = new Intent(Intent.ActionSendto, Android.Net.Uri.FromParts("mailto", "info@domain.com", null));
            List<ResolveInfo> resInfo = MainActivity.PackageManager.QueryIntentActivities(emailIntent, 0).ToList();
            foreach (ResolveInfo resolveInfo in resInfo)
            {
                Intent targetedShareIntent = new Intent(source);
                targetedShareIntent.SetPackage(resolveInfo.ActivityInfo.PackageName);
                targetedShareIntents.Add(targetedShareIntent);
            }

            if (targetedShareIntents.Count > 0)
            {
                Intent chooserIntent = Intent.CreateChooser(targetedShareIntents.First(), chooserTitle);
                if (targetedShareIntents.Count > 1)
                {
                    chooserIntent.PutExtra(Intent.ExtraInitialIntents, targetedShareIntents.Skip(1).OfType<IParcelable>().ToArray());
                }
                return chooserIntent;
            }

            return Intent.CreateChooser(source, chooserTitle);
        }

        /// <summary>
        /// Sets AllowNavigation and puts the toggle in menu mode with the drawer unlocked. Until
        /// inited is true, it first makes the toolbar the action bar and creates a new drawer
        /// toggle with a custom icon. It also installs one click handler that decides between
        /// opening the drawer and going back at click time.
        /// </summary>
        public override void EnableNavigation()
        {
            // move along from here
            AllowNavigation = true;

            if (!inited)
            {
                // set default hamburger menu button
                _drawerLayout = MainActivity.FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
                var toolbar = MainActivity.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                // sething for activity
                MainActivity.SetSupportActionBar(toolbar);
                MainActivity.SupportActionBar.SetTitle(Resource.String.app_name);

                // release old settings
                if (_actionBarDrawerToggle != null)
                {
                    // Removes the previous toggle from the drawer so a rebuild after OnResume does
                    // not leave two listeners reacting to drawer events.
                    _drawerLayout.RemoveDrawerListener(_actionBarDrawerToggle);
                }

                _actionBarDrawerToggle = new ActionBarDrawerToggle(MainActivity,
                                                                   _drawerLayout,
                                                                   toolbar,
                                                                   Resource.String.navigation_drawer_open, // open description for accessibility: "Open navigation drawer"
                                                                   Resource.String.navigation_drawer_close // close description for accessibility: "Close navigation drawer"
                                                                   );
                // ic_ape_nav
                _actionBarDrawerToggle.SetHomeAsUpIndicator(Resource.Drawable.ic_ape_nav);

                // add it and make sure our definitions are applied
                _drawerLayout.AddDrawerListener(_actionBarDrawerToggle);
                _actionBarDrawerToggle.SyncState();

                // The toolbar's navigation click reads DrawerIndicatorEnabled at click time. Menu
                // mode opens the drawer, and back mode forwards to the activity's back handling.
                toolbar.SetNavigationOnClickListener(
                    // LISTENER
                    new OnClickListenerDelegate<View>(()=>
                    {
                        if (_actionBarDrawerToggle.DrawerIndicatorEnabled)
                        {
                            _drawerLayout.OpenDrawer((int)GravityFlags.Start);
                            Analytics.TrackEvent("EnableNavigation", new Dictionary<string, string>
                            {
                                {"last_ui_action", $"drawer_menu_opened" }
                            });
                        }
                        else
                        {
                            MainActivity.OnBackPressed();
                            Analytics.TrackEvent("EnableNavigation", new Dictionary<string, string>
                            {
                                {"last_ui_action", $"back_pressed" }
                            });
                        }
                    })
                );

                inited = true;
            }

            _actionBarDrawerToggle.DrawerIndicatorEnabled = true;
            _drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeUnlocked);
        }

        /// <summary>
        /// Needs EnableNavigation to have run at least once, because the toggle and drawer fields
        /// are only set there.
        /// </summary>
        public override void DisableNavigation()
        {
            AllowNavigation = false;
            _actionBarDrawerToggle.DrawerIndicatorEnabled = false;
            _drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
        }

        public override void LaunchUrl(string url)
        {
            if (url.StartsWith("~/"))
            {
                url = url.Replace("~", CurrentServer);
                var parameterDelimiter = url.Contains("?") ? "&" : "?";
                url = @"http://" + url + parameterDelimiter + "email=" + CurrentUser.Email.ToLower();
            }

            RunOnUi(() =>
            {
                var intent = new Intent(Intent.ActionView);
                intent.SetData(Android.Net.Uri.Parse(url));

                // The intent only starts when some activity can handle it. Otherwise nothing
                // happens.
                if (intent.ResolveActivity(this.MainActivity.PackageManager) != null)
                {
                    this.MainActivity.StartActivity(intent);
                }
            });
        }

        /// <summary>
        /// Blocks the calling thread for the given time.
        /// </summary>
        public override void Sleep(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// Acts only when a view has focus, and uses that view's window token to close the
        /// keyboard.
        /// </summary>
        public void HideSoftKeyboard()
        {
            var focused = this.MainActivity.CurrentFocus;
            if (focused != null)
            {
                var keyboard = this.MainActivity.GetSystemService(MainActivity.InputMethodService) as InputMethodManager;
                keyboard?.HideSoftInputFromWindow(focused.WindowToken, HideSoftInputFlags.None);
            }
        }

        public string RootUrl
        {
            get
            {
                // Lower-cases the server name, with "unknown" when none is set. ToRelativeUrlRegex
                // matches this prefix and strips it back off.
                return "http://private.ape/customer_" + (this.CurrentServer ?? "unknown").ToLowerInvariant();
            }
        }

        public string ToRelativeUrl(string url)
        {
            return ToRelativeUrlRegex.Replace(url, "");
        }

        public override void ShowToast(string message, bool isLong = false)
        {
            RunOnUi(() =>
            {
                Toast.MakeText(MainActivity, message, isLong ? ToastLength.Long : ToastLength.Short).Show();
            });
        }

        /// <summary>
        /// Runs form rules as page script and caches the answer. IsReady becomes true once the
        /// script's callback has been handled. The query methods read _fieldResults, which is null
        /// until then, so callers need IsReady first.
        /// </summary>
        private class ApeAndroidFormStateEvaluator : SectionFieldBase.IFormState, IDisposable, SectionFieldBase.IFormValidator
        {
            /// <summary>
            /// Shape of the JSON the script returns. The property names match its keys, which is
            /// why they are lower camel case.
            /// </summary>
            private class Result
            {
                public bool canChangeImages { get; set; }

                public ResultEntry[] fieldResults { get; set; }
            }

            private class ResultEntry
            {
                public int field_id { get; set; }

                public bool isVisible { get; set; }

                public bool isEnabled { get; set; }

                public bool isWriteable { get; set; }

                public bool enforceValidation { get; set; }
            }

            private bool _canChangeImages;
            /// <summary>
            /// Field results grouped by field id. When an id appears more than once the first entry
            /// wins. A missing id gives an empty group, and the query methods then use their
            /// defaults.
            /// </summary>
            private ILookup<int, ResultEntry> _fieldResults;

            private class EvaluateCallback : Java.Lang.Object, IValueCallback
            {
                private ApeAndroidFormStateEvaluator _parent;
                public EvaluateCallback(ApeAndroidFormStateEvaluator ev)
                {
                    _parent = ev;
                }

                /// <summary>
                /// WebView passes the script's result as JSON text. When that text is a JSON
                /// string, it is parsed a second time to reach the object inside. Any value that is
                /// not an object, such as null, leaves the result null. Parse errors are logged and
                /// treated the same way, so IsReady still becomes true, with empty results and no
                /// image changes.
                /// </summary>
                public void OnReceiveValue(Java.Lang.Object value)
                {
                    Result result = null;
                    try
                    {
                        // the script's value comes JSON-encoded; a string value holds the JSON once more
                        var token = JToken.Parse(value?.ToString() ?? "null");
                        if (token.Type == JTokenType.String)
                        {
                            token = JToken.Parse(token.Value<string>());
                        }
                        result = token.Type == JTokenType.Object ? token.ToObject<Result>() : null;
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex);
                    }

                    _parent._canChangeImages = result?.canChangeImages ?? false;
                    _parent._fieldResults = (result?.fieldResults ?? new ResultEntry[0]).ToLookup(r => r.field_id);
                    _parent.IsReady = true;
                }
            }

            public bool IsReady { get; private set; }

            /// <summary>
            /// Wraps every field of every section as a FormStateField, turns the user, the fields
            /// and the options into JSON, and calls a window function with those three arguments.
            /// asValidator picks the validator function or the state function.
            /// </summary>
            public ApeAndroidFormStateEvaluator(WebView webView, SectionFieldBase.FormStateUser user, Template template, IFormBase form, bool asValidator)
            {
                var fieldValues = template.Sections.Values.SelectMany(section => section.Fields.Values.Select(field => new
                {
                    section,
                    field
                })).Select(item => new SectionFieldBase.FormStateField(item.section, item.field, form)).ToList();
                var fieldValuesJson = fieldValues.AsJson();
                var currentUserJson = user.AsJson();
                var optionsJson = new
                {
                    // FormState
                    lockByApproval = template.LockByApproval,
                }.AsJson();

                var function = asValidator
                    ? "ApeAndroidFormValidator.getValidator"
                    : "ApeAndroidFormState.getState";

                Container.Get<IApp>().RunOnUi(() =>
                {
                    // The JSON text is placed directly into the script as object literals. The
                    // call runs on the UI thread, which the web view needs.
                    webView.EvaluateJavascript($"window.{function}({currentUserJson}, {fieldValuesJson}, {optionsJson})", new EvaluateCallback(this));
                });
            }

            public bool CanChangeImages()
            {
                return _canChangeImages;
            }

            public bool IsEnabled(SectionFieldBase.FormStateField field)
            {
                // A field with no result counts as enabled. IsVisible and IsWriteable also default
                // to true, while EnforceValidation defaults to false.
                return _fieldResults[field.field_id].FirstOrDefault()?.isEnabled ?? true;
            }

            public bool IsVisible(SectionFieldBase.FormStateField field)
            {
                return _fieldResults[field.field_id].FirstOrDefault()?.isVisible ?? true;
            }

            public bool IsWriteable(SectionFieldBase.FormStateField field)
            {
                return _fieldResults[field.field_id].FirstOrDefault()?.isWriteable ?? true;
            }

            public bool EnforceValidation(SectionFieldBase.FormStateField field)
            {
                return _fieldResults[field.field_id].FirstOrDefault()?.enforceValidation ?? false;
            }

            public void Dispose()
            {
            }
        }

        /// <summary>
        /// Form-state factory wired in the constructor. It differs from the validator factory only
        /// in the asValidator flag.
        /// </summary>
        private SectionFieldBase.IFormState CreateFormStateEvaluator(SectionFieldBase.FormStateUser user, Template template, IFormBase form)
        {
            return CreateApeAndroidFormStateEvaluator(user, template, form, false);
        }

        private SectionFieldBase.IFormValidator CreateFormValidatorEvaluator(SectionFieldBase.FormStateUser user, Template template, IFormBase form)
        {
            return CreateApeAndroidFormStateEvaluator(user, template, form, true);
        }

        /// <summary>
        /// Always evaluates in Webview0, the bottom of the stack, whatever the form's own web view
        /// is.
        /// </summary>
        private ApeAndroidFormStateEvaluator CreateApeAndroidFormStateEvaluator(SectionFieldBase.FormStateUser user, Template template, IFormBase form, bool asValidator)
        {
            var webView0 = MainActivity.FindViewById<WebView>(Resource.Id.Webview0);

            return new ApeAndroidFormStateEvaluator(webView0, user, template, form, asValidator);
        }

        /// <summary>
        /// Lower-case hex of the MD5 hash, two characters per byte, so 16 bytes give a 32-character
        /// string.
        /// </summary>
        public override string GenerateMD5(byte[] data)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            var hash = md5.ComputeHash(data);

            return string.Join("", hash.Select(item => item.ToString("x2")));
        }

        /// <summary>
        /// Opens an attachment in an external app. The cached copy in the downloads folder is named
        /// by the content MD5, so the same content is written only once. A refused storage
        /// permission returns silently. With no app able to open it, the file is copied to public
        /// downloads and the downloads view opens. Any other failure shows an error dialog and is
        /// logged.
        /// </summary>
        public override async Task ViewFileWithDefaultApp(IProjectStateContainer stateContainer, File blobFile)
        {
            try
            {
                var context = MainActivity.BaseContext;
                var tempFilePath = CombineWithinFolder(VelteVik.Common.FileIO.GetFolderPath(VelteVik.Common.Folder.Downloads), blobFile.DataMD5 + ".tmp");

                var tempFile = new AndroidFile(tempFilePath);

                // request permissions
                if (!await MainActivity.Instance.RequestPermissions(Android.Manifest.Permission.WriteExternalStorage))
                {
                    return;
                }

                // if not in cash yet
                if (!tempFile.Exists())
                {
                    var fileData = stateContainer.GetAttachment(blobFile);

                    // save data
                    using (var fos = new Java.IO.FileOutputStream(tempFile))
                    {
                        await fos.WriteAsync(fileData);
                    }
                }

                // we either just wrote the file or it already existed, so lets go
                try
                {
                    var authority = MainActivity.BaseContext.PackageName + ".provider";
                    var contentUri = FileProvider.GetUriForFile(context, authority, tempFile);
                    var intent = new Intent(Intent.ActionView)
                        .SetDataAndType(contentUri, blobFile.ContentType)
                        .AddFlags(ActivityFlags.NewTask)
                        .AddFlags(ActivityFlags.GrantReadUriPermission);
                    context.StartActivity(intent);
                }
                catch (ActivityNotFoundException)
                {
                    // Copies the file under the blob's own name, which CombineWithinFolder checks.
                    // An existing file of that name is overwritten.
                    CopyFileToDownloads(tempFile.Path, blobFile);
                    ShowToast(blobFile.Name + " saved to Downloads", true);

                    // potential fallback if no activity for path exists, then at least open downloads view
                    context.StartActivity(new Intent(Android.App.DownloadManager.ActionViewDownloads));
                }
            }
            catch (Exception e)
            {
                await ShowMessage(new AppMessage()
                {
                    Title = "Error",
                    Text = "Was not able to open the file (" + e.Message + ")"
                });
                Log.Debug().Submit(e, "Could not view file");
            }
        }

        /// <summary>
        /// Copies into the public downloads directory and registers the copy as a completed
        /// download with its type and length. The last argument shows a notification for it.
        /// </summary>
        private void CopyFileToDownloads(string sourcePath, File blobFile)
        {
            var downloadManager = Android.App.DownloadManager.FromContext(MainActivity.BaseContext);
            var destPath = CombineWithinFolder(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).Path, blobFile.Name);
            System.IO.File.Copy(sourcePath, destPath, true);
            var file = new FileInfo(destPath);

            downloadManager.AddCompletedDownload(blobFile.Name, blobFile.Name, true, blobFile.ContentType, destPath, file.Length, true);
        }

        /// <summary>
        /// Opens the app's store listing. StartActivity throws if no activity handles the URI.
        /// </summary>
        public override void LaunchUpgrade()
        {
            var uri = Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=com.lornero.android");
            var intent = new Android.Content.Intent(Intent.ActionView, uri);
            MainActivity.StartActivity(intent);
        }

        public override bool CanShowHelpAndSupport()
        {
            // Help and support is always offered on Android.
            return true;
        }

        public override void ShowHelpCenter()
        {
            HelpCenterActivity.Builder()
                .Show(MainActivity.Instance);
        }

        public override void ShowHelpAndSupport()
        {
            // Opens the messaging screen with the chat engine. The pre-chat form requires
            // department, name and email.
            var chatEngine = Syravo.Chat.ChatEngine.Engine();
            var chatConfiguration = ChatConfiguration.InvokeBuilder()
                .WithDepartmentFieldStatus(PreChatFormFieldStatus.Required)
                .WithNameFieldStatus(PreChatFormFieldStatus.Required)
                .WithEmailFieldStatus(PreChatFormFieldStatus.Required)
                .Build();

            MessagingActivity.Builder()
                .WithEngines(chatEngine)
                .Show(MainActivity.Instance, chatConfiguration);
        }
    }
}

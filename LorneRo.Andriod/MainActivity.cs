/*
 * Boots the app as the launcher activity. On a first create it inflates the layout and then, on a
 * background task, wires the logging hooks, platform implementations and global flags, creates and
 * registers the app object in Container, starts a one-minute timer that sends queued log messages
 * to Airbrake, and navigates to login on the UI thread. Log messages go through
 * Log_MessageSubmitted into a bounded history and a server queue, which ProcessServerQueue drains
 * in batches. The activity also maps request codes to callbacks for activity results and
 * permission requests, and picks what Back does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using VelteVik.Common;
using VelteVik.Data.Storage;
using LorneRo.Andriod;
using LorneRo.Shared.ViewModel;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using AndroidX.DrawerLayout.Widget;
using SQLite.Net.Interop;
using SQLite.Net.Platform.ApeXamarinAndroid;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Sharpbrake.Client;
using Sharpbrake.Client.Model;

namespace LorneRo.Andriod
{
  [Activity(Label = "LorneRo", MainLauncher = true, Icon = "@mipmap/ic_launcher", LaunchMode = LaunchMode.SingleTask, AlwaysRetainTaskState = true, WindowSoftInputMode = SoftInput.AdjustResize, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.ScreenLayout | ConfigChanges.KeyboardHidden | ConfigChanges.Keyboard)]
  public class MainActivity : AppCompatActivity
  {

    public static MainActivity Instance { get; set; }
    public static RelativeLayout RootView { get; set; }
    public MainActivity()
    {
      // Set in the constructor, so Instance is available before OnCreate runs; the background
      // startup reads Instance.Intent through it.
      Instance = this;
    }

    protected override void OnNewIntent(Intent intent)
    {
      base.OnNewIntent(intent);
      // With LaunchMode SingleTask, relaunching through a link delivers the intent here instead of
      // creating a new activity, so the token has to be checked again.
      CheckForAuthToken(intent);
    }

    /// <summary>
    /// Checks the intent for an auth_token url parameter and attempts to login with auth token if exists.
    /// </summary>
    protected async void CheckForAuthToken(Intent intent)
    {
      // Data is null when the app is opened without a URI, for example from the launcher icon, and
      // then nothing happens.
      if (intent.Data != null)
      {
        var authToken = intent.Data.GetQueryParameter("auth_token");
        if (!string.IsNullOrWhiteSpace(authToken))
        {
          await LoginViewModel.LoginWithAuthToken(Container.Get<IApp>(), authToken);
        }
      }

    }
    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);




      Syravo.Chat.Chat.Instance.Init(Android.App.Application.Context, "YOUR_CHAT_ACCOUNT_KEY");
      Syravo.Core.Syravo.Instance.Init(Android.App.Application.Context,
                    "https://support.example",
                    "YOUR_SYRAVO_APP_ID",
                    "YOUR_SYRAVO_CLIENT_ID");

      Syravo.Core.IIdentity identity = new Syravo.Core.AnonymousIdentity();
      Syravo.Core.Syravo.Instance.Identity = (Syravo.Core.IIdentity)identity;
      Syravo.Support.Support.Instance.Init(Syravo.Core.Syravo.Instance);


      // RootView is static, so it survives when the activity is recreated in the same process;
      // only the first creation inflates the layout and runs the startup below.
      if (RootView == null)
      {
        SetContentView(Resource.Layout.activity_main);
      }
      else
      {
        (((View)RootView).Parent as ContentFrameLayout).RemoveView(RootView);
        // The view is detached from the previous activity's content frame first, because a view
        // cannot have two parents. The early return skips the background startup, so the services
        // stay registered once; only the app's activity reference and the keyboard watcher move to
        // the new instance.
        SetContentView(RootView);
        Container.Get<ApeAndriodApp>().MainActivity = this;
        ApeAndroidKeyboardWatcher.WatchActivity(this, Resource.Id.main_content);
        return;
      }


      RootView = FindViewById<RelativeLayout>(Resource.Id.root_view);
      ApeAndroidKeyboardWatcher.WatchActivity(this, Resource.Id.main_content);

      // The context is read here because inside Task.Run the thread has no UI context; the app
      // object uses it to marshal work back to the UI thread.
      var syncContext = Android.App.Application.SynchronizationContext; //must be called from ui thread
      Task.Run(() =>
      {

        // These hooks are evaluated lazily on each log call. Until the app is registered below,
        // Container.Get can return null, which is why they use null-conditional access.
        Log.AppInfo = () => Container.Get<IApp>()?.AppInfo;
        Log.PlatformInfo = () => Container.Get<IApp>()?.PlatformInfo;
        Log.CurrentUser = () => Container.Get<IApp>()?.CurrentUser?.Email;
        Log.GlobalState = () => GetLogGlobalState();
        Log.MessageSubmitted += Log_MessageSubmitted;

        ApeConstants.WarnVersionHeader = "X-APE-Android-Warn-Version";
        ApeConstants.LockoutVersionHeader = "X-APE-Android-Lockout-Version";
        ApeConstants.RequireFullSyncBeforeProjectSelection = true;
        ApeConstants.ViewModelsAreDirectlyBoundToUi = false;
        ApeConstants.WbsPickerSupportsHierarchy = false;
        ApeConstants.ManageNavigationInForm = false;

        FileIO.Implementation = new ApeAndroidFileIO();
        Crypto.Implementation = new ApeAndriodCrypto();        
        StateContainerPersistenceAdapterSqlLite.Platform = new SQLitePlatformApeAndroid();
        CoreStateContainer.PersistenceAdapterFactory = (state) => new StateContainerPersistenceAdapterSqlLite(state);
        ProjectStateContainer.PersistenceAdapterFactory = (state) => new StateContainerPersistenceAdapterSqlLite(state);

        LongRunningTask.RevertToNormalTask = true;
        DelegateCommand.AllowAsync = false;

        CameraViewModel.CreateThumbnail = (imageBytes) =>
        {
          var bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
          byte[] thumbnailBytes = null;
          var thumbnailSize = new System.Drawing.Size(160, 160);
          CaptureDeviceFileWebApi.SaveBitmap(bitmap, 0, thumbnailSize, thumbnailSize, true, (bytes) => Task.FromResult<byte[]>(thumbnailBytes = bytes));

          return Task.FromResult<byte[]>(thumbnailBytes);
        };
        var app = new ApeAndriodApp(this, syncContext);


        // The device id is generated once and persisted, so later launches reuse the stored value.
        var clientId = app.GetSetting<string>(AppSetting.DeviceId);
        if (string.IsNullOrWhiteSpace(clientId))
        {
          clientId = Guid.NewGuid().ToString();
          app.SetSetting<string>(AppSetting.DeviceId, clientId);
        }

        // One instance is registered under three keys, so every lookup returns the same object.
        Container.Register<ApeAndriodApp>(app);
        Container.Register<IApp>(app);
        Container.Register<ISettingsProvider>(app);

        // Every minute ProcessServerQueue is attempted; the subscription is kept in _logWatcher.
        _logWatcher = Observable.Interval(TimeSpan.FromMinutes(1)).Subscribe(async item =>
        {
          await ProcessServerQueue();
        });

        // Navigation has to run on the UI thread. The auth token from the launch intent is checked
        // before the login frame is shown.
        app.RunOnUi(() =>
        {
          CheckForAuthToken(Instance.Intent);
          app.NavigateRootFrame<LoginViewModel>();
        });

        app.InitializeLocationUpdates();
      });
    }

    /// <summary>
    /// Builds the state attached to each log entry. Before the app is registered it returns
    /// "AppInitialization". For a ShellViewModel root with project 42 and two modals it yields
    /// rootFrame, shellFrame, modals "A,B" and projectId 42; without a project, projectId is left
    /// out.
    /// </summary>
    private object GetLogGlobalState()
    {
      var app = Container.Get<IApp>();
      if (app == null) return "AppInitialization";
      var rootFrame = app.ActiveRootFrame?.GetType()?.Name;
      var shellFrame = app.ActiveShellFrame?.GetType()?.Name;
      var modals = string.Join(",", (app.ActiveModals.Select(item => item.GetType().Name)));
      int? projectId = (app.ActiveRootFrame as ShellViewModel)?.CurrentProject?.Project?.Id;
      if (projectId != null)
      {
        return new { rootFrame, shellFrame, modals, projectId };
      }
      return new { rootFrame, shellFrame, modals };
    }

    private IDisposable _logWatcher;
    /// <summary>
    /// Maximum number of entries kept in app.History.
    /// </summary>
    public int HistoryLength { get; set; } = 1000;
    public List<Log.LogMessage> ServerQueue { get; private set; } = new List<Log.LogMessage>();
    /// <summary>
    /// Each message is reported to App Center, then kept locally and queued for the server if its
    /// level is within the respective thresholds. The inner exception is preferred when present.
    /// Nothing happens before the app is registered.
    /// </summary>
    private void Log_MessageSubmitted(object sender, Log.LogMessage e)
    {
      var app = Container.Get<IApp>();
      if (app == null) return;

      //Report Crashes and Log Events
      Exception explicitException = e.Exception?.InnerException ?? e.Exception;
      if (explicitException != null) Crashes.TrackError(Java.Lang.Throwable.FromException(explicitException));
      Analytics.TrackEvent(nameof(Log_MessageSubmitted), new Dictionary<string, string> { { e.PrettyFunction ?? "", e.Details ?? "" } });

      //Add to User History
      if (e.Level <= VelteVik.Common.Log.LocalLogLevel)
      {
        lock (app.History)
        {
          // FIFO eviction: at 1000 entries the oldest is removed before the clone is added, so the
          // count stays at HistoryLength.
          if (app.History.Count >= HistoryLength)
            app.History.RemoveAt(0);
          app.History.Add(e.Clone());
        }
      }

      //Add to Server Queue
      if (e.Level <= VelteVik.Common.Log.ServerLogLevel)
        Task.Run(() =>
        {
          // The queue is shared with ProcessServerQueue, so every access takes this lock.
          lock (ServerQueue)
            ServerQueue.Add(e);
        });
    }

    /// <summary>
    /// Re-entry guard, so a timer tick that arrives while a previous send is still running returns
    /// at once.
    /// </summary>
    private bool _isProcessServerQueue;
    private async Task ProcessServerQueue()
    {

      if (_isProcessServerQueue) return;
      _isProcessServerQueue = true;
      try
      {
        var app = Container.Get<IApp>();

        var toSend = new List<Log.LogMessage>();
        // Takes a snapshot of up to 100 messages under the lock, so new messages can be queued
        // while the batch is sent.
        lock (ServerQueue)
          if (ServerQueue.Count > 0)
            toSend.AddRange(ServerQueue.Take(100));

        // Without a current server nothing is sent, and the messages stay queued for a later tick.
        if (toSend.Count > 0 && !string.IsNullOrWhiteSpace(app.CurrentServer))
        {
          var airbrakeConfig = app.GetAirbrakeConfig();
          var airbrake = new AirbrakeNotifier(
              new AirbrakeConfig()
              {
                ProjectId = airbrakeConfig["ProjectId"],
                ProjectKey = airbrakeConfig["ProjectKey"],
                Environment = airbrakeConfig["Environment"],
                AppVersion = app.Version,
              }
          );

          // Numbers the batch with consecutive ids and stores the next free one. If 10 is stored
          // and three items are sent, they get 10, 11 and 12, and 13 is saved.
          var clientEventId = app.GetSetting<int>(AppSetting.ClientEventId);
          toSend.ForEach(item => item.ClientId = clientEventId++);
          app.SetSetting<int>(AppSetting.ClientEventId, clientEventId);
          foreach (var item in toSend)
          {
            Notice ev = null;
            Exception explicitException = item.Exception?.InnerException ?? item.Exception;
            if (explicitException != null) ev = airbrake.BuildNotice(explicitException);
            else ev = airbrake.BuildNotice(item.ShortDescription);

            ev.Params = ev.Params ?? new Dictionary<string, string>();
            ev.Context.Severity = item.Level.ToString();
            ev.Context.UserAgent = item.PlatformInfo;
            // Only non-blank values from the message are added as notice parameters.
            item.ToDictionary(explicitException).Where(entry => !string.IsNullOrWhiteSpace(entry.Value)).ToList().ForEach(kv => ev.Params.Add(kv));

            await airbrake.NotifyAsync(ev);
          }
          // Sent messages are removed only after the whole batch has been notified. If a send
          // throws, the catch skips this step, so the batch stays queued and is renumbered on the
          // next tick.
          lock (ServerQueue)
            ServerQueue.RemoveAll(item => toSend.Contains(item));
        }
      }
      catch (Exception) { }
      // Reset outside the try, so a failed run does not block later ticks.
      _isProcessServerQueue = false;
    }

    protected override void OnPause()
    {
      base.OnPause();
      Container.Get<ApeAndriodApp>()?.OnPause();
    }

    protected override void OnResume()
    {
      // The app is notified before base.OnResume, while in OnPause it is notified after
      // base.OnPause.
      Container.Get<ApeAndriodApp>()?.OnResume();
      base.OnResume();
    }

    #region Toolbar Related Events

    /// <summary>
    /// Set by the current view to fill the toolbar menu whenever Android asks for it.
    /// </summary>
    public Action<IMenu> CreateOptionsMenu { get; set; }
    public override bool OnCreateOptionsMenu(IMenu menu)
    {
      CreateOptionsMenu?.Invoke(menu);
      return base.OnCreateOptionsMenu(menu);
    }
    #endregion

    #region StartActivityForResult
    /// <summary>
    /// Request codes start at 1 and grow with each call. The callback and the original intent are
    /// stored under the same code.
    /// </summary>
    int _requestCode = 1;
    Dictionary<int, Action<Intent>> _callbacks = new Dictionary<int, Action<Intent>>();
    Dictionary<int, Intent> _intents = new Dictionary<int, Intent>();

    public void StartActivityForResult(Intent intent, Action<Intent> callback)
    {
      _callbacks[_requestCode] = callback;
      _intents[_requestCode] = intent;
      StartActivityForResult(intent, _requestCode);
      _requestCode++;
    }

    protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
    {
      Action<Intent> callback;
      Intent intent;
      if (_callbacks.TryGetValue(requestCode, out callback) && _intents.TryGetValue(requestCode, out intent))
        callback.Invoke(resultCode == Result.Ok ? (data ?? intent) : null);
      _callbacks.Remove(requestCode);
      _intents.Remove(requestCode);
      base.OnActivityResult(requestCode, resultCode, data);
    }
    #endregion

    #region RequestPermission
    int _requestPermissionsCode = 1;
    Dictionary<int, Action<Permission[]>> _requestPermissionsCallbacks = new Dictionary<int, Action<Permission[]>>();

    public void RequestPermissions(string permission, Action<Permission[]> callback)
    {
      RequestPermissions(new[] { permission }, callback);
    }

    public void RequestPermissions(string[] permissions, Action<Permission[]> callback)
    {
      // If every permission is already granted, the callback runs at once with all Granted and no
      // system dialog appears; otherwise all the listed permissions are requested together.
      var checkedPermissions = permissions.Select(item => new { name = item, permission = CheckSelfPermission(item) }).ToList();
      if (checkedPermissions.All(item => item.permission == Permission.Granted))
      {
        callback(checkedPermissions.Select(item => item.permission).ToArray());
        return;
      }
      _requestPermissionsCallbacks[_requestPermissionsCode] = callback;
      base.RequestPermissions(permissions, _requestPermissionsCode);
      _requestPermissionsCode++;
    }

    [return: Android.Runtime.GeneratedEnum]
    public override Permission CheckSelfPermission(string permission)
    {
      // Below API 23, permissions are granted at install time, so Granted is reported without
      // asking.
      if ((int)Build.VERSION.SdkInt >= 23) return base.CheckSelfPermission(permission);
      else return Permission.Granted;
    }

    /// <summary>
    /// Wraps the callback form as a Task that completes with whether the first result is Granted.
    /// </summary>
    public Task<bool> RequestPermissions(string permissionName)
    {
      var taskSource = new TaskCompletionSource<bool>();
      var task = taskSource.Task;
      RequestPermissions(permissionName, (results) =>
      {
        taskSource.SetResult(results.FirstOrDefault() == Permission.Granted);
      });

      return taskSource.Task;
    }

    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults)
    {
      Action<Permission[]> callback;
      if (_requestPermissionsCallbacks.TryGetValue(requestCode, out callback))
        callback(grantResults);

      // The callback entry is removed after use, so each request code is answered only once.
      _requestPermissionsCallbacks.Remove(requestCode);
      base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
    }
    #endregion

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
      // Home and the permissions acknowledgment item are consumed here without further action.
      switch (item.ItemId)
      {
        case Android.Resource.Id.Home:
          return true;
        case Resource.Id.PermissionsAcknowledgmentOk:
          return true;
      }
      return base.OnOptionsItemSelected(item);
    }

    long _backExitFirstPressTicks = 0;
    /// <summary>
    /// Back is handled in order: the login view's interceptor, an open drawer, the app's override,
    /// a shell frame that intercepts Back, open modals, shell back-navigation when AllowNavigation
    /// is false, and finally press twice to leave.
    /// </summary>
    public override void OnBackPressed()
    {
      var app = Container.Get<ApeAndriodApp>();
      if (app == null) return;

      // On the login frame only the root view's interceptor runs, if it implements IInterceptBack.
      if (app.ActiveRootFrame is LoginViewModel) (app.CurrentRootView as IInterceptBack)?.Back();
      else
      {
        var drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout_nav);
        if (drawerLayout != null && drawerLayout.IsDrawerOpen((int)GravityFlags.Start))
        {
          drawerLayout.CloseDrawer((int)GravityFlags.Start);
        }
        else if (app.BackOverride != null)
        {
          app.BackOverride();
        }
        else if (app.ActiveShellFrame is IInterceptBack viewmodel)
        {
          viewmodel.Back();
        }
        else if (app.ActiveModals.Count > 0)
        {
          app.DismissModal();
        }
        else if (!app.AllowNavigation)
        {
          app.NavigateShellFrameBack();
        }
        else if (TimeSpan.FromTicks(DateTime.Now.Ticks - _backExitFirstPressTicks) <= TimeSpan.FromMilliseconds(2000))
        {
          // A second press within 2000 ms of the first moves the task to the background instead of
          // finishing the activity. For example, presses 1.5 s apart exit, and presses 3 s apart
          // show the toast again.
          MoveTaskToBack(true);
        }
        else
        {
          _backExitFirstPressTicks = DateTime.Now.Ticks;
          Toast.MakeText(this, "Tap Back once more to close LorneRo", ToastLength.Short).Show();
        }
      }
    }


  }
}

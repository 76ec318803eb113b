// Plain stand-in of the Android host (no device, no rendering): Android.App as the app (001) uses it.
// Activities hold a window whose content view is inflated from the app's layout XML; lifecycle
// calls, options menu, permission requests and activity results run on the one main thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        static Context context;

        public Application() { }
        protected Application(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public static Context Context => context ??= new Application();

        // the main thread's context (Xamarin's addition); the stand-in's main thread is started on first use
        public static SynchronizationContext SynchronizationContext => MainThread.Instance;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1,
    }

    [Android.Runtime.Register("android/app/Activity", DoNotGenerateAcw = true)]
    public class Activity : ContextWrapper
    {
        Window window;
        FragmentManager fragmentManager;
        Menu optionsMenu;

        public Activity() { }
        protected Activity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public Intent Intent { get; set; }
        public override Context ApplicationContext => Application.Context;
        public Window Window => window ??= new Window(this, CreateContentFrame());
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public FragmentManager FragmentManager => fragmentManager ??= new FragmentManager(this);
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public View CurrentFocus => Window.DecorView.FindFocus();
        public bool IsFinishing { get; private set; }
        public bool IsInBackground { get; private set; }

        // the options menu as last created by OnCreateOptionsMenu
        public IMenu OptionsMenu => optionsMenu;

        protected virtual ViewGroup CreateContentFrame() => new FrameLayout(this);

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnNewIntent(Intent intent) { }
        protected internal virtual void OnResume() { IsInBackground = false; }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnBackPressed() => Finish();

        /// <summary>
        /// Only sets IsFinishing; no OnPause or later lifecycle call follows, unlike Android, which
        /// pauses, stops and destroys a finishing activity.
        /// </summary>
        public void Finish() => IsFinishing = true;

        public bool MoveTaskToBack(bool nonRoot)
        {
            IsInBackground = true;
            return true;
        }

        public void SetContentView(int layoutResID)
        {
            var content = Window.ContentFrame;
            content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, content, true);
            InvalidateOptionsMenu();
        }

        public void SetContentView(View view)
        {
            var content = Window.ContentFrame;
            content.RemoveAllViews();
            content.AddView(view);
            InvalidateOptionsMenu();
        }

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public void InvalidateOptionsMenu()
        {
            MainThread.Instance.Post(_ =>
            {
                var menu = new Menu(this, item => OnOptionsItemSelected(item));
                optionsMenu = OnCreateOptionsMenu(menu) ? menu : null;
                OnOptionsMenuShown(optionsMenu);
            }, null);
        }

        // the app bar shows the menu's action items (AppCompatActivity's toolbar)
        internal virtual void OnOptionsMenuShown(IMenu menu) { }

        /// <summary>
        /// Only records the intent in Instrumentation.StartedActivities once it resolves; no
        /// activity runs, and OnActivityResult comes only when Instrumentation.SendResult is
        /// called, whereas Android launches the other activity.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode) => Instrumentation.Deliver(this, intent, requestCode);

        public void RequestPermissions(string[] permissions, int requestCode)
        {
            MainThread.Instance.Post(_ =>
            {
                var results = permissions.Select(p =>
                {
                    // A permission not yet granted is decided by Instrumentation.PermissionPrompt,
                    // which allows by default, and stored in PackageManager; Android asks the user
                    // in a system dialog instead.
                    if (CheckSelfPermission(p) != Permission.Granted) PackageManager.SetGranted(p, Instrumentation.PermissionPrompt(p));
                    return CheckSelfPermission(p);
                }).ToArray();
                OnRequestPermissionsResult(requestCode, permissions, results);
            }, null);
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        View content;

        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public string Title { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public bool IsShowing { get; private set; }
        public View ContentView => content;

        public void SetTitle(string title) => Title = title;
        public void SetCancelable(bool flag) => Cancelable = flag;
        /// <summary>
        /// Ignored in this stub; Android's Dialog keeps the flag and cancels the dialog on a touch
        /// outside it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public void SetContentView(View view) => content = view;
        public T FindViewById<T>(int id) where T : View => (T)content?.FindViewById(id);

        public event EventHandler DismissEvent;

        public virtual void Show()
        {
            IsShowing = true;
            lock (Instrumentation.ShownDialogs) Instrumentation.ShownDialogs.Add(this);
        }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            lock (Instrumentation.ShownDialogs) Instrumentation.ShownDialogs.Remove(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Cancel only dismisses here; Android also notifies the dialog's cancel listener before
        /// dismissing.
        /// </summary>
        public void Cancel() => Dismiss();
    }

    public class AlertDialog : Dialog
    {
        readonly Dictionary<int, Button> buttons = new Dictionary<int, Button>();

        AlertDialog(Context context) : base(context) { }

        public string Message { get; private set; }

        // the dialog's buttons: Android's DialogInterface.BUTTON_POSITIVE (-1), NEGATIVE (-2), NEUTRAL (-3)
        public Button GetButton(int whichButton) => buttons.TryGetValue(whichButton, out var b) ? b : null;

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            string title, message;
            bool cancelable = true;
            readonly List<(int Which, string Text, Action<AlertDialog> OnClick)> buttons = new List<(int, string, Action<AlertDialog>)>();

            public Builder(Context context) { this.context = context; }

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Add(-1, text, handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Add(-2, text, handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Add(-3, text, handler);
            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) => Add(-1, text, listener);
            public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) => Add(-2, text, listener);
            public Builder SetNeutralButton(string text, IDialogInterfaceOnClickListener listener) => Add(-3, text, listener);

            Builder Add(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons.Add((which, text, d => handler?.Invoke(d, new DialogClickEventArgs(which))));
                return this;
            }

            Builder Add(int which, string text, IDialogInterfaceOnClickListener listener)
            {
                buttons.Add((which, text, d => listener?.OnClick(d, which)));
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context) { Message = message };
                dialog.SetTitle(title);
                dialog.SetCancelable(cancelable);
                foreach (var (which, text, onClick) in buttons)
                {
                    var button = new Button(context) { Text = text };
                    button.Click += (s, e) => { onClick(dialog); dialog.Dismiss(); };
                    // Buttons exist as soon as Create runs, so GetButton answers them before Show;
                    // Android's AlertDialog answers null until the dialog is shown.
                    dialog.buttons[which] = button;
                }
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }

        public Activity Activity { get; internal set; }
        public Bundle Arguments { get; set; }
        public View View { get; internal set; }
        public string Tag { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
    }

    public enum DialogFragmentStyle
    {
        Normal = 0,
        NoTitle = 1,
        NoFrame = 2,
        NoInput = 3,
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }
        public DialogFragmentStyle Style { get; private set; }
        public int Theme { get; private set; }

        public void SetStyle(DialogFragmentStyle style, int theme) { Style = style; Theme = theme; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        /// <summary>
        /// Runs the fragment's create calls and shows its dialog at once inside Show; Android
        /// commits a fragment transaction and does this later on the main thread.
        /// </summary>
        public void Show(FragmentManager manager, string tag)
        {
            Activity = manager.Activity;
            Tag = tag;
            manager.Add(this);
            OnCreate(null);
            Dialog = OnCreateDialog(null);
            View = OnCreateView(Activity.LayoutInflater, null, null);
            if (View != null) Dialog.SetContentView(View);
            OnActivityCreated(null);
            Dialog.DismissEvent += (s, e) => manager.Remove(this);
            Dialog.Show();
        }

        public void Dismiss() => Dialog?.Dismiss();
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly List<Fragment> fragments = new List<Fragment>();

        internal FragmentManager(Activity activity) { Activity = activity; }

        internal Activity Activity { get; }
        internal void Add(Fragment fragment) => fragments.Add(fragment);
        internal void Remove(Fragment fragment) => fragments.Remove(fragment);

        public Fragment FindFragmentByTag(string tag) => fragments.LastOrDefault(f => f.Tag == tag);
    }

    // Downloads land in the stand-in device's public Downloads folder
    public class DownloadManager : Java.Lang.Object
    {
        public const string ActionViewDownloads = "android.intent.action.VIEW_DOWNLOADS";

        readonly List<(long Id, string Title, string Path, string MimeType)> completed = new List<(long, string, string, string)>();

        internal DownloadManager() { }

        public static DownloadManager FromContext(Context context) => (DownloadManager)context.GetSystemService(Context.DownloadService);

        public IReadOnlyList<(long Id, string Title, string Path, string MimeType)> CompletedDownloads => completed;

        public long AddCompletedDownload(string title, string description, bool isMediaScannerScannable, string mimeType, string path, long length, bool showNotification)
        {
            if (!System.IO.File.Exists(path)) throw new Java.Lang.IllegalArgumentException("file does not exist: " + path);
            // The description, isMediaScannerScannable, length and showNotification arguments are
            // ignored in this stub, and ids count up from 1 in call order; Android's
            // DownloadManager uses those arguments for the entry and its notification.
            lock (completed)
            {
                var id = completed.Count + 1;
                completed.Add((id, title, path, mimeType));
                return id;
            }
        }
    }
}

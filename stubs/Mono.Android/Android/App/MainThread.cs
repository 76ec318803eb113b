// Plain stand-in of the Android host (no device, no rendering): the app's main (UI) thread and the
// host's side of starting activities, delivering intents, results and permission answers
// (Instrumentation, as Android's own test host calls it).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    // One thread that runs everything posted to it in order, like Android's main looper
    internal sealed class MainThread : SynchronizationContext
    {
        static readonly Lazy<MainThread> instance = new Lazy<MainThread>(() => new MainThread());
        readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread thread;

        public static MainThread Instance => instance.Value;

        MainThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in queue.GetConsumingEnumerable())
            {
                try { callback(state); }
                catch (Exception e)
                {
                    // the app would crash here on a device; the stand-in reports and goes on
                    Instrumentation.UncaughtExceptions.Add(e);
                    Console.Error.WriteLine("FATAL EXCEPTION: main\n" + e);
                }
            }
        }

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent) { d(state); return; }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
                done.Wait();
            }
            if (error != null) throw new System.Reflection.TargetInvocationException(error);
        }

        public override SynchronizationContext CreateCopy() => this;
    }

    public static class Instrumentation
    {
        public class StartedActivity
        {
            public Context From { get; internal set; }
            public Intent Intent { get; internal set; }
            public int RequestCode { get; internal set; }
            public ComponentName Component { get; internal set; }
        }

        // intents the app handed to other apps, in order
        public static readonly List<StartedActivity> StartedActivities = new List<StartedActivity>();
        public static readonly List<string> ShownToasts = new List<string>();
        public static readonly List<Dialog> ShownDialogs = new List<Dialog>();
        public static readonly List<Exception> UncaughtExceptions = new List<Exception>();

        // the user's answer when the app asks for a permission (the stand-in's user allows)
        public static Func<string, bool> PermissionPrompt { get; set; } = permission => true;

        internal static void Deliver(Context from, Intent intent, int requestCode)
        {
            var component = intent.ResolveActivity(from.PackageManager);
            if (component == null) throw new ActivityNotFoundException("No Activity found to handle " + intent);
            lock (StartedActivities)
                StartedActivities.Add(new StartedActivity { From = from, Intent = intent, RequestCode = requestCode, Component = component });
        }

        // the other app finished: its result goes back to the activity that asked for it
        public static void SendResult(StartedActivity started, Result resultCode, Intent data)
        {
            if (started.From is Activity activity && started.RequestCode >= 0)
                MainThread.Instance.Post(_ => activity.OnActivityResult(started.RequestCode, resultCode, data), null);
        }

        public static void RunOnMainSync(Action action) => MainThread.Instance.Send(_ => action(), null);

        public static void WaitForIdleSync() => RunOnMainSync(() => { });

        public static T StartActivitySync<T>(Intent intent = null, Bundle savedInstanceState = null) where T : Activity, new()
        {
            T activity = null;
            RunOnMainSync(() =>
            {
                activity = new T { Intent = intent ?? new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher) };
                activity.OnCreate(savedInstanceState);
                activity.OnResume();
            });
            return activity;
        }

        public static void CallActivityOnNewIntent(Activity activity, Intent intent) => RunOnMainSync(() => activity.OnNewIntent(intent));
        public static void CallActivityOnPause(Activity activity) => RunOnMainSync(activity.OnPause);
        public static void CallActivityOnResume(Activity activity) => RunOnMainSync(activity.OnResume);
    }
}

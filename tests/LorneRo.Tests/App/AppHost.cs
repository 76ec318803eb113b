using System;
using System.Threading;
using Android.App;
using LorneRo.Andriod;
using LorneRo.Shared.ViewModel;
using Xunit;

namespace LorneRo.Tests.App
{
    /// <summary>The app as the host starts it: MainActivity created and resumed on the main thread, up to its Login screen.</summary>
    public class AppHost
    {
        public MainActivity Activity { get; private set; }

        public ApeAndriodApp App => Container.Get<ApeAndriodApp>();

        public AppHost()
        {
            Start(true);
            // App is read through the Container, which may have no app yet, hence the null check;
            // a fresh storage always lands on the Login screen.
            if (!SpinWait.SpinUntil(() => App?.ActiveRootFrame is LoginViewModel, TimeSpan.FromSeconds(20)))
            {
                throw new TimeoutException("the app did not reach its Login screen");
            }
            // Lets the main thread finish its queued work, so a test starts on a settled screen.
            Instrumentation.WaitForIdleSync();
        }

        void Start(bool freshStorage, Android.Content.Intent intent = null)
        {
            // A new folder for each fresh start, so it never sees the files of an earlier start.
            if (freshStorage)
            {
                // the app's private files (SpecialFolder.Personal) in a folder of this run's own, not the machine's Documents
                var personal = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lornero-app-" + Guid.NewGuid().ToString("N"))).FullName;
                Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", personal);
            }
            Activity = Instrumentation.StartActivitySync<MainActivity>(intent);
        }

        /// <summary>The app started anew, as after its process ended: on the private files it has (a returning account) or on fresh ones, by the launcher or by a link (intent); up to its first screen.</summary>
        public void Restart(bool freshStorage, Android.Content.Intent intent = null)
        {
            // Taken before Start, which puts a new app in the Container.
            var previous = App;
            Thread.Sleep(300); // the settings the app saves a moment after a change
            MainActivity.RootView = null; // a new process has no root view kept
            LorneRo.Andriod.Views.WebViewCache.Clients.Clear(); // nor the clients of its web views
            Start(freshStorage, intent);
            // The new app must differ from the previous one; until Start's app replaces it, the
            // Container still answers the old one.
            if (!SpinWait.SpinUntil(() => App != previous && App?.ActiveRootFrame != null, TimeSpan.FromSeconds(20)))
            {
                throw new TimeoutException("the restarted app showed no screen");
            }
            Instrumentation.WaitForIdleSync();
        }
    }

    /// <summary>MainActivity sets the layers' statics (Container, FileIO, evaluators), so these tests run alone.</summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class AppCollection : ICollectionFixture<AppHost>
    {
        public const string Name = "App started by the host";
    }
}

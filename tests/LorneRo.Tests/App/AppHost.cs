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
        public MainActivity Activity { get; }

        public ApeAndriodApp App => Container.Get<ApeAndriodApp>();

        public AppHost()
        {
            // the app's private files (SpecialFolder.Personal) in a folder of this run's own, not the machine's Documents
            var personal = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lornero-app-" + Guid.NewGuid().ToString("N"))).FullName;
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", personal);
            Activity = Instrumentation.StartActivitySync<MainActivity>();
            if (!SpinWait.SpinUntil(() => App?.ActiveRootFrame is LoginViewModel, TimeSpan.FromSeconds(20)))
            {
                throw new TimeoutException("the app did not reach its Login screen");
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

/*
 * Drives the app's signed-in shell on AppHost: drawer commands, syncing both ways, the newsfeed
 * and diagnostics pages, and the server's version lockout. ShellServer starts a StandInServer on a
 * copy of the repository's seed with the client polling interval rewritten from 30 to 1, so
 * periodic syncs happen within the 30-second Patience. SignedInWithProject reuses a shell already
 * connected to the same server with project 10 open. Otherwise it signs in through an auth link
 * from the server's sign-in redirect and selects project 10 in the project select dialog. UI calls
 * go through Instrumentation.RunOnMainSync, dialogs are found in Instrumentation.ShownDialogs, and
 * Dispose signs out and clears the stored login.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Google.Android.Material.Navigation;
using LorneRo.Andriod;
using LorneRo.Andriod.Views;
using LorneRo.Shared.ViewModel;
using LorneRo.Tests.Server;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using File = System.IO.File;
using Xunit;

namespace LorneRo.Tests.App
{
    /// <summary>The stand-in server for the shell's tests: the seed with a one-second polling interval, so the shell's periodic syncs come within a test.</summary>
    public class ShellServer : StandInServer
    {
        /// <summary>
        /// The seed file path is passed to the server as its "--Seed" argument.
        /// </summary>
        public ShellServer() : base("--Seed=" + FastPollingSeed())
        {
        }

        static string FastPollingSeed()
        {
            // Climbs from the test binaries to the folder holding LorneRo.sln. If no ancestor
            // holds it, root becomes null and Path.Combine throws.
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "LorneRo.sln")))
                root = Path.GetDirectoryName(root);
            // Each ShellServer writes its own seed copy, so servers do not share a file.
            var path = Path.Combine(Path.GetTempPath(), "lornero-seed-" + Guid.NewGuid().ToString("N") + ".json");
            // Replace matches this exact text, spacing included. If the seed is formatted
            // differently, nothing is replaced and the seed's interval stays.
            File.WriteAllText(path, File.ReadAllText(Path.Combine(root, "stubs", "Server", "seed.json"))
                .Replace("\"default_client_polling_interval\": 30", "\"default_client_polling_interval\": 1"));
            return path;
        }
    }

    [Collection(AppCollection.Name)]
    public class ShellTests : IClassFixture<ShellServer>, IDisposable
    {
        /// <summary>
        /// The upper bound for every wait on syncs, dialogs and navigation in these tests.
        /// </summary>
        static readonly TimeSpan Patience = TimeSpan.FromSeconds(30);
        private readonly AppHost _host;
        private readonly ShellServer _server;

        public ShellTests(AppHost host, ShellServer server)
        {
            _host = host;
            _server = server;
            // Dialogs left from earlier tests are cleared so that Alert and ProjectList find only
            // this test's dialogs. The list is shared with the UI thread, hence the lock.
            lock (Instrumentation.ShownDialogs)
                Instrumentation.ShownDialogs.Clear();
        }

        [Fact]
        public void RegenerateEntitiesFromTheMenuRebuildsThemBehindTheLock()
        {
            var shell = SignedInWithProject(_server);
            var project = shell.CurrentProject;

            // the menu's tap returns at once: the command's confirmation needs the UI thread
            Assert.True(Task.Run(() => Instrumentation.RunOnMainSync(() => HostInput.Tap(DrawerItem("RegenerateEntities")))).Wait(TimeSpan.FromSeconds(10)));
            // Confirms the dialog that the tap opened on the UI thread.
            Answer("Regenerate Entities?", "OK");

            // The lock modal must appear first and then all modals must close, which shows the
            // rebuild ran and finished.
            Assert.True(SpinWait.SpinUntil(() => _host.App.ActiveModals.Any(item => item is InteractionLockViewModel), Patience));
            Assert.True(SpinWait.SpinUntil(() => _host.App.ActiveModals.Count == 0, Patience));
            // After the rebuild, the project still holds its single drawing, numbered "A-101".
            Assert.Equal("A-101", project.GetDrawings().Single().Number);
        }

        [Fact]
        public void ForceOfflineFromTheMenuAndBackOnline()
        {
            var shell = SignedInWithProject(_server);

            // The same item toggles between offline and online. Its title flips to name the
            // opposite action.
            Instrumentation.RunOnMainSync(() => HostInput.Tap(DrawerItem("OnlineOffline")));
            Assert.True(SpinWait.SpinUntil(() => shell.ServerApi.IsOfflineConnected, Patience));
            Assert.True(SpinWait.SpinUntil(() => Title("OnlineOffline") == "Force Online", Patience));

            Instrumentation.RunOnMainSync(() => HostInput.Tap(DrawerItem("OnlineOffline")));
            Assert.True(SpinWait.SpinUntil(() => shell.ServerApi.IsConnected && !shell.ServerApi.IsOfflineConnected, Patience));
            Assert.True(SpinWait.SpinUntil(() => Title("OnlineOffline") == "Force Offline", Patience));
        }

        [Fact]
        public async Task ShellSyncsTheProjectUpAndDown()
        {
            var shell = SignedInWithProject(_server);
            var project = shell.CurrentProject;

            // up: a change made in the app reaches the server on the shell's next sync
            project.CommitTransaction(_host.App.CurrentUser, project.CreateTransaction(TransactionType.NEW_USER_DRAWING_EVENT, project.UserDrawingEvents,
                new UserDrawingEvent { UserId = _host.App.CurrentUser.Id, DrawingId = 40, EventType = UserDrawingEventType.DrawingViewed, OccurredAt = DateTimeOffset.Now }));
            Assert.True(SpinWait.SpinUntil(() => project.UnsubmittedTransactions.Count == 0, Patience));
            // The server's event list for project 10 must now include the current user's id.
            Assert.Contains(_host.App.CurrentUser.Id, await DrawingViewersOnTheServer("alice@builder.example", "alice-password"));

            // down: a change another user sent comes into the app's project
            var bob = new VelteVik.Data.Api.v3.ServerApiV3(new DeviceSettings("device-" + Guid.NewGuid().ToString("N")));
            await bob.Connect(_server.Server, "bob@builder.example", "bob-password");
            var bobCore = new CoreStateContainer(new DeviceSettings("bob-device"), bob);
            bobCore.Synchronize();
            var bobProject = ProjectStateContainer.GetForProject(_host.App, bob, bobCore, bobCore.Projects.GetById(10));
            bobProject.Synchronize();
            bobProject.CommitTransaction(bobCore.GetUserFromEmail("bob@builder.example"), bobProject.CreateTransaction(TransactionType.NEW_USER_DRAWING_EVENT, bobProject.UserDrawingEvents,
                new UserDrawingEvent { UserId = 3, DrawingId = 40, EventType = UserDrawingEventType.DrawingViewed, OccurredAt = DateTimeOffset.Now }));
            bobProject.Synchronize();

            // The shell's periodic sync must bring the event down into its own project.
            Assert.True(SpinWait.SpinUntil(() => project.UserDrawingEvents.Values.Any(item => item.UserId == 3), Patience));
        }

        [Fact]
        public void ServerLockingTheVersionOutShowsTheNoticeInTheShell()
        {
            // A server of its own, because the lockout written into its settings.json would
            // otherwise reach the shared fixture.
            using (var server = new ShellServer())
            {
                var shell = SignedInWithProject(server);

                File.WriteAllText(Path.Combine(server.DataDir, "settings.json"), "{ \"LockoutVersion\": \"1.0.0\" }");

                // The server's new settings reach the app on a later sync, so the test waits for
                // IsLockedOut.
                Assert.True(SpinWait.SpinUntil(() => shell.ServerApi.IsLockedOut, Patience));
                var notice = Alert("Version Warning");
                Assert.Contains("locked out", notice.Message);
                TextView lockout = null;
                Instrumentation.RunOnMainSync(() => lockout = _host.Activity.FindViewById<TextView>(Resource.Id.txtLockout));
                Assert.True(SpinWait.SpinUntil(() => lockout.Visibility == ViewStates.Visible, Patience));
                // The shell must stay the root frame while locked out, not be replaced by another
                // screen.
                Assert.True(ReferenceEquals(shell, _host.App.ActiveRootFrame), "shell replaced by " + _host.App.ActiveRootFrame);
                Assert.Equal(shell.LockoutMessage, lockout.Text);
                Answer("Version Warning", "Remind Me Later");

                // the lockout holds (it is kept in the settings) until the server's version header is below the app's
                File.WriteAllText(Path.Combine(server.DataDir, "settings.json"), "{ \"LockoutVersion\": \"0.0.1\" }");
                Assert.True(SpinWait.SpinUntil(() => !shell.ServerApi.IsLockedOut, Patience));
            }
        }

        [Fact]
        public void NewsfeedListsTheProjectsChanges()
        {
            SignedInWithProject(_server);

            var page = Open<NewsFeedWebView>("ProjectNewsfeed");
            // The body is polled until the sync has delivered the entry. The last body read
            // becomes the failure message.
            Assert.True(SpinWait.SpinUntil(() => Body(page).Contains("Alice Admin created punch list\nLevel 1 snags"), Patience), Body(page));
        }

        [Fact]
        public void DiagnosticsShowTheLogAndMailItAndRegenerateTheDeviceId()
        {
            SignedInWithProject(_server);
            var marker = "diagnostics " + Guid.NewGuid();

            // an error the app logs is reported (AppCenter) and kept in the history the log view shows
            Log.Exception(new InvalidOperationException(marker));
            // The logged exception must also reach the crash reporting's error list.
            Assert.Contains(Microsoft.AppCenter.Crashes.Crashes.Errors, item => item.Message.Contains(marker));

            var page = Open<DiagnosticsWebView>("Log");
            Assert.True(SpinWait.SpinUntil(() => Body(page).Contains(marker), Patience), Body(page));
            Assert.Contains("Alice Admin", Body(page));

            // the page's buttons
            int started;
            // The count before the button is pressed lets Skip(started).Single demand exactly one
            // new activity.
            lock (Instrumentation.StartedActivities) started = Instrumentation.StartedActivities.Count;
            Instrumentation.RunOnMainSync(() => page.ConsoleLog("ApeHostNotification:{\"type\":\"EmailDiagnosticsToSupport\"}"));
            Intent mail;
            lock (Instrumentation.StartedActivities) mail = Instrumentation.StartedActivities.Skip(started).Single().Intent;
            Assert.Equal(Intent.ActionChooser, mail.Action);
            // The mailed diagnostics are also written to Downloads as diagnostics.json.gz, and
            // once decompressed they must hold the marker.
            using (var gzip = new System.IO.Compression.GZipStream(File.OpenRead(Path.Combine(FileIO.GetFolderPath(Folder.Downloads), "diagnostics.json.gz")), System.IO.Compression.CompressionMode.Decompress))
                Assert.Contains(marker, new StreamReader(gzip).ReadToEnd());

            var deviceId = _host.App.GetSetting<string>(AppSetting.DeviceId);
            Instrumentation.RunOnMainSync(() => page.ConsoleLog("ApeHostNotification:{\"type\":\"RegenerateDeviceId\"}"));
            // Regenerating asks for confirmation, then shows the new id. Both dialogs are answered
            // before the setting is compared.
            Answer("Regenerate Id?", "Yes");
            Answer("New Device Id", "OK");
            Assert.NotEqual(deviceId, _host.App.GetSetting<string>(AppSetting.DeviceId));
        }

        // leaves the app as a first start finds it, where the other App tests begin: signed out, no account stored
        public void Dispose()
        {
            // Signs out through the drawer when the shell is showing. The wait's result is not
            // asserted, so Dispose continues even if the login screen is slow.
            var app = _host.App;
            if (app.ActiveRootFrame is ShellViewModel)
                Instrumentation.RunOnMainSync(() => HostInput.Tap(DrawerItem("Logout")));
            SpinWait.SpinUntil(() => app.ActiveRootFrame is LoginViewModel, Patience);
            // Clearing the login server and email leaves no stored account for the next test.
            app.SetSetting(AppSetting.LoginServer, (string)null);
            app.SetSetting(AppSetting.LoginEmail, (string)null);
            Instrumentation.RunOnMainSync(() => app.NavigateRootFrame<LoginViewModel>());
            lock (Instrumentation.ShownDialogs)
                Instrumentation.ShownDialogs.Clear();
            Instrumentation.WaitForIdleSync();
        }

        // ---- steps a person takes, through the app's screens ----

        ShellViewModel SignedInWithProject(StandInServer server)
        {
            var app = _host.App;
            // Reuses the current shell only if it is connected to this server with project 10
            // open. Anything else goes through sign-in again.
            if (!(app.ActiveRootFrame is ShellViewModel current && current.ServerApi.ConnectedServer == server.Server && current.ServerApi.IsConnected && current.CurrentProject?.Project.Id == 10))
            {
                if (app.ActiveRootFrame is ShellViewModel)
                    Instrumentation.RunOnMainSync(() => HostInput.Tap(DrawerItem("Logout")));
                else
                    Instrumentation.RunOnMainSync(() => app.NavigateRootFrame<LoginViewModel>());
                Assert.True(SpinWait.SpinUntil(() => app.ActiveRootFrame is LoginViewModel, Patience));
                // Delivers the auth link to the activity as a view intent, as an incoming link
                // would arrive.
                Instrumentation.CallActivityOnNewIntent(_host.Activity, new Intent(Intent.ActionView, Android.Net.Uri.Parse(AuthLink(server))));
                // The shell must be connected to this test's server, not to one left over from an
                // earlier sign-in.
                Assert.True(SpinWait.SpinUntil(() => app.ActiveRootFrame is ShellViewModel shell && shell.ServerApi.ConnectedServer == server.Server, Patience));
            }
            var shellViewModel = (ShellViewModel)app.ActiveRootFrame;
            if (shellViewModel.CurrentProject?.Project.Id != 10)
            {
                // the project select dialog: the first tap subscribes (or selects a project subscribed before), the second (once synced) selects
                Assert.True(SpinWait.SpinUntil(() => TapProjectRow(10), Patience));
                // Waits until the app records a subscription to project 10 on this server before
                // looking up its container.
                Assert.True(SpinWait.SpinUntil(() => app.GetSubscribedProjectsForServer(shellViewModel.ServerApi).Any(item => item.ProjectId == 10), Patience));
                var project = shellViewModel.Projects.Single(item => item.Project.Id == 10);
                // When the first tap already selected a previously subscribed project, the second
                // tap is skipped.
                if (shellViewModel.CurrentProject != project)
                {
                    // The second tap waits until the project is synced and idle.
                    Assert.True(SpinWait.SpinUntil(() => project.NoTransactionsOnServer && !project.IsServerSyncing, Patience));
                    Assert.True(SpinWait.SpinUntil(() => TapProjectRow(10), Patience));
                    Assert.True(SpinWait.SpinUntil(() => shellViewModel.CurrentProject == project, Patience));
                }
            }
            // the project's page, once the shell has opened it
            Assert.True(SpinWait.SpinUntil(() => app.ActiveShellFrame != null && !(app.ActiveShellFrame is StartViewModel), Patience));
            Instrumentation.WaitForIdleSync();
            return shellViewModel;
        }

        static string AuthLink(StandInServer server)
        {
            // Redirects are not followed, so the Location header holding the app link can be read
            // directly.
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var answer = client.PostAsync("http://" + server.Server + "/signin", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    ["email"] = "alice@builder.example", ["password"] = "alice-password", ["app_uri"] = "ape://app.login"
                })).Result;
                Assert.Equal(HttpStatusCode.Redirect, answer.StatusCode);
                // OriginalString keeps the link exactly as the server sent it.
                return answer.Headers.Location.OriginalString;
            }
        }

        async Task<List<int>> DrawingViewersOnTheServer(string email, string password)
        {
            using (var client = new HttpClient())
            {
                // Basic credentials, as user:password encoded in UTF-8 and then Base64.
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic",
                    Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(email + ":" + password)));
                // Lists every event after position 0, up to 1000, for project 10 only, without
                // core events.
                var answer = await client.PostAsync("http://" + _server.Server + "/api/v3/ape_db_events/list",
                    new StringContent("{\"after\":0,\"limit\":1000,\"core\":false,\"projects\":[\"10\"]}", System.Text.Encoding.UTF8, "application/json"));
                var list = Newtonsoft.Json.Linq.JObject.Parse(await answer.Content.ReadAsStringAsync());
                // Keeps drawing-viewed events and returns their user ids, so callers can check who
                // viewed.
                return list["transactions"].Where(item => (int)item["transaction_type"] == (int)TransactionType.NEW_USER_DRAWING_EVENT)
                    .Select(item => (int)item["user_id"]).ToList();
            }
        }

        // the page a drawer item opens (tapped again while the shell still opens the project's page after signing in)
        WebView Open<T>(string key)
        {
            WebView found = null;
            Assert.True(SpinWait.SpinUntil(() =>
            {
                // Searches the five WebViews for the one whose tagged view is a T.
                Instrumentation.RunOnMainSync(() => found = new[] { Resource.Id.Webview0, Resource.Id.Webview1, Resource.Id.Webview2, Resource.Id.Webview3, Resource.Id.Webview4 }
                    .Select(id => MainActivity.Instance.FindViewById<WebView>(id))
                    .FirstOrDefault(item => item?.GetNativeTag<IViewBase>() is T));
                if (found == null)
                {
                    // Not found yet: the drawer item is tapped again, with a half-second pause
                    // before the next look.
                    Instrumentation.RunOnMainSync(() => HostInput.Tap(DrawerItem(key)));
                    Thread.Sleep(500);
                }
                return found != null;
            }, Patience));
            return found;
        }

        // the body the page asks the app for
        static string Body(WebView page)
        {
            var body = page.RequestResource("http://private.ape/customer_lornero/body");
            // A missing resource or stream counts as an empty body, so callers polling with
            // Contains keep waiting.
            return body?.Data == null ? "" : new StreamReader(body.Data).ReadToEnd();
        }

        // taps the project's row in the project select dialog, when the dialog lists it
        static bool TapProjectRow(int projectId)
        {
            var tapped = false;
            Instrumentation.RunOnMainSync(() =>
            {
                var list = ProjectList();
                var adapter = list?.Adapter as ProjectAdapter;
                // The loop stops at the first match. A dialog that is absent or has no adapter
                // returns false, so SpinUntil retries.
                for (var i = 0; adapter != null && i < adapter.Count && !tapped; i++)
                    if (adapter.GetItem(i).ProjectStateContainer.Project.Id == projectId)
                        tapped = list.PerformItemClick(null, i, i);
            });
            return tapped;
        }

        static ListView ProjectList()
        {
            // Only showing dialogs on the main activity count. The newest one that contains the
            // project list is returned.
            lock (Instrumentation.ShownDialogs)
                return Instrumentation.ShownDialogs.Where(item => item.IsShowing && item.ContentView?.Context == MainActivity.Instance)
                    .Select(item => item.ContentView.FindViewById<ListView>(Resource.Id.projectSelectListView)).LastOrDefault(item => item != null);
        }

        IMenuItem DrawerItem(string key)
        {
            IMenuItem found = null;
            Instrumentation.RunOnMainSync(() =>
            {
                var menu = _host.Activity.FindViewById<NavigationView>(Resource.Id.navigationView).Menu;
                // Skips items without an id, since GetResourceEntryName needs a real resource id.
                // The entry name must equal the key.
                found = Items(menu).FirstOrDefault(item => item.ItemId > 0 && _host.Activity.Resources.GetResourceEntryName(item.ItemId) == key);
            });
            Assert.NotNull(found);
            return found;
        }

        /// <summary>
        /// Flattens the menu depth first, each item before its submenu's items, so drawer items in
        /// groups are found too.
        /// </summary>
        static IEnumerable<IMenuItem> Items(IMenu menu) => Enumerable.Range(0, menu.Size()).Select(menu.GetItem)
            .SelectMany(item => new[] { item }.Concat(item.HasSubMenu ? Items(item.SubMenu) : Enumerable.Empty<IMenuItem>()));

        string Title(string key)
        {
            var item = DrawerItem(key);
            string title = null;
            Instrumentation.RunOnMainSync(() => title = item.Title);
            return title;
        }

        static AlertDialog Alert(string title)
        {
            AlertDialog alert = null;
            Assert.True(SpinWait.SpinUntil(() =>
            {
                lock (Instrumentation.ShownDialogs)
                    alert = Instrumentation.ShownDialogs.OfType<AlertDialog>().LastOrDefault(item => item.IsShowing && item.Title == title);
                return alert != null;
            }, Patience), "no dialog " + title);
            return alert;
        }

        static void Answer(string title, string button)
        {
            var alert = Alert(title);
            // -1, -3 and -2 are Android's positive, neutral and negative dialog buttons. Absent
            // buttons are null and skipped. First throws if no button has the given text.
            Instrumentation.RunOnMainSync(() => new[] { -1, -3, -2 }.Select(alert.GetButton).First(item => item?.Text == button).PerformClick());
        }
    }
}

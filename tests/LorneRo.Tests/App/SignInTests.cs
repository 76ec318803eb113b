/*
 * Drives the login screen end to end: each test taps and types into the LoginViewPager on the main
 * thread through Instrumentation, then polls until the app's root view model changes, a dialog
 * shows, or a line appears in the server's magic-links.txt. The constructor and Dispose both call
 * Restart(true), so every test starts and ends on a newly started activity, and Dispose also
 * empties the shared ShownDialogs list. xUnit builds LookupServer once for the class and shares it
 * among its tests. Its constructor waits for a lock file and a free loopback port 443 before the
 * base server starts on that port. Tests that need a second server start their own StandInServer
 * and then restart the host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using LorneRo.Andriod;
using LorneRo.Andriod.Views;
using LorneRo.Shared.ViewModel;
using LorneRo.Tests.Server;
using VelteVik.Common;
using Xunit;

namespace LorneRo.Tests.App
{
    // Sign-in paths of the login screen, through MainActivity started by the host, each on fresh private files.
    [Collection(AppCollection.Name)]
    public class SignInTests : IClassFixture<SignInTests.LookupServer>, IDisposable
    {
        // the stand-in server that also answers the names the app asks for a magic link (https, port 443 as the app calls them);
        // test runs side by side on this machine take port 443 in turn
        public class LookupServer : StandInServer, IDisposable
        {
            /// <summary>
            /// Held open with FileShare.None for the life of the fixture, so another run's attempt
            /// to open the same file throws and that run keeps retrying; being static, it is shared
            /// by every instance.
            /// </summary>
            private static FileStream _turn;

            public LookupServer() : base(WaitForPort443())
            {
            }

            /// <summary>
            /// Retries once a second for up to ten minutes: a failure to take the lock file or to
            /// bind loopback 443 disposes any lock taken and sleeps. After the deadline the
            /// exception filter no longer matches, so the exception leaves the constructor.
            /// </summary>
            private static int WaitForPort443()
            {
                var deadline = DateTime.UtcNow.AddMinutes(10);
                while (true)
                {
                    try
                    {
                        _turn = new FileStream(Path.Combine(Path.GetTempPath(), "lornero-lookup-port-443.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                        // The probe binds and releases the port only to show it is free now; the
                        // lock stays held, so the next run waits until Dispose.
                        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 443);
                        probe.Start();
                        probe.Stop();
                        return 443;
                    }
                    catch (Exception) when (DateTime.UtcNow < deadline)
                    {
                        _turn?.Dispose();
                        _turn = null;
                        Thread.Sleep(1000);
                    }
                }
            }

            /// <summary>
            /// Because LookupServer lists IDisposable again, the interface call xUnit makes on the
            /// fixture reaches this method, not the base one; the server is disposed before the
            /// lock is released, so a waiting run never takes the lock while port 443 is still
            /// bound.
            /// </summary>
            public new void Dispose()
            {
                base.Dispose();
                _turn?.Dispose();
            }
        }

        private const string Alice = "alice@builder.example";

        private readonly AppHost _host;
        private readonly LookupServer _server;

        /// <summary>
        /// xUnit passes the collection's AppHost and this class's LookupServer; restarting here
        /// means no test depends on the screen the previous test left.
        /// </summary>
        public SignInTests(AppHost host, LookupServer server)
        {
            _host = host;
            _server = server;
            _host.Restart(true);
        }

        public void Dispose()
        {
            // Clearing the list stops Answer from matching a dialog that an earlier test left
            // showing.
            lock (Instrumentation.ShownDialogs)
                Instrumentation.ShownDialogs.Clear();
            _host.Restart(true);
        }

        /// <summary>
        /// Views may only be touched on the UI thread, so the read runs inside RunOnMainSync and
        /// its result is carried out through the captured local; the pager is looked up on each
        /// call because a restart replaces the activity.
        /// </summary>
        private T OnMain<T>(Func<LoginViewPager, T> read)
        {
            T value = default(T);
            Instrumentation.RunOnMainSync(() => value = read(_host.Activity.FindViewById<LoginViewPager>(Resource.Id.viewPager)));
            return value;
        }

        /// <summary>
        /// PerformClick returns a bool, which lets Tap reuse OnMain.
        /// </summary>
        private void Tap(int id) => OnMain(pager => pager.FindViewById<View>(id).PerformClick());

        /// <summary>
        /// The assignment expression yields the text, which becomes OnMain's value.
        /// </summary>
        private void Type(int id, string text) => OnMain(pager => ((TextView)pager.FindViewById<View>(id)).Text = text);

        /// <summary>
        /// Polls find until it returns non-null, for up to 60 seconds, and returns that value; if
        /// it is still null at the deadline, a TimeoutException naming what is thrown.
        /// </summary>
        private static T Wait<T>(Func<T> find, string what) where T : class
        {
            T found = null;
            if (!SpinWait.SpinUntil(() => (found = find()) != null, TimeSpan.FromSeconds(60)))
                throw new TimeoutException("waited in vain for " + what);
            return found;
        }

        // the message box the app shows, answered with its button
        private AlertDialog Answer(string title)
        {
            // Takes the most recent dialog with that title that is still showing, so a dismissed
            // one with the same title is skipped.
            var dialog = Wait(() =>
            {
                lock (Instrumentation.ShownDialogs)
                    return Instrumentation.ShownDialogs.OfType<AlertDialog>().LastOrDefault(d => d.IsShowing && d.Title == title);
            }, "the message " + title);
            // -1 is Android's positive button. After the click, the login view model gets up to 10
            // seconds to clear IsBusy; the result of that wait is ignored, so a model that is
            // still busy does not fail the test here.
            Instrumentation.RunOnMainSync(() => dialog.GetButton(-1).PerformClick());
            SpinWait.SpinUntil(() => !((LoginViewModel)_host.App.ActiveRootFrame).IsBusy, TimeSpan.FromSeconds(10));
            return dialog;
        }

        /// <summary>
        /// Returns once the app's active root frame is a T; the type's name becomes the timeout
        /// message.
        /// </summary>
        private T Reached<T>() where T : ViewModelBase => Wait(() => _host.App.ActiveRootFrame as T, typeof(T).Name);

        /// <summary>
        /// Hands the link to the running activity as a VIEW intent through OnNewIntent, the path
        /// taken when the app is already open.
        /// </summary>
        private void OpenLink(string link) =>
            Instrumentation.CallActivityOnNewIntent(_host.Activity, new Intent(Intent.ActionView, Android.Net.Uri.Parse(link)));

        /// <summary>
        /// Lines of the server's magic-links.txt that contain the address between " for " and a
        /// space; a missing file means nothing has been sent. Callers take the link as the last
        /// space-separated word of a line.
        /// </summary>
        private string[] MagicLinkLines(StandInServer server, string email)
        {
            var file = Path.Combine(server.DataDir, "magic-links.txt");
            return File.Exists(file) ? File.ReadAllLines(file).Where(line => line.Contains(" for " + email + " ")).ToArray() : new string[0];
        }

        // the link a server of the test's own sends for Alice (the app's lookup asks only the regional names)
        private string MagicLinkFrom(StandInServer server)
        {
            // Posts the lookup form over http to the given server and takes the newest line for
            // Alice from that server's own file; .Result blocks, and EnsureSuccessStatusCode
            // throws on a non-success status.
            using (var http = new HttpClient())
            {
                var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["email"] = Alice, ["app_uri"] = "ape://app.login", ["device"] = "test" });
                http.PostAsync("http://" + server.Server + "/server/lookup.json", form).Result.EnsureSuccessStatusCode();
            }
            return MagicLinkLines(server, Alice).Last().Split(' ').Last();
        }

        // welcome page, "Get started" (server page), "Sign in with email instead", the e-mail, "Send magic link"
        private void SendMagicLink(string email)
        {
            Tap(Resource.Id.getStartedButton);
            Tap(Resource.Id.useServerButton);
            Type(Resource.Id.emailEditText, email);
            Tap(Resource.Id.sendMagicLinkButton);
        }

        private void SignInByMagicLink()
        {
            // Counting the lines first means only a link written after this send is used, even
            // when earlier tests left lines for Alice in the shared server's file.
            var before = MagicLinkLines(_server, Alice).Length;
            SendMagicLink(Alice);
            var line = Wait(() => MagicLinkLines(_server, Alice).Skip(before).LastOrDefault(), "the magic link");
            OpenLink(line.Split(' ').Last());
            Reached<ShellViewModel>();
        }

        [Fact]
        public void MagicLink_IsAskedOfTheRegionalLookupServers_AndSaysItIsOnItsWay()
        {
            var before = MagicLinkLines(_server, Alice).Length;

            SendMagicLink(Alice);

            // EmailStatusLabel may be null before the page exists, hence the ?.; an empty label
            // counts as not yet shown.
            var status = Wait(() => OnMain(pager => pager.EmailStatusLabel?.Text is string text && text.Length > 0 ? text : null), "the e-mail sent page");
            Assert.Equal("The magic link is on its way to alice@builder.example, just click to log in!", status);
            // Each new line names the host that was asked: the text between " asked at " and the
            // next ")". Sorting keeps the check independent of which regional server answered
            // first.
            var asked = MagicLinkLines(_server, Alice).Skip(before).Select(line => line.Split(" asked at ")[1].Split(')')[0]).OrderBy(name => name);
            Assert.Equal(new[] { "app.au.fieldforms.example", "app.uk.fieldforms.example" }, asked);
        }

        [Fact]
        public void MagicLink_UnknownEmail_SaysNoAccount_AndStaffAddressesAlsoAskTheStagingServers()
        {
            SendMagicLink("nobody@builder.example");
            Assert.Equal("Sorry, we couldn't find any LorneRo accounts for that email address", Answer("Unknown Email").Message);

            // staff addresses also ask the staging servers, which this machine does not answer
            Type(Resource.Id.emailEditText, "nobody@vendor.example");
            Tap(Resource.Id.sendMagicLinkButton);
            Assert.Equal("Could not send magic link", Answer("Error").Message);
            // After the error the pager stays on the e-mail page, so the address can be corrected.
            Assert.Equal(PageIndex.EnterEmail, OnMain(pager => pager.Adapter.PageForPosition(pager.CurrentItem)));
        }

        [Fact]
        public void ManualSignIn_ChecksTheServer_OpensItsSignInPage_AndTheLinkItHandsBackSignsIn()
        {
            // Counting the started activities first limits the search for the browser to those
            // this tap starts.
            int started;
            lock (Instrumentation.StartedActivities)
                started = Instrumentation.StartedActivities.Count;
            Tap(Resource.Id.getStartedButton);
            Type(Resource.Id.serverText, "http://" + _server.Server);
            Tap(Resource.Id.manulLoginButton);

            // the browser the app opens: the person signs in on the server's page, which hands back the app's link
            var browser = Wait(() =>
            {
                lock (Instrumentation.StartedActivities)
                    return Instrumentation.StartedActivities.Skip(started).FirstOrDefault(s => s.Intent.Action == Intent.ActionView);
            }, "the browser");
            var page = browser.Intent.Data.ToString();
            // The server was typed as http with its port, but the app opens the https page on
            // StandInServer.Name, with its own link URL-escaped as app_uri.
            Assert.Equal("https://" + StandInServer.Name + "/signin?app_uri=ape%3A%2F%2Fapp.login", page);
            string link;
            // Redirects are not followed, so the Location header, which holds the app link the
            // page hands back, can be read.
            using (var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                Assert.Contains("<form method=post>", http.GetStringAsync(page).Result);
                var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["app_uri"] = "ape://app.login", ["email"] = Alice, ["password"] = "alice-password" });
                link = http.PostAsync(page, form).Result.Headers.Location.OriginalString;
            }
            OpenLink(link);

            Reached<ShellViewModel>();
            Assert.Equal(_server.Server, _host.App.GetSetting<string>(AppSetting.LoginServer));
            Assert.Equal(Alice, _host.App.GetSetting<string>(AppSetting.LoginEmail));
        }

        [Fact]
        public void ManualSignIn_NameOfNoLorneRoServer_SaysSo()
        {
            Tap(Resource.Id.getStartedButton);
            Type(Resource.Id.serverText, "nowhere");
            Tap(Resource.Id.manulLoginButton);

            Assert.Equal("Sorry, that doesn't look like a LorneRo server", Answer("Couldn't log in").Message);
            // The root frame is still the login model, so the app did not move on.
            Assert.IsType<LoginViewModel>(_host.App.ActiveRootFrame);
        }

        [Fact]
        public void ServerNames_AreCompletedToTheCompanyDomains_AndTheSignInPageIsTheServersHttpsPage()
        {
            var login = Assert.IsType<LoginViewModel>(_host.App.ActiveRootFrame);

            // A bare name is trimmed and gets the legacy domain, "acme.au" gets the regional
            // domain, a partial domain is completed, a full http URL keeps its scheme and port,
            // and blank input gives null.
            Assert.Equal("https://acme.legacy.example/", login.NormalizeServerUrl(" acme ").ToString());
            Assert.Equal("https://acme.au.fieldforms.example/", login.NormalizeServerUrl("acme.au").ToString());
            Assert.Equal("https://acme.uk.fieldforms-staging.example/", login.NormalizeServerUrl("acme.uk.fieldforms-s").ToString());
            Assert.Equal("http://lornero.devserver.example:5080/", login.NormalizeServerUrl("http://lornero.devserver.example:5080").ToString());
            Assert.Null(login.NormalizeServerUrl(" "));
            // Here the sign-in page turns http on port 5080 into https with no port.
            Assert.Equal("https://lornero.devserver.example/signin?app_uri=ape%3A%2F%2Fapp.login",
                login.LoginUriForServer(new Uri("http://lornero.devserver.example:5080/")).ToString());
        }

        [Fact]
        public void ReturningAccount_RestartedApp_GoesToTheShellWithoutAsking()
        {
            SignInByMagicLink();

            // Restart(false), unlike the constructor's Restart(true), is expected to keep the
            // stored sign-in, so the app should reach the shell without the login screen.
            _host.Restart(false);

            Reached<ShellViewModel>();
            Assert.Equal(Alice, _host.App.CurrentUser?.Email);
        }

        [Fact]
        public void OfflineStart_ServerUnreachable_OpensTheStoredAccount()
        {
            // A second server issues the link and is then disposed before the restart, so at start
            // the app cannot reach it and has to fall back to the stored account.
            var server = new StandInServer();
            try
            {
                _host.Restart(true); // the app's own storage again (the server's start sets the tests' one)
                OpenLink(MagicLinkFrom(server));
                Reached<ShellViewModel>();
            }
            finally
            {
                server.Dispose();
            }

            _host.Restart(false);

            Reached<ShellViewModel>();
            Assert.Equal(Alice, _host.App.CurrentUser?.Email);
        }

        [Fact]
        public void SignInByLink_TheServerRefuses_StaysOnLoginSayingWhy()
        {
            LoginViewModel login;
            string link;
            // This server is started with --LockoutVersion=99.0.0 and is expected to refuse this
            // app's version, as the lockout message below shows.
            using (var server = new StandInServer("--LockoutVersion=99.0.0"))
            {
                _host.Restart(true); // the app's own storage again (the server's start sets the tests' one)
                login = Assert.IsType<LoginViewModel>(_host.App.ActiveRootFrame);

                // a link whose token the server never issued
                OpenLink(MagicLinkFrom(_server) + "x");
                // The check also needs IsBusy to be false, so it sees the finished attempt rather
                // than a message from an earlier one.
                Wait(() => login.Message == "Wrong email or password" && !login.IsBusy ? login : null, "the refusal");
                // A refused link must leave no auth token stored.
                Assert.False(_host.App.GetSetting<EncryptedString>(AppSetting.LoginAuthToken).HasValue);

                // a server that locks this version out
                OpenLink(link = MagicLinkFrom(server));
                // The link is kept in a variable so the same one can be opened again after the
                // server is disposed.
                Wait(() => login.Message == "Your client is too old to connect to this server. Please update it." && !login.IsBusy ? login : null, "the lockout message");
            }

            // its link again, the server gone: with no account signed in before, there is nothing to open offline
            OpenLink(link);
            Wait(() => login.Message == "Offline or server does not exist" && !login.IsBusy ? login : null, "the offline message");

            // After all three failures the same login model is still the root, and no sign-in was
            // ever recorded as successful.
            Assert.True(login.RequiresLogin);
            Assert.Same(login, _host.App.ActiveRootFrame);
            Assert.False(_host.App.GetSetting<bool>(AppSetting.LoginHasBeenSuccessful));
        }

        // the link tapped while the app is not running starts it with the link (OnCreate, before the Login screen is made)
        [Fact]
        public void AuthTokenLink_StartingTheApp_SignsIn()
        {
            var before = MagicLinkLines(_server, Alice).Length;
            SendMagicLink(Alice);
            var line = Wait(() => MagicLinkLines(_server, Alice).Skip(before).LastOrDefault(), "the magic link");

            // Passing the intent to Restart starts the activity with the link, the cold-start
            // path, instead of delivering it through OnNewIntent as OpenLink does.
            _host.Restart(true, new Intent(Intent.ActionView, Android.Net.Uri.Parse(line.Split(' ').Last())));

            Reached<ShellViewModel>();
        }
    }
}

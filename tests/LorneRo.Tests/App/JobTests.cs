/*
 * Drives the app end to end through a Device, which takes text commands and returns what it shows,
 * against the StandInServer fixture shared by the "StandInServer" collection. Signing in posts a
 * lookup to the server, reads the newest sign-in link the server logged for the email, and has the
 * device open it. Selecting a project builds on signing in by tapping the first seeded project.
 * Each test owns its Device and disposes it when it ends, then checks the screens, menus and page
 * fetches reached from there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using LorneRo.Tests.Server;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LorneRo.Tests.App
{
    // The app's jobs through MainActivity started by the host (stubs/AndroidHost), against the stand-in server.
    [Collection("StandInServer")]
    public partial class JobTests
    {
        /// <summary>
        /// Injected by xUnit from the collection fixture, so its address and data directory are the
        /// same for every test in the collection.
        /// </summary>
        private readonly StandInServer _server;

        public JobTests(StandInServer server)
        {
            _server = server;
        }

        // The sign-in link the server records for a magic-link request (as the app's lookup asks for it)
        private string MagicLink(string email)
        {
            using (var http = new HttpClient())
            {
                var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["email"] = email, ["app_uri"] = "ape://app.login", ["device"] = "test" });
                // Blocks on the post. EnsureSuccessStatusCode throws on a non-success status, so a
                // failed lookup fails here rather than at the file read below.
                http.PostAsync($"http://{_server.Server}/server/lookup.json", form).Result.EnsureSuccessStatusCode();
            }
            // Last takes the newest line for this email, because earlier tests may have logged
            // links for it. The link is the line's last space-separated token. No matching line
            // makes Last throw.
            return File.ReadLines(Path.Combine(_server.DataDir, "magic-links.txt")).Last(line => line.Contains(email)).Split(' ').Last();
        }

        private string SignIn(Device device, string email = "alice@builder.example")
        {
            device.Showing("getStartedButton");
            // The link is requested only after the login screen shows, and the device then opens
            // it as an incoming link.
            device.Run("open " + MagicLink(email));
            return device.Showing("HV-001 - Harbour View Apartments");
        }

        private void SelectProject(Device device, string email = "alice@builder.example")
        {
            SignIn(device, email);
            // Taps the first project's row and expects that project's forms page title.
            device.Showing("title: Forms - Harbour View Apartments", "tap HV-001 - Harbour View Apartments");
        }

        [Fact]
        public void StartUp_ShowsTheLoginScreen()
        {
            using (var device = new Device())
                Assert.Contains("getStartedButton Button \"Get started\"", device.Showing("getStartedButton"));
        }

        [Fact]
        public void SignInByAuthTokenLink_ReachesTheShell_WithTheSeedSynced()
        {
            using (var device = new Device())
            {
                var screen = SignIn(device);
                Assert.Contains("NS-002 - Northside School Extension", screen);
                Assert.Contains("Logout \"Logout\"", screen);
            }
        }

        [Fact]
        public void ProjectSelect_SubscribesAndOpensTheProjectsFormsPage()
        {
            using (var device = new Device())
            {
                SelectProject(device);
                var screen = device.Run("screen");
                // The page address carries the server address after "customer_", so it differs per
                // fixture and is built from _server.Server.
                Assert.Contains($"page http://private.ape/customer_{_server.Server}/forms", screen);
                Assert.Contains("ProjectForms \"Forms\"", screen);
            }
        }

        [Fact]
        public void FormsRegister_FormsJson_ListsTheSeededForms()
        {
            using (var device = new Device())
            {
                SelectProject(device);
                // The fetch answer spans several lines: a status line, then the JSON body. Empty
                // lines are dropped.
                var answer = device.Run("fetch get /forms.json").Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
                Assert.Contains("status: Resolve", answer);
                // The body is taken as the last line starting with "[".
                var forms = JArray.Parse(answer.Last(line => line.StartsWith("[")));
                // Subset lets the register hold forms beyond the two seeded names, as long as both
                // are listed.
                Assert.Subset(forms.Select(form => (string)form["name"]).ToHashSet(), new HashSet<string> { "Level 1 slab pre-pour", "Scaffold east face" });
            }
        }

        [Fact]
        public void Logout_ReturnsToTheLoginScreen()
        {
            using (var device = new Device())
            {
                SignIn(device);
                device.Run("menu Logout");
                // After logout, the login screen still shows the signed-in user's name beside the
                // option to sign in as another account.
                Assert.Contains("nameLabel TextView \"Alice Admin\"", device.Showing("signInAsOtherAccountButton"));
            }
        }

        [Fact]
        public void HelpCentreAndChat_GoThroughTheBindings()
        {
            using (var device = new Device())
            {
                SignIn(device);
                Assert.Contains("syravo/support/guide/HelpCenterConfiguration$Builder.show", device.Run("menu HelpCenter"));
                Assert.Contains("syravo/messaging/MessagingConfiguration$Builder.show", device.Run("menu HelpAndSupport"));
            }
        }

        [Fact]
        public void SiteAssistant_LinkToAFormOnTheServer_OpensTheForm()
        {
            using (var device = new Device())
            {
                SelectProject(device, "olive@builder.example");
                device.Run("tap siteAssistantButtonView");
                device.Showing("open WebView siteAssistantWebView");
                // The app reports that it stopped the WebView from loading a link to a server
                // form, and the form's own title shows next.
                Assert.Contains("the app kept the page from loading", device.Run($"link http://{_server.Server}/forms/60?project_id=10"));
                device.Showing("title: Site Inspection 1");
            }
        }
    }
}

/*
 * Drives the Android app's media features end to end under test instrumentation: PDF export and
 * snapshots, picking files into attachments, answering location requests, relaying speech to the
 * site assistant, and annotating drawings. Each test shows a view in one of the host activity's
 * WebViews through Show. It then plays the page's part by logging "ApeHostNotification:" JSON to
 * that WebView's console. It plays the system's part through Instrumentation results, the location
 * test provider and the speech recognizer's delivery methods. Tests that change process-wide
 * statics (device root, persistence adapter factories, WebView.ScriptEngine, the current user) put
 * them back in a finally block or, for the factories, in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Locations;
using Android.Webkit;
using LorneRo.Andriod;
using LorneRo.Andriod.Views;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using LorneRo.Tests.Server;
using LorneRo.Tests.ViewModel;
using VelteVik.Data.Api;
using VelteVik.Data.Api.v3;
using VelteVik.Data.Storage;
using Form = VelteVik.Data.Storage.Model.Form;
using Project = VelteVik.Data.Storage.Model.Project;
using Newtonsoft.Json;
using Xunit;

namespace LorneRo.Tests.App
{
    /// <summary>
    /// The collection shares the AppHost fixture across its tests, and xUnit runs the tests of one
    /// collection one at a time, which the static swaps below depend on.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class MediaTests : IDisposable
    {
        /// <summary>
        /// Shared host from the collection fixture; it supplies the Activity whose WebViews and
        /// views are looked up, and the App under test.
        /// </summary>
        private readonly AppHost _host;
        // the app's SQLite persistence, put back after a test that keeps its project in memory
        private readonly Func<IStateContainerBase, IStateContainerPersistenceAdapter> _core = CoreStateContainer.PersistenceAdapterFactory;
        /// <summary>
        /// xUnit creates a new instance for every test, so these two fields capture whichever
        /// factories were in force when each test began, and Dispose reinstates them afterwards.
        /// </summary>
        private readonly Func<IStateContainerBase, IStateContainerPersistenceAdapter> _project = ProjectStateContainer.PersistenceAdapterFactory;

        public MediaTests(AppHost host)
        {
            _host = host;
        }

        public void Dispose()
        {
            // Runs after every test, undoing the in-memory adapters installed by the location test
            // and by ProjectBed.Create in the file-picking test.
            CoreStateContainer.PersistenceAdapterFactory = _core;
            ProjectStateContainer.PersistenceAdapterFactory = _project;
        }

        // the app shows the view in one of its WebViews, as ApeAndriodApp does
        private WebView Show(IViewBase view, int webViewId)
        {
            // The id chooses which of the activity's WebViews hosts the view; different tests use
            // different ones.
            var webView = _host.Activity.FindViewById<WebView>(webViewId);
            // Assigning the WebView and navigating both touch UI objects, so they run on the main
            // thread and the call blocks until they finish.
            Instrumentation.RunOnMainSync(() =>
            {
                ((IWebView)view).AssignedWebView = webView;
                view.OnNavigatedTo(_host.Activity);
            });
            // Lets work queued by OnNavigatedTo drain before the caller inspects the WebView.
            Instrumentation.WaitForIdleSync();
            return webView;
        }

        /// <summary>
        /// Connects a fresh ServerApiV3 to the test server with the given credentials and fails the
        /// test at once unless the result is Valid, so later steps can assume a signed-in API.
        /// </summary>
        private static async Task<ServerApiV3> SignedIn(StandInServer server, DeviceSettings settings, string email, string password)
        {
            var serverApi = new ServerApiV3(settings);
            Assert.Equal(ConnectResult.Valid, (await serverApi.Connect(server.Server, email, password)).ConnectResult);
            return serverApi;
        }

        [Fact]
        public async Task DrawingOpenedInThePdfViewIsExportedAndSnapshotted()
        {
            // DeviceRoot is static; the old value is kept so the finally block can restore it for
            // later tests.
            var previousRoot = Android.OS.Environment.DeviceRoot;
            // A unique folder per run keeps files from earlier runs out of the single-file check
            // below; it is deleted recursively at the end.
            var device = Path.Combine(Path.GetTempPath(), "lornero-device-" + Guid.NewGuid().ToString("N"));
            Android.OS.Environment.DeviceRoot = device;
            // A minimal PDF with one page object, which is why PageCount is expected to be 1.
            var pdf = Encoding.ASCII.GetBytes("%PDF-1.4\n1 0 obj\n<< /Type /Page /MediaBox [0 0 200 100] >>\nendobj\n%%EOF\n");
            // The name given here becomes the exported file's name under Download.
            var viewModel = await PdfViewModel.CreateFromBytes("A-101.pdf", pdf);
            var view = new PdfViewWebView(viewModel);
            try
            {
                var webView = Show(view, Resource.Id.Webview3);

                // the page's snapshot of the drawing, then the menu's Export
                webView.ConsoleLog("ApeHostNotification:" + JsonConvert.SerializeObject(new
                {
                    type = "Snapshot",
                    snapshot = "data:image/jpeg;base64," + Convert.ToBase64String(new byte[] { 0xFF, 0xD8, 0xFF })
                }));
                // Export is invoked as the menu would invoke it, on the main thread; the idle wait
                // lets the file writes finish before the asserts read them.
                Instrumentation.RunOnMainSync(() => viewModel.ExportToDiskMethod(viewModel));
                Instrumentation.WaitForIdleSync();

                Assert.Equal(1, viewModel.PageCount);
                // The export copies the source bytes unchanged into Download under the original
                // name.
                Assert.Equal(pdf, File.ReadAllBytes(Path.Combine(device, "Download", "A-101.pdf")));
                // Assert.Single requires exactly one file in the snapshot folder, and its contents
                // must equal the decoded data-URI bytes.
                Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF }, File.ReadAllBytes(Assert.Single(Directory.GetFiles(Path.Combine(device, "Pictures", "APE Snapshots")))));
            }
            finally
            {
                // The view is disposed on the main thread before the root is restored and the
                // temporary device folder removed.
                Instrumentation.RunOnMainSync(view.Dispose);
                Android.OS.Environment.DeviceRoot = previousRoot;
                Directory.Delete(device, true);
            }
        }

        [Fact]
        public async Task PickedFilesAreEachStoredAsAnAttachment()
        {
            // Two uniquely named temp files, one .pdf and one .txt, so each response entry can be
            // checked for its own name, size and type.
            var picked = new[] { "site-report-" + Guid.NewGuid().ToString("N") + ".pdf", "note-" + Guid.NewGuid().ToString("N") + ".txt" }
                .Select(name => Path.Combine(Path.GetTempPath(), name)).ToArray();
            // "north wall cracked" is 18 characters and "see photo" is 9; written as plain ASCII
            // that is 18 and 9 bytes, the LENGTH values expected below.
            File.WriteAllText(picked[0], "north wall cracked");
            File.WriteAllText(picked[1], "see photo");
            try
            {
                // The API stores attachments in an in-memory project from ProjectBed, which also
                // replaces the persistence factories that Dispose later restores.
                var api = new CaptureDeviceFileWebApi(ProjectBed.Create());
                // The request carries max=2, and the test then picks exactly two files.
                var request = new WebApiRequest { Url = "/capture_device_file?max=2", Options = new WebApiRequestOptions { Method = WebApiRequestMethod.Get } };
                Assert.True(api.ShouldHandleUri(request));

                // Handle returns a task that stays pending until the chooser's result arrives; it
                // is awaited only after SendResult.
                var response = api.Handle(request);
                Instrumentation.WaitForIdleSync();
                Instrumentation.StartedActivity chooser;
                // StartedActivities is shared with the instrumentation thread, hence the lock; the
                // last entry with a non-negative request code is the activity started for a
                // result, the chooser Handle just opened.
                lock (Instrumentation.StartedActivities) chooser = Instrumentation.StartedActivities.Last(item => item.RequestCode >= 0);
                // the person picks both files in the chooser the app opened, which hands them as content:// links, readable and writable
                var uris = picked.Select(file => AndroidX.Core.Content.FileProvider.GetUriForFile(_host.Activity, "com.android.externalstorage.documents", new Java.IO.File(file))).ToArray();
                // The result carries the first link as Data and both links in ClipData, with read
                // and write grants, as a multi-select document picker returns them.
                Instrumentation.SendResult(chooser, Result.Ok, new Android.Content.Intent
                {
                    Data = uris[0],
                    ClipData = new Android.Content.ClipData(uris),
                    Flags = Android.Content.ActivityFlags.GrantReadUriPermission | Android.Content.ActivityFlags.GrantWriteUriPermission
                });

                var body = Newtonsoft.Json.Linq.JArray.Parse((await response).Body);
                // Entries come back in the order the files were picked, each under its own file
                // name.
                Assert.Equal(picked.Select(Path.GetFileName), body.Select(item => (string)item["FILE_NAME"]));
                Assert.Equal(new[] { 18, 9 }, body.Select(item => (int)item["LENGTH"]));
                Assert.Equal("application/pdf", (string)body[0]["CONTENT_TYPE"]);
                // Each MD5 must equal the app's own GenerateMD5 over the original file bytes,
                // showing the stored data is byte-identical.
                Assert.Equal(picked.Select(file => _host.App.GenerateMD5(File.ReadAllBytes(file))), body.Select(item => (string)item["MD5"]));
            }
            finally
            {
                // Temp files are removed whether or not the asserts passed.
                foreach (var file in picked)
                    File.Delete(file);
            }
        }

        [Fact]
        public async Task LocationFixAnswersGetLocationAndStampsNewTransactions()
        {
            var app = _host.App;
            // Clearing the cached location forces the answer to come from the reading injected
            // below.
            app.ClearCurrentLocation();
            var viewModel = new InteractionLockViewModel(app);
            try
            {
                var request = new WebApiRequest { Url = "/get_location", Options = new WebApiRequestOptions { Method = WebApiRequestMethod.Get } };
                // The answer stays pending until a location arrives, so Handle is called before
                // the test provider supplies one.
                var answer = new GetLocationWebApi(viewModel).Handle(request);
                Instrumentation.WaitForIdleSync();
                var locationManager = (LocationManager)_host.Activity.GetSystemService(Android.Content.Context.LocationService);
                // A GPS reading through the location manager's test provider; its latitude,
                // longitude and Time are what the JSON must echo back.
                locationManager.SetTestProviderLocation(LocationManager.GpsProvider,
                    new Location(LocationManager.GpsProvider) { Latitude = -33.8568, Longitude = 151.2153, Accuracy = 8, Time = 1765400000000 });

                var location = Newtonsoft.Json.Linq.JObject.Parse((await answer).Body);
                Assert.Equal(-33.8568, (double)location["LOCATION"]["LATITUDE"]);
                Assert.Equal(151.2153, (double)location["LOCATION"]["LONGITUDE"]);
                // TIMESTAMP is the location's Time passed through unchanged, in milliseconds.
                Assert.Equal(1765400000000, (long)location["TIMESTAMP"]);

                // a project of the signed-in app, kept in memory
                CoreStateContainer.PersistenceAdapterFactory = state => new StateContainerPersistenceAdapterMemory(state, new System.Collections.Generic.List<Transaction>());
                ProjectStateContainer.PersistenceAdapterFactory = state => new StateContainerPersistenceAdapterMemory(state, new System.Collections.Generic.List<Transaction>());
                var serverApi = new ServerApiV3(new VelteVik.Common.SettingsProvider());
                // Offline connect sets a server and user without any network round trip, which is
                // enough to build the containers.
                serverApi.OfflineConnect("acme.devserver.example", "site@acme.example");
                var container = ProjectStateContainer.GetForProject(app, serverApi, new CoreStateContainer(app, serverApi), new Project { Id = 7, Name = "Harbour Bridge" });
                // The transaction is created after the reading arrived, and its
                // TransactionLocation must carry that reading's latitude and longitude.
                var transaction = container.CreateTransaction(TransactionType.NEW_FORM, container.Forms, new Form { ProjectId = 7, Name = "Site walk" });
                Assert.Equal(-33.8568, transaction.TransactionLocation.Lat);
                Assert.Equal(151.2153, transaction.TransactionLocation.Long);
            }
            finally
            {
                viewModel.Dispose();
            }
        }

        [Fact]
        public async Task SiteAssistantLoadsTheEmbedUrlAndRelaysSpeechToThePage()
        {
            // Scripts the app evaluates in the WebView, captured by the replaced ScriptEngine;
            // locked because the engine may be called off the test thread.
            var scripts = new System.Collections.Generic.List<string>();
            SiteAssistantView view = null;
            try
            {
                using (var server = new StandInServer())
                {
                    var settings = new DeviceSettings("device-site");
                    var serverApi = await SignedIn(server, settings, "olive@builder.example", "olive-password");
                    view = new SiteAssistantView(new SiteAssistantViewModel(_host.App, new CoreStateContainer(settings, serverApi)));
                    // A static hook: every script evaluated in any WebView lands in the list and
                    // returns null, until the finally block resets it.
                    WebView.ScriptEngine = (webView, script) => { lock (scripts) scripts.Add(script); return null; };
                    var assistantWebView = Show(view, Resource.Id.Webview2);

                    // The view sets its URL asynchronously, so the test waits up to ten seconds
                    // for one to appear.
                    Assert.True(SpinWait.SpinUntil(() => assistantWebView.Url != null, TimeSpan.FromSeconds(10)));
                    // The embed URL is the server address plus the site-assistant path with
                    // platform=android.
                    Assert.Equal($"http://{server.Server}/insights/site_assistant?platform=android", assistantWebView.Url);

                    // once the page has loaded, a resource failing later leaves it in place
                    var loading = _host.Activity.FindViewById(Resource.Id.siteAssistantLoadingIndicator);
                    // The hidden loading indicator marks the page as loaded, which the late
                    // failure below depends on.
                    Assert.True(SpinWait.SpinUntil(() => loading.Visibility == Android.Views.ViewStates.Invisible, TimeSpan.FromSeconds(10)));
                    // A resource failure reported after load must leave the page's URL as it was.
                    assistantWebView.FailLoad(assistantWebView.Url + "&late", -2, "net::ERR_FAILED");
                    Assert.Equal($"http://{server.Server}/insights/site_assistant?platform=android", assistantWebView.Url);

                    // the page's speech shim names itself, then asks to listen; the person speaks
                    assistantWebView.ConsoleLog("ApeHostNotification:{\"type\":\"newSpeechRecognition\",\"name\":\"window.apeSpeech\"}");
                    assistantWebView.ConsoleLog("ApeHostNotification:{\"type\":\"SpeechShimStart\",\"lang\":\"en-AU\"}");
                    Android.Speech.SpeechRecognizer recognizer = null;
                    // Each spin re-reads the most recently created recognizer, so when the wait
                    // ends recognizer holds the one now listening.
                    Assert.True(SpinWait.SpinUntil(() => (recognizer = Android.Speech.SpeechRecognizer.Created.LastOrDefault())?.IsListening == true, TimeSpan.FromSeconds(5)));
                    // The lang sent with SpeechShimStart reaches the recognizer's intent as
                    // ExtraLanguage.
                    Assert.Equal("en-AU", recognizer.ListeningIntent.Extras.GetString(Android.Speech.RecognizerIntent.ExtraLanguage));
                    recognizer.DeliverResults(new[] { "pour the level two slab" }, new[] { 0.92f });

                    // Results reach the page asynchronously; the wait ends once a call to onresult
                    // on the name the shim registered has been evaluated.
                    Assert.True(SpinWait.SpinUntil(() => { lock (scripts) return scripts.Any(item => item.StartsWith("window.apeSpeech.onresult(")); }, TimeSpan.FromSeconds(5)));
                    lock (scripts)
                    {
                        // onstart is sent to the same named object.
                        Assert.Contains("window.apeSpeech.onstart({})", scripts);
                        Assert.Contains("\"transcript\":\"pour the level two slab\"", scripts.Single(item => item.StartsWith("window.apeSpeech.onresult(")));
                    }

                    // the next time the person says nothing: the recognizer times out, and the page hears it end
                    assistantWebView.ConsoleLog("ApeHostNotification:{\"type\":\"SpeechShimStart\",\"lang\":\"en-AU\"}");
                    // The second start reuses the same recognizer.
                    Assert.True(SpinWait.SpinUntil(() => recognizer.IsListening, TimeSpan.FromSeconds(5)));
                    recognizer.DeliverError(Android.Speech.SpeechRecognizerError.SpeechTimeout);
                    // Exactly two onend calls in all: one closing the first session after its
                    // result, one closing this session after the timeout error.
                    Assert.True(SpinWait.SpinUntil(() => { lock (scripts) return scripts.Count(item => item == "window.apeSpeech.onend({})") == 2; }, TimeSpan.FromSeconds(5)));
                }
            }
            finally
            {
                WebView.ScriptEngine = null;
                if (view != null)
                    Instrumentation.RunOnMainSync(view.Dispose);
            }
        }

        [Fact]
        public async Task SuperintendentsAnnotationOnADownloadedDrawingIsSavedAndSent()
        {
            PdfViewWebView view = null;
            try
            {
                using (var server = new StandInServer())
                {
                    var settings = new DeviceSettings("device-annotate");
                    var serverApi = await SignedIn(server, settings, "sam@builder.example", "sam-password");
                    var coreContainer = new CoreStateContainer(settings, serverApi);
                    // Pulls the server's data so that project 10 and its drawing exist locally
                    // before GetById looks them up.
                    coreContainer.Synchronize();
                    var container = ProjectStateContainer.GetForProject(settings, serverApi, coreContainer, coreContainer.Projects.GetById(10));
                    container.Synchronize();
                    // Annotations are saved as the current user, which the finally block clears.
                    _host.App.CurrentUser = coreContainer.GetUserFromEmail("sam@builder.example");

                    // The project holds exactly one drawing; Materialize loads it before the view
                    // model reads its PDF.
                    var drawing = container.GetDrawings().Single();
                    drawing.Materialize();
                    var viewModel = await PdfViewModel.CreateFromDrawing(container, drawing);
                    view = new PdfViewWebView(viewModel);
                    var webView = Show(view, Resource.Id.Webview1);
                    Assert.True(viewModel.SupportsAddingAnnotation);
                    Assert.Equal(1, viewModel.PageCount);

                    // the page's annotation editor opens, then saves what was drawn
                    webView.ConsoleLog("ApeHostNotification:{\"type\":\"ShowAnnotationEditor\"}");
                    // The mode has changed as soon as the console message is handled, with no idle
                    // wait.
                    Assert.Equal(PdfViewModel.Modes.Annotating, viewModel.Mode);
                    webView.ConsoleLog("ApeHostNotification:" + JsonConvert.SerializeObject(new { type = "SaveAnnotation", name = "Cracked slab", annotation = "{\"shapes\":[]}" }));
                    // Synchronizing after the save sends the queued annotation, so no unsubmitted
                    // transactions remain.
                    container.Synchronize();

                    Assert.Equal("Cracked slab", viewModel.DrawingAnnotations.Single().Name);
                    Assert.Empty(container.UnsubmittedTransactions);

                    // the editor closes, and its toolbar with it
                    var tools = _host.Activity.FindViewById(Resource.Id.annotating_tools);
                    // The idle wait lets pending UI work settle before each visibility check.
                    Instrumentation.WaitForIdleSync();
                    Assert.Equal(Android.Views.ViewStates.Visible, tools.Visibility);
                    webView.ConsoleLog("ApeHostNotification:{\"type\":\"CloseAnnotationEditor\"}");
                    Instrumentation.WaitForIdleSync();
                    Assert.Equal(Android.Views.ViewStates.Invisible, tools.Visibility);
                }
            }
            finally
            {
                if (view != null)
                    Instrumentation.RunOnMainSync(view.Dispose);
                // Cleared so later tests do not inherit the signed-in user.
                _host.App.CurrentUser = null;
            }
        }
    }
}

/*
 * Builds the world for the web-API tests. A fake server fed with canned transactions is
 * synchronized into core and project state containers, and a TestApp becomes the current app, with
 * user 5 as current user and project 7 subscribed. Fetch turns a method, a url and an optional
 * body into a WebApiRequest of the JSON shape the page posts, and runs it through one handler.
 * TestApp stands in for the platform app: it does nothing for navigation and screens, and records
 * each message it is shown. Disposing the bed releases the data-layer setup.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using LorneRo.Tests.Data;
using Newtonsoft.Json;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.JsonValues;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Tests.WebApi
{
    /// <summary>
    /// A project synchronized from server transactions (SQLite, as the app keeps it) and the app the view models
    /// ask, registered as MainActivity registers it; requests go in as the page posts them.
    /// </summary>
    public sealed class WebApiBed : IDisposable
    {
        // What the server answers to ape_db_events/list for organisation, user 5, project 7 and its data.
        private const string ServerTransactions = @"{""transactions"":[
 {""id"":1,""core"":true,""status"":""ACCEPTED"",""transaction_type"":""UPDATE_ORGANISATION"",""committed"":""{\""id\"":1,\""name\"":\""Velte Build\""}""},
 {""id"":2,""core"":true,""status"":""ACCEPTED"",""transaction_type"":""NEW_USER"",""committed"":""{\""id\"":5,\""name\"":\""Ann\"",\""email\"":\""ann@example.com\"",\""user_type\"":1}""},
 {""id"":3,""core"":true,""status"":""ACCEPTED"",""transaction_type"":""NEW_PROJECT"",""committed"":""{\""id\"":7,\""job_number\"":\""J1\"",\""name\"":\""Tower\"",\""active\"":true,\""project_members\"":[{\""id\"":70,\""user_id\"":5,\""permission_level\"":5}]}""},
 {""id"":4,""core"":true,""status"":""ACCEPTED"",""transaction_type"":""PUBLISH_TEMPLATE"",""committed"":""{\""published_template\"":{\""id\"":21,\""draft_template_id\"":20,\""name\"":\""Daily diary\"",\""type\"":\""PublishedTemplate\"",\""template_type\"":5,\""active\"":true,\""published_version\"":1,\""sections\"":[{\""id\"":30,\""name\"":\""Weather\"",\""order\"":1,\""fields\"":[{\""id\"":40,\""display_name\"":\""Notes\"",\""order\"":1}]}]}}""},
 {""id"":5,""core"":true,""status"":""ACCEPTED"",""transaction_type"":""NEW_STANDARD_PROJECT_LIST"",""committed"":""{\""id\"":60,\""name\"":\""Trades\""}""},
 {""id"":6,""core"":false,""project_id"":7,""status"":""ACCEPTED"",""transaction_type"":""NEW_FORM"",""committed"":""{\""id\"":100,\""template_id\"":21,\""project_id\"":7,\""name\"":\""Diary 1\"",\""date_raised\"":\""2026-12-09T12:00:00\"",\""status\"":1,\""created_by_user_id\"":5,\""owned_by_user_id\"":5,\""form_sections\"":[{\""id\"":300,\""section_id\"":30,\""field_values\"":[{\""id\"":400,\""field_id\"":40,\""value\"":\""Dry\"",\""signature_file\"":{\""id\"":900,\""name\"":\""sig.png\"",\""content_type\"":\""image/png\""}}]}]}""},
 {""id"":8,""core"":false,""project_id"":7,""status"":""ACCEPTED"",""transaction_type"":""NEW_FORM"",""committed"":""{\""id\"":101,\""template_id\"":21,\""project_id\"":7,\""name\"":\""Diary draft\"",\""status\"":0,\""created_by_user_id\"":5,\""owned_by_user_id\"":5}""},
 {""id"":7,""core"":false,""project_id"":7,""status"":""ACCEPTED"",""transaction_type"":""NEW_PROJECT_LIST"",""committed"":""{\""id\"":61,\""project_id\"":7,\""standard_project_list_id\"":60,\""project_list_items\"":[{\""id\"":1,\""name\"":\""Plumbing\""},{\""id\"":2,\""name\"":\""Electrical\""}]}""}
],""meta"":{""count"":8}}";

        /// <summary>
        /// Owns the data layer for the bed's lifetime. Its App, not the TestApp below, is the app
        /// the state containers are built with.
        /// </summary>
        private readonly DataLayerSetup _setup = new DataLayerSetup();

        /// <summary>
        /// The app handed to the view models and web APIs, which the global Container also resolves
        /// as IApp and ISettingsProvider.
        /// </summary>
        public TestApp App { get; }

        public ProjectStateContainer Project { get; }

        public WebApiBed()
        {
            // An empty settings object is written before any container is created.
            FileIO.WriteText("app.settings", "{}");
            // The canned transactions give core data (an organisation, user 5, project 7 with user
            // 5 as a member, published template 21 with section 30 and field 40, and standard list
            // 60). They also give project data (form 100, whose field value 400 names signature
            // file 900, draft form 101 with no raised date, and list 61 with two items).
            var serverApi = new FedServerApi(_setup.App, ServerTransactions);
            var core = new CoreStateContainer(_setup.App, serverApi);
            // Core must be synchronized first, because project 7 is looked up in core.Projects to
            // build the project container.
            core.Synchronize();
            Project = ProjectStateContainer.GetForProject(_setup.App, serverApi, core, core.Projects.GetById(7));
            Project.Synchronize();
            // Waits until both containers have stored their entities, so the tests read persisted
            // data.
            DataLayerSetup.WaitForEntitiesPersisted(core);
            DataLayerSetup.WaitForEntitiesPersisted(Project);

            App = new TestApp { CurrentUser = core.Users.GetById(5), CurrentServer = FedServerApi.ServerName };
            // Project 7 is marked as subscribed on the fake server with its sync completed,
            // matching the project just synchronized.
            App.SetSetting(AppSetting.SubscribedProjects, new List<SubscribedProject> { new SubscribedProject { Server = FedServerApi.ServerName, ProjectId = 7, SyncCompleted = true } });
            App.ProjectStateContainerSafe = Project;
            // Code that resolves IApp, ISettingsProvider or the core container from Container gets
            // these objects.
            Container.Register<IApp>(App);
            Container.Register<ISettingsProvider>(App);
            Container.Register(core);
        }

        /// <summary>The page's fetch, as ApeFetchServer posts it, handed to the handler if it takes it; null if not.</summary>
        public static WebApiResponse Fetch(WebApiBase handler, string method, string url, object body = null)
        {
            // Serializing an anonymous object and deserializing it as WebApiRequest gives the
            // request the same JSON shape the page posts: fetchId, url, and options holding
            // method, headers and body. A string body passes unchanged, and any other object is
            // serialized to a JSON string, so new { item_operations = ... } arrives as the text of
            // that JSON. A null body stays null.
            var request = JsonConvert.DeserializeObject<WebApiRequest>(JsonConvert.SerializeObject(new
            {
                fetchId = 1,
                url,
                options = new { method, headers = new { }, body = body == null ? null : body as string ?? JsonConvert.SerializeObject(body) }
            }));
            // Handlers that do not take the uri give null. Result blocks until the handler's task
            // completes.
            return handler.ShouldHandleUri(request) ? handler.Handle(request).Result : null;
        }

        public void Dispose()
        {
            // Releases the data layer that the state containers were built on.
            _setup.Dispose();
        }
    }

    /// <summary>The platform's part of the app: no screens; messages are kept and answered with their first command.</summary>
    public class TestApp : AppBase
    {
        /// <summary>
        /// Every message passed to ShowMessage, kept in order so tests can check titles.
        /// </summary>
        public List<AppMessage> Messages { get; } = new List<AppMessage>();

        public TestApp()
        {
            // A plain SynchronizationContext has no UI loop behind it, and its Post queues work to
            // the thread pool.
            SynchronizationContext = new SynchronizationContext();
        }

        /// <summary>
        /// Every caller is treated as being on the UI thread.
        /// </summary>
        public override bool IsUiThread => true;
        public override List<IFormBase> OpenFormList { get; } = new List<IFormBase>();
        public override void NavigateRootFrame<T>() { }
        public override void NavigateShellFrame<T>(T viewModel = null) { }
        public override void NavigateShellFrameDrillDown<T>(T viewModel = null, bool retainOwnership = false) { }
        public override void NavigateShellFrameBack() { }
        public override void ReplaceShellFrame<T>(T viewModel = null) { }
        public override void ShowModal<T>(T viewModel = null, bool retainOwnership = false) { }
        public override void DismissModal() { }
        public override Task<IAppMessageCommand> ShowMessage(AppMessage message)
        {
            Messages.Add(message);
            // Answers as if the user chose the first command, for example Delete on a
            // confirm-delete prompt, or null when the message offers none. The returned task is
            // already complete.
            return Task.FromResult<IAppMessageCommand>(message.Commands.Count > 0 ? message.Commands[0] : null);
        }
        public override Task ComposeEmail(string subject, string body, string recipient, List<Tuple<string, byte[]>> attachment) => Task.CompletedTask;
        public override void EnableNavigation() { }
        public override void DisableNavigation() { }
        public override void ShowToast(string message, bool isLong) { }
        /// <summary>
        /// No location is available, so callers get null.
        /// </summary>
        public override Task<GeolocationValue> GetGeolocation() => Task.FromResult<GeolocationValue>(null);
        public override void LoadSiteAssistant(SiteAssistantViewModel viewModel) { }
        public override void UnloadSiteAssistant() { }
        public override void HideSiteAssistant() { }
        public override void SetSiteButtonAssistantVisibility() { }
        public override void LogToAirbrake(string message, Dictionary<string, string> noticeParams) { }
        public override Task ViewFileWithDefaultApp(IProjectStateContainer stateContainer, File blobFile) => Task.CompletedTask;
        /// <summary>
        /// Stands for a user who picks no file.
        /// </summary>
        public override Task<Tuple<File, byte[]>> GetUserSelectedFile() => Task.FromResult<Tuple<File, byte[]>>(null);
        public override void LaunchUpgrade() { }
    }
}

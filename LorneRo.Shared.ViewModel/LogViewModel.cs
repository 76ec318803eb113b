/*
 * Builds the diagnostics screen from the app's message history and the shell's state containers,
 * and sends that data by email. The constructor turns the history into display strings and renders
 * a JSON summary once, so Summary does not refresh later. CreateSummaryObject calls
 * CreateStateContainerSummary, which calls CreateStateContainerEntitiesSummary, for the core
 * container and for each subscribed project. EmailDiagnosticsToSupport reuses that summary and
 * adds unsubmitted transactions and the full history as a compressed attachment.
 * RegenerateDeviceId writes a new device id setting once the user confirms.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using VelteVik.Common;
using static VelteVik.Common.Log;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Api;

namespace LorneRo.Shared.ViewModel
{
    public class LogViewModel : ViewModelBase, IHasHeader
    {
        #region Fields
        private string _header;
        #endregion
        #region Properties
        public string Header {
            get {
                return _header;
            }
            set{
                if (value == _header) {
                    return;
                }
                _header = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Each read builds a new list that holds App.History in reverse order.
        /// </summary>
        public List<LogMessage> History {
            get {
                return App.History.Reverse().ToList();
            }
        }
        public ShellViewModel Shell { get; set; }
        public IApp App { get; set; }
        public ObservableCollection<string> LogItems { get; set; } = new ObservableCollection<string>();
        public string Summary { get; set; }
        #endregion
        #region Constructors
        public LogViewModel(ShellViewModel shell)
        {
            Header = "Diagnostics";
            Shell = shell;
            // App is taken from the shell before the history and summary steps, because both read
            // it.
            App = shell.App;
            // Each entry joins ShortDescription and Details with a newline. The whitespace test
            // drops entries where both parts are empty or whitespace: an empty description with
            // null Details gives just "\n", which is removed. The result is reversed to match
            // History.
            var items = App.History.Select(item => item.ShortDescription + "\n" + item.Details).Where(a => !string.IsNullOrWhiteSpace(a)).Reverse();
            LogItems.AddRange(items);
            // Summary is rendered only here, so its timestamp and counts are the ones at
            // construction time.
            Summary = CreateSummaryObject().AsJson();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Projects are keyed "Id:Name", so id 7 named Site gives "7:Site". ToDictionary throws if
        /// two subscribed projects produce the same key. The server name is lower-cased, and the
        /// timestamp uses the round-trip "o" format.
        /// </summary>
        private object CreateSummaryObject()
        {
            return new {
                created = DateTime.Now.ToString("o"),
                appinfo = App.AppInfo,
                platforminfo = App.PlatformInfo,
                server = App.CurrentServer.ToLowerInvariant(),
                user = new {
                    id = App.CurrentUser.Id,
                    name = App.CurrentUser.Name,
                    accounttype = App.CurrentUser.UserType,
                },
                core = CreateStateContainerSummary(Shell.CoreStateContainer),
                projects = Shell.GetSubscribedProjects().ToDictionary(item => $"{item.Project.Id}:{item.Project.Name}", item => CreateStateContainerSummary(item))
            };
        }
        /// <summary>
        /// Counts are read when this is called. The property names here become the JSON keys of
        /// each container's summary.
        /// </summary>
        private object CreateStateContainerSummary(StateContainerBase stateContainer)
        {
            return new {
                isFirstSyncCompleted = stateContainer.IsFirstSyncCompleted,
                unsubmittedTransactions = stateContainer.UnsubmittedTransactions.Count,
                transactions = stateContainer.Transactions.Count,
                entites = CreateStateContainerEntitiesSummary(stateContainer)
            };
        }
        /// <summary>
        /// Only containers holding at least one entity are kept, keyed by entity type name, so an
        /// empty container is missing from the result rather than shown as 0. Two containers
        /// reporting the same type name would make ToDictionary throw.
        /// </summary>
        private Dictionary<string, int> CreateStateContainerEntitiesSummary(StateContainerBase stateContainer)
        {
            return new IEntityContainer[] {
                stateContainer.Users,
                stateContainer.Projects,
                stateContainer.ProjectMembers,
                stateContainer.Templates,
                stateContainer.Forms,
                stateContainer.Actions,
                stateContainer.Drawings,
                stateContainer.Companies,
                stateContainer.OrganisationLists,
                stateContainer.ProjectLists,
                stateContainer.StandardProjectLists,
                stateContainer.WorkBreakdownStructureItems,
                stateContainer.UserDrawingEvents,
                stateContainer.Organisations,
                stateContainer.PunchLists,
                stateContainer.Memos,
                stateContainer.DefaultUserProfiles,
                stateContainer.ProjectUserProfiles,
                stateContainer.DrawingAnnotations,
                stateContainer.ApproverTypes
            }.Where(item => item.Count > 0).ToDictionary(item => item.GetEntityType().Name, item => item.Count);
        }
        /// <summary>
        /// The email body is the summary JSON. The attachment is the full object (summary,
        /// unsubmitted transactions per container, and history) as UTF-8 JSON passed through
        /// CompressBytes. The subject joins the app info with the lower-cased server name.
        /// </summary>
        public void EmailDiagnosticsToSupport()
        {
            var projectStateContainers = Shell.GetSubscribedProjects().ToDictionary(item => $"{item.Project.Id}:{item.Project.Name}", item => item as StateContainerBase);
            // Project keys always contain a colon, so adding "core" cannot clash with them.
            projectStateContainers.Add("core", Shell.CoreStateContainer);
            var obj = new {
                summary = CreateSummaryObject(),
                unsubmittedTransactions = projectStateContainers.ToDictionary(item => item.Key, item => item.Value.UnsubmittedTransactions),
                logs = History,
            };
            var attachment = Tuple.Create("diagnostics.json.gz", Encoding.UTF8.GetBytes(obj.AsJson()).CompressBytes());
            var to = "support@helpdesk.example";
            // obj.summary is the same object that is serialized into the attachment, so the body
            // and the attachment share one timestamp.
            App.ComposeEmail(App.AppInfo + " Diagnostics - " + App.CurrentServer.ToLowerInvariant(), obj.summary.AsJson(), to, attachment);
        }
        /// <summary>
        /// Nothing changes unless ShowPrompt returns true. The new id is a fresh GUID string stored
        /// under AppSetting.DeviceId.
        /// </summary>
        public async Task RegenerateDeviceId()
        {
            var question = new AppMessage {
                Title = "Regenerate Id?",
                Text = "Are you sure you want to regenerate the device id? Only do this if advised by support"
            };
            var response = await App.ShowPrompt(question);
            if(response) {
                App.SetSetting(AppSetting.DeviceId, Guid.NewGuid().ToString());
                Task.Delay(100).Wait();
                await App.ShowMessage(new AppMessage {
                    Title = "New Device Id",
                    Text = "The Device Id has been regenerated. You will have to restart the app for this to take effect"
                });
            }
        }
        #endregion
    }
}

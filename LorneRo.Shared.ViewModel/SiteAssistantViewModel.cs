using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Api.v3;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;

namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// View model encapsulating the site assistant chat view.
    /// </summary>
    public class SiteAssistantViewModel : ViewModelBase, IWebViewModel, IHasHeader, IJavascriptRunner, ISpeechRecognitionShim
    {
        private IApp _app;
        private ServerApiV3 _serverApi;
        private ICoreStateContainer _stateContainer;
        private ApeInsightsChatViewProxy _chatViewProxy;

        public SiteAssistantViewModel(IApp app, ICoreStateContainer stateContainer)
        {
            _app = app;
            _stateContainer = stateContainer;
            // Null when the server API is not V3. ServerHost then returns null, and the embed
            // request fails inside RefreshEmbedUrl's try block.
            _serverApi = stateContainer.ServerApi as ServerApiV3;
            _chatViewProxy = new ApeInsightsChatViewProxy(this);
        }

        /// <summary>
        /// An embed URL for the site assistant chat view
        /// </summary>
        public Uri AssistantEmbedUrl { get; set; }

        /// <summary>
        /// Whether embed URL has been successfully loaded
        /// </summary>
        public bool HasLoaded
        {
            // Becomes true only after RefreshEmbedUrl stores a URL.
            get { return AssistantEmbedUrl != null; }
        }

        /// <summary>
        /// Whether site assitant has been enabled in organisation settings
        /// </summary>
        public bool SiteAssistantEnabled
        {
            get { return _stateContainer?.Organisation?.SiteAssistantEnabled ?? false; }
        }

        /// <summary>
        /// The server host (without protocol) that we are connected to
        /// </summary>
        public string ServerHost
        {
            get { return _serverApi?.ConnectedServer; }
        }

        /// <summary>
        /// The translatable header text for the view
        /// </summary>
        public string Header
        {
            get { return "Site Assistant"; }
        }

        /// <summary>
        /// Whether speech recognition is currently listening for input
        /// </summary>
        public bool IsListening { get; set; }

        /// <summary>
        /// Name of the speech recognition shim (needed for calling JS methods)
        /// </summary>
        public string SpeechShimPropertyName { get; set; }

        public async override Task NavigatingTo(bool isInModal)
        {
            await base.NavigatingTo(isInModal);

            //pass the session context when we switch into the site assistant screen
            PushSessionContext();
        }

        public Action<string> EvaluateJavascriptHook;

        /// <summary>
        /// Callback to evaluate javascript
        /// </summary>
        public void EvaluateJavascript(string javascript)
        {
            EvaluateJavascriptHook?.Invoke(javascript);
        }

        /// <summary>
        /// Notifications recieved from the host chat window
        /// </summary>
        public void HandleHostNotification(string type, Dictionary<string, object> data)
        {
            if (type == "newSpeechRecognition")
            {
                // Throws if the notification carries no "name" entry. The name must arrive before
                // any SendSpeechShimEvent call.
                SpeechShimPropertyName = data["name"].ToString();
                return;
            }

            if (type == "readyForSpeechRecognition")
            {
                //ready for speech recognition methods to be called - but first wait 900ms since the js shim is initialized asynchronously
                Task.Delay(900).ContinueOnUi(_ => PushSessionContext());
            }
        }

        /// <summary>
        /// Pass session context to the chat view, including the current user
        /// </summary>
        public void PushSessionContext()
        {
            _chatViewProxy?.PushSessionContext(GetSessionContext());
        }

        /// <summary>
        /// This method gets called whenever the webview or controlling app layers navigate to a new URL
        /// Here we can do special case handling, for example if a particular URL is linked to form we will navigate to that particular form
        /// </summary>
        public void OnLoadUrl(Uri uri)
        {
            //special case: this link is a form
            var formMatch = new Regex(@"\/(forms|memos|actions)\/([0-9]+)").Match(uri.AbsolutePath);
            if (formMatch.Success)
            {
                var formIdString = formMatch.Groups[2].Value;
                // Throws on digit runs beyond int range. For example, "/actions/42?project_id=7"
                // opens item 42 in project 7, and without project_id nothing happens.
                var formId = Convert.ToInt32(formIdString);
                var queryVars = ParseQueryString(uri.Query);
                if (queryVars.Contains("project_id"))
                {
                    // If project_id repeats, the first value wins. A non-numeric value throws.
                    var projectId = Convert.ToInt32(queryVars["project_id"].FirstOrDefault());

                    NavigateToForm(formId, projectId);
                }
            }
        }

        /// <summary>
        /// async void: exceptions here, including the unexpected-type throw, are not seen by
        /// OnLoadUrl.
        /// </summary>
        private async void NavigateToForm(int baseFormId, int projectId)
        {
            var psc = GetStateContainerForProject(projectId);
            var formBase = psc.GetFormBaseById(baseFormId);
            if (formBase == null)
            {
                await _app.ShowMessage(new AppMessage { Title = "Error", Text = $"Could not find that form, is the project '{psc.Project.Name}' synced?" });
                return;
            }

            IProjectTemplatedItemViewModel viewModel;
            // Exact type match, so subclasses fall through to the throw.
            if (formBase.GetType() == typeof(Form))
            {
                viewModel = new ProjectFormViewModel(_app, psc);
            }
            else if (formBase.GetType() == typeof(ApeAction))
            {
                viewModel = new ProjectActionViewModel(_app, psc);
            }
            else if (formBase.GetType() == typeof(Memo))
            {
                viewModel = new ProjectMemoViewModel(_app, psc);
            }
            else
            {
                throw new Exception($"Unexpected form type {formBase.GetType()}");
            }

            viewModel.Form = formBase;
            viewModel.Template = psc.CoreStateContainer.Templates.GetById(formBase.TemplateId);
            viewModel.FormOpenedFrom = FormOpenedFromSource.SiteAssistantLink;

            //hiding the site assistant modal (if any)
            _app.HideSiteAssistant();

            //handle the situation where the user is trying to navigate to a form, but has a different one already open
            var currentViewModel = _app.ActiveShellFrame as IProjectTemplatedItemViewModel;
            // Only a form previously opened from an assistant link is backed out of first. If the
            // user declines to leave it, the new form is not opened.
            if (currentViewModel != null && currentViewModel.FormOpenedFrom == FormOpenedFromSource.SiteAssistantLink)
            {
                if (await currentViewModel.ContinueAway())
                {
                    await _app.NavigateShellFrameBackAsync();
                }
                else
                {
                    //abort
                    return;
                }
            }

            //finally, navigate to the form
            _app.NavigateShellFrameDrillDown(viewModel as ViewModelBase);
        }

        private IProjectStateContainer GetStateContainerForProject(int projectId)
        {
            var project = _stateContainer.Projects.GetById(projectId);

            // Reuses the project open in the shell, switching to the requested project when it
            // differs.
            var psc = (_app.ActiveRootFrame as ShellViewModel)?.CurrentProject;
            if (psc == null)
            {
                psc = ProjectStateContainer.GetForProject(_app, _serverApi, _stateContainer as CoreStateContainer, project);
            }

            if (project.Id != psc.Project.Id)
            {
                psc = psc.GetForProject(project);
            }

            return psc;
        }

        /// <summary>
        /// Get the embed url for the site assistant chat view - and store until we need it
        /// </summary>
        public async Task<Uri> RefreshEmbedUrl()
        {
            if (!_app.IsInternetAvailable)
            {
                await _app.ShowMessage(new AppMessage { Title = "Error", Text = "You must be connected to the internet to use Site Assistant" });
                return null;
            }

            try
            {
                // App info containing " UWP " selects the UWP embed key. Everything else gets the
                // Android one.
                string emdedKey = _app.AppInfo.Contains(" UWP ") ? "siteAssistantUWP" : "siteAssistantAndroid";

                var result = await _serverApi.InsightsEmbed();
                if (result != null && result.ContainsKey(emdedKey))
                {
                    // Storing the URL is what makes HasLoaded true.
                    return AssistantEmbedUrl = new Uri(result[emdedKey]);
                }
                else
                {
                    ShowCouldNotLoadError();
                }
            }
            catch
            {
                // Any failure, network or parsing, shows the same generic message and yields null.
                ShowCouldNotLoadError();
            }

            return null;
        }

        /// <summary>
        /// Show error message
        /// </summary>
        public void ShowCouldNotLoadError(string description = null)
        {
            // Not awaited, so this returns before the message is dismissed.
            _app.ShowMessage(new AppMessage
            {
                Title = "Error",
                Text = description == null ? "Could not load Site Assistant" : $"Could not load Site Assistant ({description})"
            });
        }

        /// <summary>
        /// Serialized object containing information about current session (user id, project name etc)
        /// </summary>
        public object GetSessionContext()
        {
            // With no project open, ProjectId stays 0 and the name fields stay null.
            var context = new SiteAssistantSessionContext
            {
                UserId = _app.CurrentUser.Id
            };

            var project = (_app.ActiveRootFrame as ShellViewModel)?.CurrentProject?.Project;
            if (project != null)
            {
                context.ProjectId = project.Id;
                context.ProjectName = project.Name;
                context.ProjectJobNumber = project.JobNumber;
            }

            return context;
        }

        public class SiteAssistantSessionContext
        {
            [JsonProperty("user")]
            public int UserId { get; set; }

            [JsonProperty("project")]
            public int ProjectId { get; set; }

            [JsonProperty("projectName")]
            public string ProjectName { get; set; }

            [JsonProperty("projectJobNumber")]
            public string ProjectJobNumber { get; set; }
        }

        public void SendSpeechShimEvent(string eventName, object data)
        {
            var encodedData = JsonConvert.SerializeObject(data);
            // For example, shim "rec", event "onresult" and data {text:"hi"} give
            // rec.onresult({"text":"hi"}).
            var js = SpeechShimPropertyName + "." + eventName + "(" + encodedData + ")";
            EvaluateJavascript(js);
        }

        /// <summary>
        /// Convenience method to parse a url query string
        /// </summary>
        private static ILookup<string, string> ParseQueryString(string query)
        {
            query = query ?? string.Empty;
            // For example, "?a=1&b=&c=x=y" gives a→"1" and c→"x=y". "b=" is dropped because its
            // empty value leaves one part. Repeated keys keep every value.
            query = query.StartsWith("?") ? query.Substring(1) : query;

            return query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(item => item.Split(new[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries))
                        .Where(item => item.Length == 2)
                        .ToLookup(item => item[0], item => item[1]);
        }
    }
}

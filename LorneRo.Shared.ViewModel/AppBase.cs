/*
 * Base for platform app hosts that keeps application settings, dispatches work to the UI thread,
 * and declares the navigation, dialog, file and location members each platform must supply.
 * Settings live in a dictionary of JSON strings keyed by AppSetting; the constructor loads it from
 * a file, and each SetSetting schedules a delayed save of the whole dictionary. Helpers such as
 * ShowPrompt, Notify and the form-open checks are built on the abstract ShowMessage and
 * OpenFormList. The SynchronizationContext set by a derived class decides whether RunOnUi runs an
 * action inline or posts it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using static VelteVik.Common.Log;
using VelteVik.Data;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.JsonValues;
using VelteVik.Data.Storage.Model;
using VelteVik.Common;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace LorneRo.Shared.ViewModel
{
    public abstract class AppBase : IApp, ISettingsProviderWithLocation, ISettingsProvider
    {
        protected const int MaximumOpenForms = 3;

        private const string ApplicationSettingsFileName = "app.settings";

        /// <summary>
        /// The pending delayed save and its cancellation source; both are set back to null once a
        /// write attempt finishes.
        /// </summary>
        private Task _saveSettingsTask;
        private CancellationTokenSource _saveSettingsTaskCancellation;

        public SynchronizationContext SynchronizationContext { get; protected set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private IProjectStateContainer _projectStateContainerSafe;

        public IProjectStateContainer ProjectStateContainerSafe
        {
            get { return _projectStateContainerSafe; }
            set
            {
                // PropertyChanged is raised on every assignment, even when the same container is
                // assigned again.
                _projectStateContainerSafe = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ProjectStateContainerSafe)));
            }
        }

        public String PlatformInfo { get; protected set; }
        public String AppInfo { get; protected set; }
        public String Version { get; protected set; }

        public virtual bool IsInternetAvailable { get; set; }

        public virtual bool IsFastConnection
        {
            // By default any available connection counts as fast; a derived class overrides this
            // to tell connection types apart.
            get { return IsInternetAvailable; }
        }

        public virtual User CurrentUser { get; set; }

        public event EventHandler<AppSetting> SettingUpdated;

        /// <summary>
        /// Each value is a JSON string, so GetSetting deserializes it into whatever type the caller
        /// asks for.
        /// </summary>
        protected Dictionary<AppSetting, string> Settings = new Dictionary<AppSetting, string>();
        public ObservableCollection<LogMessage> History { get; private set; } = new ObservableCollection<LogMessage>();
        public abstract List<IFormBase> OpenFormList { get; }

        public virtual string CurrentServer { get; set; }

        public ViewModelBase ActiveRootFrame { get; protected set; }
        public List<ViewModelBase> ActiveModals { get; protected set; } = new List<ViewModelBase>();
        public ViewModelBase ActiveShellFrame { get; protected set; }
        public GeolocationValue CurrentLocation { get; protected set; }

        public virtual bool IsUiThread
        {
            // Throws unless a derived class overrides it.
            get { throw new NotImplementedException(); }
        }

        public virtual DraveTorPlatform Platform
        {
            get { return DraveTorPlatform.Unknown; }
        }

        public int OldestSubmitterTransactionId { get; set; }

        public AppBase()
            : this(String.Empty)
        { }

        public AppBase(String version)
        {
            this.Version = version;

            this.IsInternetAvailable = true;
            this.PlatformInfo = "AppBase";
            this.AppInfo = String.Format("AppBase {0}", this.Version);

            var i = 0;

            // With the post-increment the body runs for i from 1 to 5, giving five read attempts,
            // and the i >= 5 test in the catch fires only on the last one, so only the final
            // failure is logged.
            while (i++ < 5)
            {
                try
                {
                    var jsonSettingsString = FileIO.ReadText(ApplicationSettingsFileName);
                    Settings = JsonConvert.DeserializeObject<Dictionary<AppSetting, string>>(jsonSettingsString);
                    break;
                }
                catch (Exception ex)
                {
                    if (i >= 5)
                    {
                        Log.Exception(ex, new { ApplicationSettingsFileName });
                    }

                    // Blocks the constructing thread for 50 ms before the next attempt.
                    Task.Delay(50).Wait();
                }
            }

            // Deserialization can yield null, and every failed attempt leaves the field as it was,
            // so this guarantees a usable dictionary.
            Settings = Settings ?? new Dictionary<AppSetting, string>();

            // Runs last so the provider it is given already has its settings loaded.
            EntityContainerIdGenerator.InitWithSettingsProvider(this);
        }

        /// <summary>
        /// Runs the action inline when no context is set or the caller is already on it; otherwise
        /// it is posted, and the caller returns before the action has run.
        /// </summary>
        public void RunOnUi(Action action)
        {
            if (SynchronizationContext == null || SynchronizationContext.Current == SynchronizationContext)
            {
                action();
                return;
            }

            SynchronizationContext.Post(state => action(), null);
        }

        public virtual Task NavigateShellFrameBackAsync()
        {
            throw new NotImplementedException();
        }

        public virtual Dictionary<string, string> GetAirbrakeConfig()
        {
            // The environment is the ApiServer setting, replaced by "unknown" when it is missing
            // or empty.
            var config = new Dictionary<string, string>
            {
                {"Environment", GetSetting<string>(AppSetting.ApiServer)}
            };

            if (String.IsNullOrEmpty(config["Environment"])) config["Environment"] = "unknown";

            return config;
        }

        public abstract void NavigateRootFrame<T>() where T : ViewModelBase;
        public abstract void NavigateShellFrame<T>(T viewModel = default(T)) where T : ViewModelBase;
        public abstract void NavigateShellFrameDrillDown<T>(T viewModel = default(T), bool retainOwnership = false) where T : ViewModelBase;
        public abstract void NavigateShellFrameBack();
        public abstract void ReplaceShellFrame<T>(T viewModel = default(T)) where T : ViewModelBase;
        public abstract void ShowModal<T>(T viewModel = default(T), bool retainOwnership = false) where T : ViewModelBase;
        public abstract void DismissModal();

        public async Task ComposeEmail(string subject, string body, string recipient,
            Tuple<string, byte[]> attachment)
        {
            // Wraps the single attachment in a one-item list for the abstract overload.
            await ComposeEmail(subject, body, recipient, new List<Tuple<string, byte[]>>() {attachment});
        }

        public virtual void ShowFullscreenModal<T>(T viewModel = default(T), bool retainOwnership = false) where T : ViewModelBase
        {
            this.ShowModal<T>(viewModel, retainOwnership);
        }

        public abstract Task<IAppMessageCommand> ShowMessage(AppMessage message);

        public abstract Task ComposeEmail(String subject, String body, String recipient, List<Tuple<String, byte[]>> attachment);

        public virtual T GetSetting<T>(AppSetting key)
        {
            // A missing key yields default(T), e.g. null for a list or 0 for an int.
            if (Settings.ContainsKey(key))
                return JsonConvert.DeserializeObject<T>(Settings[key]);
            else
                return default(T);
        }

        /// <summary>
        /// Storing the type's default removes the key, so SetSetting(key, 0) for an int deletes the
        /// entry and a later GetSetting returns 0 anyway. SettingUpdated is raised inside the lock
        /// even when nothing changed.
        /// </summary>
        public virtual void SetSetting<T>(AppSetting key, T value)
        {
            lock (Settings)
            {
                if (Equals(value, default(T)) && Settings.ContainsKey(key))
                    Settings.Remove(key);
                else if (!Equals(value, default(T)))
                    Settings[key] = JsonConvert.SerializeObject(value);

                SettingUpdated?.Invoke(this, key);

                // Cancels any save still waiting, so several calls within 50 ms end in a single
                // write.
                if (_saveSettingsTask != null)
                {
                    _saveSettingsTaskCancellation?.Cancel();
                }

                _saveSettingsTaskCancellation = new CancellationTokenSource();
                // The continuation gets the same token, so a cancelled save never writes; the
                // IsFaulted and IsCanceled check also skips the write when the delay itself did
                // not complete.
                _saveSettingsTask = Task.Delay(50, _saveSettingsTaskCancellation.Token)
                .ContinueWith(task =>
                {
                    if (task.IsFaulted || task.IsCanceled)
                    {
                        return;
                    }
                    // The whole dictionary is serialized under the same lock that SetSetting
                    // holds, so a write cannot interleave with an update.
                    lock (Settings)
                    {
                        try
                        {
                            FileIO.WriteText(ApplicationSettingsFileName, JsonConvert.SerializeObject(Settings));
                        }
                        catch (Exception ex)
                        {
                            Log.Exception(ex, new { ApplicationSettingsFileName });
                        }
                        finally
                        {
                            _saveSettingsTask = null;
                            _saveSettingsTaskCancellation = null;
                        }
                    }
                }, _saveSettingsTaskCancellation.Token);
            }
        }

        public abstract void EnableNavigation();

        public abstract void DisableNavigation();

        public List<SubscribedProject> GetSubscribedProjectsForServer(IServerApi server)
        {
            // The server name is lower-cased before matching, so stored entries match only if
            // their Server is lower case; e.g. "ServerA" becomes "servera". A null ConnectedServer
            // matches only entries with an empty Server.
            var serverId = (server.ConnectedServer ?? string.Empty).ToLowerInvariant();
            return (GetSetting<List<SubscribedProject>>(AppSetting.SubscribedProjects) ?? new List<SubscribedProject>()).Where(item => item.Server == serverId).ToList();
        }

        public virtual void LaunchUrl(string url)
        {
            throw new NotImplementedException();
        }

        public virtual void Sleep(int milliseconds)
        {
            // Blocks the calling thread for the whole delay.
            Task.Delay(milliseconds).Wait();
        }

        public virtual void Notify(string message)
        {
            // The message is shown through RunOnUi with the title "Sync Error", and its returned
            // task is not awaited.
            RunOnUi(() => ShowMessage(new AppMessage
            {
                Title = "Sync Error",
                Text = message
            }));
        }

        public virtual bool CanShowHelpAndSupport()
        {
            return false;
        }

        public virtual void ShowHelpAndSupport()
        {
        }

        public virtual void ShowHelpCenter()
        {
            throw new NotImplementedException();
        }

        public abstract void ShowToast(string message, bool isLong);

        public virtual String GenerateMD5(String data)
        {
            // Encodes the text as UTF-8 and defers to the byte overload, which throws
            // NotSupportedException unless overridden.
            return GenerateMD5(System.Text.Encoding.UTF8.GetBytes(data));
        }

        public virtual string GenerateMD5(byte[] data)
        {
            throw new NotSupportedException();
        }

        public abstract Task<GeolocationValue> GetGeolocation();
        public abstract void LoadSiteAssistant(SiteAssistantViewModel viewModel);
        public abstract void UnloadSiteAssistant();
        public abstract void HideSiteAssistant();
        public abstract void SetSiteButtonAssistantVisibility();

        public async Task<bool> ShowPrompt(AppMessage message)
        {
            // Yes and No are appended after any commands the message already has.
            var yes = new AppMessageCommand("Yes");
            var no = new AppMessageCommand("No");

            message.Commands.Add(yes);
            message.Commands.Add(no);

            // Commands are compared by Id text, so any command other than Yes, including a
            // pre-existing one, gives false.
            return (await ShowMessage(message)).Id.ToString() == yes.Id.ToString();
        }

        public abstract void LogToAirbrake(string message, Dictionary<String, String> noticeParams);

        public abstract Task ViewFileWithDefaultApp(IProjectStateContainer stateContainer,
            VelteVik.Data.Storage.Model.File blobFile);

        public abstract Task<Tuple<VelteVik.Data.Storage.Model.File, byte[]>> GetUserSelectedFile();

        public bool IsFormAlreadyOpen(int baseFormId)
        {
            // An id of -1 means the form has no id, and it is never treated as open.
            return baseFormId != -1 && OpenFormList.Any(f => f.Id == baseFormId);
        }

        public bool IsFormAlreadyOpen(IProjectTemplatedItemViewModel templatedItemViewModel)
        {
            if (templatedItemViewModel == null)
            {
                // Shouldn't block view rendering.
                return false;
            }

            // A view model without a form also counts as not open.
            var form = templatedItemViewModel.As<IProjectTemplatedItemViewModel>()?.Form;
            return form != null && IsFormAlreadyOpen(form.Id);
        }

        public void ShowFormAlreadyOpenMessage()
        {
            // Fire-and-forget: the returned task is not awaited, so this method returns before the
            // message is dismissed.
            ShowMessage(new AppMessage
            {
                Title = "Form Already Open",
                Text = "Cannot load a form that is already open"
            });
        }

        public void ShowMaxDepthMessage()
        {
            ShowMessage(new AppMessage
            {
                Title = "Maximum levels reached",
                Text = "Can't drill down further - please access record from the Register"
            });
        }

        public abstract void LaunchUpgrade();
    }
}

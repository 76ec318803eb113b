/*
 * Acts as the top-level view model of the signed-in shell, tying the server connection, the
 * organisation-wide core state container and the per-project state containers to the main menu and
 * the active shell frame. The constructor subscribes to server and transaction changes, fills
 * Projects and the menu, then starts timed data and file sync through two controllers that read
 * the core container plus subscribed projects on every run. Changing CurrentProject re-watches
 * that project's sync flags, persists the selection and rebuilds the menu. BuildMenu ends by
 * restoring the saved menu item, which SelectMenuItem turns into a shell-frame navigation.
 * Transaction callbacks and Rx subscriptions marshal UI work onto the app's synchronization
 * context.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Controller;
using VelteVik.Data.Storage.Model;
using NodaTime;

namespace LorneRo.Shared.ViewModel
{
    public class ShellViewModel : ViewModelBase, ITransactionObserver
    {
        private readonly IApp _app;
        private readonly IServerApi _serverApi;
        private readonly CoreStateContainer _coreStateContainer;
        /// <summary>
        /// Created in the constructor and disposed with this view model; it drives periodic file
        /// syncing and drawing refreshes.
        /// </summary>
        private StateContainerFileSyncController _stateContainerFileSyncController;
        /// <summary>
        /// Stays null until partway through the constructor, so code that runs earlier, such as the
        /// CurrentProject setter reached from BuildProjects, must tolerate null.
        /// </summary>
        private StateContainerSyncController _stateContainerSyncController;
        private MenuItem _currentMenuItem;
        private ProjectStateContainer _currentProject;
        /// <summary>
        /// Null means the site assistant has not been created; LoadSiteAssistant creates it once
        /// and UnloadSiteAssistant resets it.
        /// </summary>
        private SiteAssistantViewModel _siteAssistantViewModel;
        /// <summary>
        /// Set to false on every project switch and raised only when ProjectSyncChange finds the
        /// project's persisted SyncCompleted flag set.
        /// </summary>
        private bool _currentProjectHasSynced;
        private string _statusMessage;
        private string _lockoutMessage;
        private SiteAssistantViewModel _siteAssistant;


        public IApp App { get { return _app; } }
        public IServerApi ServerApi { get { return _serverApi; } }
        public CoreStateContainer CoreStateContainer { get { return _coreStateContainer; } } 

        /// <summary>
        /// Holds the currently selected menu item (same as selecting from ProjectMenu).
        /// </summary>
        public MenuItem CurrentMenuItem
        {
            get { return _currentMenuItem; }
            set
            {
                // Keeps the flags and stored setting unchanged, and skips the notification, when
                // the same item is assigned again.
                if (_currentMenuItem == value) return;
                _currentMenuItem = value;
                // Only second-level items are reset, because those are the entries that can be
                // selected; top-level menus never get IsCurrent set here.
                MainMenu.SelectMany(x => x.Items).ToList().ForEach(item => item.IsCurrent = false);
                if (_currentMenuItem != null)_currentMenuItem.IsCurrent = true;
                // Persists the key so BuildMenu can reselect the same entry after a rebuild or
                // restart; a null item stores null.
                _app.SetSetting(AppSetting.CurrentMenuItemKey, _currentMenuItem == null ? null : _currentMenuItem.Key);
                OnPropertyChanged("CurrentMenuItem");
            }
        }


        public bool CurrentProjectIsSyncing
        {
            get { return CurrentProject?.IsServerSyncing == true; }
        }

        public bool CurrentProjectHasSynced 
        { 
            get { return _currentProjectHasSynced; }
            set
            {
                if (_currentProjectHasSynced == value) return;
                _currentProjectHasSynced = value;
                OnPropertyChanged("CurrentProjectHasSynced");
            }
        }

        public string StatusMessage
        {
            get { return _statusMessage; }
            set
            {
                if (_statusMessage == value) return;
                _statusMessage = value;
                OnPropertyChanged("StatusMessage");
                // HasStatusMessage and ShouldShowStatusMessage are derived from this value and
                // have no setters, so their changes are announced here.
                OnPropertyChanged("HasStatusMessage");
                OnPropertyChanged("ShouldShowStatusMessage");
            }
        }

        public bool HasStatusMessage
        {
            get { return !string.IsNullOrWhiteSpace(StatusMessage); }
        } 

        public string LockoutMessage
        {
            get { return _lockoutMessage; }
            set
            {
                if (_lockoutMessage == value) return;
                _lockoutMessage = value;
                OnPropertyChanged("LockoutMessage");
                OnPropertyChanged("HasLockoutMessage");
                // ShouldShowStatusMessage depends on both messages, so it is raised from both
                // setters; a lockout hides any status message.
                OnPropertyChanged("ShouldShowStatusMessage");
            }
        }
        public void LoadSiteAssistant()
        {
            // The first call creates the view model and hands it to the app; later calls pass null
            // and reuse the existing instance, and either path ends with NavigatingTo(true).
            if (_siteAssistantViewModel == null)
            {
                _siteAssistantViewModel = new SiteAssistantViewModel(App, CoreStateContainer);
                App.LoadSiteAssistant(_siteAssistantViewModel);
            }
            else { App.LoadSiteAssistant(null); }
            _siteAssistantViewModel.NavigatingTo(true);
        }
        private void UnloadSiteAssistant()
        {
            // Hides before unloading and clears the field, so the next LoadSiteAssistant builds a
            // fresh view model.
            _app.HideSiteAssistant();
            _app.UnloadSiteAssistant();
            _siteAssistantViewModel = null;
        }

        public bool CanAccessSiteAssistant
        {
            get 
            {
                // Requires both an organisation with the feature enabled and an Operator user; a
                // missing container or organisation yields false instead of throwing.
                return CoreStateContainer?.Organisation?.SiteAssistantEnabled == true
                    && App.CurrentUser.UserType == UserType.Operator;
            }
        }

        public bool HasLockoutMessage { get { return !string.IsNullOrWhiteSpace(LockoutMessage); } }

        public bool ShouldShowStatusMessage { get { return HasStatusMessage && !HasLockoutMessage; } }

        public ProjectStateContainer CurrentProject
        {
            get { return _currentProject; }
            set
            {
                if (_currentProject != value) 
                {
                    _currentProject = value;
                    // The app keeps its own reference to the current project, updated before the
                    // subscription work below.
                    _app.ProjectStateContainerSafe = value;
                    Log.Debug().Submit(new { ProjectId = _currentProject?.Project?.Id });
                    if (_currentProject != null)
                    {
                        CurrentProjectHasSynced = false;

                        // Captured in a local so the subscription always refers to the project it
                        // was created for; ProjectSyncChange ignores it once that project is no
                        // longer current.
                        var localProject = _currentProject;
                        // Stored under a fixed key, so selecting another project replaces the
                        // previous project's sync subscription instead of stacking subscriptions.
                        localProject
                            .ObserveProperties("IsSyncing", "IsServerSyncing", "IsRestoring")
                            .ObserveOn(_app.SynchronizationContext)
                            .Subscribe(args => ProjectSyncChange(localProject))
                            .SwapAndHoldDisposable(this, "CurrentProjectMenuItem.ProjectSyncChange");
                        // Runs one evaluation straight away so the menu spinner and status message
                        // reflect the new project's current state without waiting for a property
                        // change.
                        _app.RunOnUi(() => ProjectSyncChange(localProject));

                        // Null-conditional because the constructor's BuildProjects can set the
                        // first project before the sync controller exists.
                        _stateContainerSyncController?.SyncAll(false);
                    }
                    else
                    {
                        // With no project selected, the sync subscription under the shared key is
                        // disposed so no stale project keeps updating the status.
                        this.Dispose("CurrentProjectMenuItem.ProjectSyncChange");
                    }

                    OnPropertyChanged("CurrentProject");
                }

                // These steps run even when the value is unchanged; the setting is written only
                // when it differs, e.g. stored 12 and project 12 gives no write, while clearing
                // the project stores null.
                var currentProjectId = _currentProject?.Project.Id;
                if (_app.GetSetting<int?>(AppSetting.CurrentProjectId) != currentProjectId)
                {
                    _app.SetSetting(AppSetting.CurrentProjectId, currentProjectId);
                }
                // Rebuilding the menu on every assignment keeps the project submenu, its caption
                // and the saved selection consistent with the project just set.
                _app.RunOnUi(BuildMenu);
            }
        }

        // Primary observable
        public ObservableCollection<ProjectStateContainer> Projects { get; } = new ObservableCollection<ProjectStateContainer>();
        
        /// <summary>
        /// Holds the Project menu first, then Admin, Support and, for users who can view
        /// diagnostics, Diagnostics; each top-level entry is found again by its Key on later
        /// rebuilds.
        /// </summary>
        public ObservableCollection<MenuItem> MainMenu { get; } = new ObservableCollection<MenuItem>();

        public ShellViewModel(IApp app, IServerApi serverApi, CoreStateContainer coreStateContainer)
        {
            _app = app;
            _serverApi = serverApi;
            _coreStateContainer = coreStateContainer;
            // The user is resolved from the connected email before anything else, because menu
            // building, project lists and permission checks all read CurrentUser.
            _app.CurrentUser = _coreStateContainer.GetUserFromEmail(_serverApi.ConnectedEmail);
            _app.CurrentServer = _serverApi.ConnectedServer;
            _coreStateContainer.RegisterTransactionObserver(this);

            // The hourly timer injects a change event so the version check reruns even without a
            // property change, letting the once-a-day alert show again.
            _serverApi
                .ObserveProperties("IsWarn", "IsLockedOut")
                .Merge(Observable.Interval(TimeSpan.FromHours(1)).Select(item => new PropertyChangedEventArgs(null)))
                .ObserveOn(_app.SynchronizationContext)
                .Subscribe(args => ServerApiWarnOrLockoutChange())
                .HoldDisposable(this);
            // Evaluated once directly because the subscription only fires on later changes or
            // after the first hour.
            ServerApiWarnOrLockoutChange();

            _serverApi.ObserveProperties("IsUnauthorized")
                .ObserveOn(_app.SynchronizationContext)
                .Subscribe(args =>
                {
                    // An unauthorized server state forces a logout that skips the unsynced-changes
                    // check.
                    if (_serverApi.IsUnauthorized)
                        Logout(userInitiated:false);
                })
                .HoldDisposable(this);

            // Watch for unsynced changes
            _coreStateContainer
                .ObserveProperty("Transactions")
                .Sample(TimeSpan.FromSeconds(1))
                .ObserveOn(_app.SynchronizationContext)
                .Subscribe(args =>
                    {
                        BuildProjects();
                    })
                .HoldDisposable(this);

            // Projects must be built before the menu, because the menu caption and submenu depend
            // on the CurrentProject chosen here.
            BuildProjects();
            BuildMenu();

            // setup periodic syncing of all entities
            _stateContainerSyncController = new StateContainerSyncController(
                () => new StateContainerBase[] {_coreStateContainer}.Union(GetSubscribedProjects()).ToList(),
                () => CurrentProject);

            // The organisation's polling interval, in seconds, is used both for full syncs and for
            // pushing unsubmitted changes; SetSyncAllInterval can later change only the full-sync
            // interval.
            SetSyncAllInterval(TimeSpan.FromSeconds(_coreStateContainer.Organisation.DefaultClientPollingInterval));
            _stateContainerSyncController.SyncUnsubmittedOnInterval(TimeSpan.FromSeconds(_coreStateContainer.Organisation.DefaultClientPollingInterval));

            
            //sync from server, else there are FK issues if we allow unsubmitted to be submitted before syncing from server.
            _stateContainerSyncController.SyncAll(false);

            _stateContainerSyncController.DisposeWith(this);

            // Gets the same core-plus-subscribed list as data sync, read again on each run.
            _stateContainerFileSyncController = new StateContainerFileSyncController(_serverApi, () => new StateContainerBase[] { _coreStateContainer }.Union(GetSubscribedProjects()).ToList());
            // When a drawing file arrives, the drawings view is refreshed only if it is the active
            // shell frame; other frames ignore it.
            _stateContainerFileSyncController.DrawingSynced.Subscribe(item =>
            {
                _app.RunOnUi(() =>
                {
                    (_app.ActiveShellFrame as ProjectDrawingsViewModel)?.UpdateItems(null);
                });
            }).DisposeWith(this);
            // File sync uses a fixed five-second interval, independent of the organisation's
            // polling interval.
            _stateContainerFileSyncController.SyncFilesOnInterval(TimeSpan.FromSeconds(5));
            _stateContainerFileSyncController.DisposeWith(this);
        }

        public void SetSyncAllInterval(TimeSpan interval)
        {
            Log.Debug().Submit(new { IntervalSeconds = interval.TotalSeconds }, "SyncAll Interval Changed");
            _stateContainerSyncController.SyncAllOnInterval(interval);
        }

        public List<ProjectStateContainer> GetSubscribedProjects()
        {
            // Subscriptions are read for the connected server only, so projects subscribed on
            // another server are excluded even if their ids match.
            var subscribedProjectIds = _app.GetSubscribedProjectsForServer(_serverApi).Select(item => item.ProjectId).ToArray();
            return Projects.Where(item => subscribedProjectIds.Contains(item.Project.Id))
                .OrderByDescending(item => Equals(item, CurrentProject))
                .ToList();
        }
        
        // Called when the Server API reports a warning or lockout so it can determine the correct action an show an alert
        protected async void ServerApiWarnOrLockoutChange()
        {
            // The lockout banner text is refreshed on every check, and cleared as soon as the
            // server no longer reports a lockout.
            LockoutMessage = _serverApi.IsLockedOut 
                ? "Your app is very out of date so you have been locked out and can no longer syncronise. You have read-only access to local data but this may be out of date. Please upgrade immediately."
                : null;

            // Get the alert text
            var alertText = (string) null;
            if (_serverApi.IsLockedOut)   alertText = "Your app is very out of date so you have been locked out and can no longer syncronise. You have read-only access to local data but this may be out of date. Please upgrade immediately.";
            else if (_serverApi.IsWarn)   alertText = "Your app is out of date and will soon be incompatible with the server. Please upgrade urgently to avoid any disruption.";
            
            // Show an alert if we have one (and we haven't recently shown one)
            if (alertText != null)
            {
                // A missing setting becomes DateTime.MinValue, so the first alert always shows;
                // afterwards it shows only if the last one was over a day ago, e.g. an alert 10
                // hours ago suppresses the hourly recheck.
                if (_app.GetSetting<DateTime?>(AppSetting.LastAppVersionAlert).GetValueOrDefault() < DateTime.Now.AddDays(-1))
                {
                    var message = new AppMessage { Title = "Version Warning", Text = alertText };
                    var upgradeCommand = new AppMessageCommand("Upgrade Now");
                    message.Commands.Add(upgradeCommand);
                    message.Commands.Add(new AppMessageCommand("Remind Me Later"));

                    var command = await _app.ShowMessage(message);
                    if (command == upgradeCommand)
                    {
                        // The upgrade is launched through the app instance resolved from
                        // Container.
                        Container.Get<IApp>().LaunchUpgrade();
                    }
                    // The timestamp is written after the dialog closes, whichever button was
                    // chosen, so "Remind Me Later" and "Upgrade Now" both start the one-day quiet
                    // period.
                    _app.SetSetting(AppSetting.LastAppVersionAlert, (DateTime?)DateTime.Now);
                }
            }
            else
            {
                // Clearing the timestamp when the server no longer warns means a future warning is
                // shown immediately instead of waiting out the day.
                _app.SetSetting(AppSetting.LastAppVersionAlert, (DateTime?)null);
            }
        }
        
        // Called when a project reports either IsSyncing or IsServerSyncing so we can update UI in a respectful timeframe
        protected void ProjectSyncChange(ProjectStateContainer project)
        {
            // Events from a project that has since been replaced as current are ignored, so they
            // cannot overwrite the new project's status.
            if (CurrentProject != project) return;
            // Check in with the menu item
            var projectMenu = MainMenu.FirstOrDefault(item => (item.Tag as Tuple<Project, UserType, bool>)?.Item1 == project.Project);
            if (projectMenu != null) projectMenu.IsSyncing = project.IsServerSyncing;

            // Find the subscribed project and check whether we've had a sync success
            if (CurrentProjectHasSynced == false)
            {
                // A missing setting is treated as an empty list, so the project stays unsynced and
                // the initial-sync message remains.
                var subscribedProjects = _app.GetSetting<List<SubscribedProject>>(AppSetting.SubscribedProjects) ?? new List<SubscribedProject>();
                var subscribedProject = subscribedProjects.FirstOrDefault(item => item.Server == project.ServerApi.ConnectedServer && item.ProjectId == project.Project.Id);
                if (subscribedProject != null)
                {
                    // The flag is set and saved once, the first time the project reports no
                    // transactions pending on the server; after that it stays true across
                    // restarts.
                    if (subscribedProject.SyncCompleted == false && project.NoTransactionsOnServer)
                    {
                        subscribedProject.SyncCompleted = true;
                        _app.SetSetting(AppSetting.SubscribedProjects, subscribedProjects);
                    }
                    CurrentProjectHasSynced = subscribedProject.SyncCompleted;
                }
            }

            // Updated project status message
            if (!CurrentProjectHasSynced)                   StatusMessage = "Initial Sync In Progress (Edit currently disabled)...";
            else if (project.IsServerSyncing)               StatusMessage = project.IsRestoring ? "Restoring Project Data..." : "Sync In Progress...";
            else                                            StatusMessage = null;
        }

        protected void BuildProjects()
        {
            // Projects come from two sources: those the user belongs to and any subscribed on this
            // server; Distinct removes projects present in both.
            var subscribedProjectIds = _app.GetSubscribedProjectsForServer(_serverApi).Select(item => item.ProjectId).ToArray();

            _coreStateContainer.GetProjectsForUser(_app.CurrentUser)
                .Union(_coreStateContainer.GetProjects().Where(item => subscribedProjectIds.Contains(item.Id)))
                .Distinct()
                .Where(item => Projects.FirstOrDefault(item2 => item2.Project.Id == item.Id) == null)
                .Select(item => ProjectStateContainer.GetForProject(_app, _serverApi, _coreStateContainer, item))
                .ToList()
                .ForEach(project => Projects.AddSortedAsc(project, item => item.Project.JobNumber));

            // Sort out default current project
            var currentProjectId = _app.GetSetting<int>(AppSetting.CurrentProjectId);
            var currentProject = Projects.FirstOrDefault(item => item.Project.Id == currentProjectId);
            if (currentProject != null)
            {
                // A saved project that is inactive, or on which the user has no permission, is not
                // restored and leaves no project selected.
                if (currentProject.Project.Active == false || currentProject.GetPermissionLevelForUser(_app.CurrentUser) == PermissionLevel.None)
                {
                    currentProject = null;
                }
            }
            // Assigns only on change, so the frequent transaction-driven rebuilds do not
            // re-trigger syncs and menu rebuilds through the setter.
            if (CurrentProject != currentProject)
            {
                CurrentProject = currentProject;
            }
        }

        public event EventHandler MenuChanged;

        // Rebuilds main menu based on the current project and user type
        protected void BuildMenu()
        {
            var currentUserType = _app.CurrentUser.UserType;

            // The Project menu is reused across rebuilds so its identity and position in MainMenu
            // stay stable.
            var projectMenu = MainMenu.FirstOrDefault(item => item.Key == "Project");
            if (projectMenu == null)
            {
                projectMenu = new MenuItem { Caption = "Project", Key = "Project", Icon = new ApeIcon(ApeIconGlyph.Home, null, null) };
            }
            // The project-selection dialog is created once and kept on later rebuilds.
            projectMenu.Dialog = projectMenu.Dialog ?? new ProjectSelectViewModel(_app, _serverApi, _coreStateContainer, this);
            if (CurrentProject != null)
            {
                // Named as a snapshot but holds the organisation's memos-disabled flag, which
                // decides whether the Memos entry appears.
                var currentProjectSnapshot = _coreStateContainer.Organisation.MemosDisabled;
                var tag = projectMenu.Tag as Tuple<Project, UserType, bool>;
                // The tag records the project, user type and memos flag used for the last build;
                // items are rebuilt only when one of the three differs, e.g. the same project with
                // memos newly disabled rebuilds without Memos.
                if (tag == null || tag.Item1 != CurrentProject.Project || tag.Item2 != currentUserType || tag.Item3 != currentProjectSnapshot)
                {
                    projectMenu.Items.Clear();
                    // External users see only Forms and Actions, plus Memos when enabled; Newsfeed
                    // and Drawings are left out.
                    if (currentUserType != UserType.External)
                    {
                        projectMenu.Items.Add(new MenuItem { Key = "ProjectNewsfeed", Caption = "Newsfeed", Icon = new ApeIcon(ApeIconGlyph.News, null, null) });
                    }
                    if (!currentProjectSnapshot)
                    {
                        projectMenu.Items.Add(new MenuItem { Key = "ProjectMemos", Caption = "Memos", Icon = new ApeIcon(ApeIconGlyph.Memos, null, null) });
                    }
                    projectMenu.Items.Add(new MenuItem { Key = "ProjectForms", Caption = "Forms", Icon = new ApeIcon(ApeIconGlyph.File, null, null) });
                    projectMenu.Items.Add(new MenuItem { Key = "ProjectActions", Caption = "Actions", Icon = new ApeIcon(ApeIconGlyph.Actions, null, null) });
                    if (currentUserType != UserType.External)
                    {
                        projectMenu.Items.Add(new MenuItem { Key = "ProjectDrawings", Caption = "Drawings & docs", Icon = new ApeIcon(ApeIconGlyph.Drawings, null, null) });
                    }
                }
                projectMenu.Tag = new Tuple<Project, UserType, bool>(CurrentProject.Project, currentUserType, currentProjectSnapshot);
                projectMenu.Caption = CurrentProject.Project.Name;
                projectMenu.IsSyncing = CurrentProject.IsServerSyncing;
            }
            else
            {
                // Clearing the tag as well as the items makes the next build with a project
                // repopulate the submenu.
                projectMenu.Tag = null;
                projectMenu.Caption = "Please select project";
                projectMenu.Items.Clear();
            }

            // Inserted at index 0 only on the first build, so Project stays the first top-level
            // menu.
            if (MainMenu.All(item => item.Key != "Project")) MainMenu.Insert(0, projectMenu);

            var adminMenu = MainMenu.FirstOrDefault(item => item.Key == "Admin");
            if (adminMenu == null)
            {
                adminMenu = new MenuItem { Key = "Admin" };
                MainMenu.Add(adminMenu);
            }
            if (currentUserType == UserType.Operator)
            {
                adminMenu.Caption = "Admin";
                adminMenu.Icon = new ApeIcon(ApeIconGlyph.Cog, null, null);
                // Admin entries and their subscriptions are created only when the submenu is
                // empty; Operator users otherwise keep the existing items, and a non-Operator
                // rebuild clears them so they are recreated later.
                if (adminMenu.Items.Count == 0)
                {
                    adminMenu.Items.Add(new MenuItem { Key = "AdminNewsfeed", Caption = "Admin newsfeed", Icon = new ApeIcon(ApeIconGlyph.News, null, null) });
                    
                    // Enabled only while the current user can create projects; the target is a
                    // relative web path handed to the app.
                    var createProjectCommand = new MenuItemCommand { Key = "CreateNewProject", Caption = "Create new project", Icon = new ApeIcon(ApeIconGlyph.CreateNewProject, null, null), Command = new DelegateCommand(() => _app.CurrentUser.CanCreateProjects, () => _app.LaunchUrl("~/projects/new")) };
                    // Enabled only when a project is selected and the user has EditProject
                    // permission on it, so its execute action can read CurrentProject safely.
                    var manageProjectCommand = new MenuItemCommand { Key = "ManageProject", Caption = "Manage project", Icon = new ApeIcon(ApeIconGlyph.ManageProject, null, null), Command = new DelegateCommand(() => CurrentProject != null && CurrentProject.GetPermissionLevelForUser(_app.CurrentUser) == PermissionLevel.EditProject, () => _app.LaunchUrl("~/projects/" + CurrentProject.Project.Id)) };
                    var commands = new List<DelegateCommand>{(DelegateCommand) createProjectCommand.Command, (DelegateCommand) manageProjectCommand.Command};
                    // Permissions can change through transactions or a project switch, so both
                    // sources re-query CanExecute on these two commands.
                    _coreStateContainer
                        .ObserveProperty("Transactions")
                        .Sample(TimeSpan.FromSeconds(1))
                        .ObserveOn(_app.SynchronizationContext)
                        .Subscribe(args => commands.ForEach(item => item.InvokeCanExecuteChanged()))
                        .HoldDisposable(this);
                    
                    this.ObserveProperty("CurrentProject")
                        .ObserveOn(_app.SynchronizationContext)
                        .Subscribe(args => commands.ForEach(item => item.InvokeCanExecuteChanged()))
                        .HoldDisposable(this);

                    adminMenu.Items.Add(createProjectCommand);
                    adminMenu.Items.Add(manageProjectCommand);
                }
            }
            else
            {
                adminMenu.Caption = null;
                adminMenu.Icon = ApeIcon.Blank;
                adminMenu.Items.Clear();
            }

            // The Support menu is built once and never changes afterwards, so its version text
            // reflects the platform and app info at first build.
            if (MainMenu.All(item => item.Key != "Support"))
            {
                // Applicaton version/link etc
                var appInfo = new MenuItem { Key = "Support" };
                appInfo.Items.Add(new MenuItemText { Key = "NOP2", Caption = _app.PlatformInfo + " | " + _app.AppInfo });

                var launchWebAppCommand = new MenuItemCommand { Key = "LaunchWebApp", Caption = "Launch web app", Icon = new ApeIcon(ApeIconGlyph.Globe, null, null), Command = new DelegateCommand(() => true, () => _app.LaunchUrl("~/")) };
                appInfo.Items.Add(launchWebAppCommand);
                appInfo.Items.Add(new MenuItemCommand
                    {
                        Key = "HelpAndSupport",
                        Caption = "Support",
                        Command = new DelegateCommand(
                            () =>  App.CanShowHelpAndSupport(),
                            () => App.ShowHelpAndSupport())
                    });
                appInfo.Items.Add(new MenuItemCommand
                    {
                        Key = "HelpCenter",
                        Caption = "Help center",
                        Command = new DelegateCommand(
                            () => App.CanShowHelpAndSupport(),
                            () => App.ShowHelpCenter())
                    });
                // A user-initiated logout goes through the unsynced-changes check in Logout.
                appInfo.Items.Add(new MenuItemCommand { Key = "Logout", Caption = "Logout", Icon = new ApeIcon(ApeIconGlyph.SignOut, null, null), Command = new DelegateCommand(() => true, () => Logout(userInitiated: true)) });
                MainMenu.Add(appInfo);
            }

            // Diagnostics is added once when allowed; it is not removed here if the permission is
            // later lost.
            if (_app.CurrentUser.CanViewDiagnostics)
            {
                if (MainMenu.All(item => item.Key != "Diagnostics"))
                {
                    var debugMenu = new MenuItem { Caption = "Diagnostics", Key = "Diagnostics", Icon = new ApeIcon(ApeIconGlyph.Cogs, null, null) };
                    debugMenu.Items.Add(new MenuItemCommand { Key = "RegenerateEntities", Caption = "Regenerate Entities", Icon = new ApeIcon(ApeIconGlyph.Refresh, null, null), Command = new DelegateCommand(() => true, RegenerateEntities) });
                    debugMenu.Items.Add(new MenuItemCommand { Key = "OnlineOffline", Caption = "Force Offline", Icon = new ApeIcon(ApeIconGlyph.Globe, null, null), Command = new DelegateCommand(() => true, OnlineOffline) });
                    debugMenu.Items.Add(new MenuItem { Key = "Log", Caption = "Log", Icon = new ApeIcon(ApeIconGlyph.History, null, null) });
                    MainMenu.Add(debugMenu);
                }
            }

            // Subscribers are told about the rebuilt menu before the selection is restored below.
            if (MenuChanged != null) MenuChanged(this, EventArgs.Empty);

            var currentMenuItemKey = _app.GetSetting<string>(AppSetting.CurrentMenuItemKey);
            var menuItems = MainMenu.SelectMany(item => item.Items).ToLookup(item => item.Key);
            // Looks up the saved key among second-level items only and falls back to Forms;
            // project entries exist only while a project is selected, so with no project the
            // result can be null, which opens the start view.
            var currentMenuItem = menuItems[currentMenuItemKey].FirstOrDefault() ?? menuItems["ProjectForms"].FirstOrDefault();
            SelectMenuItem(currentMenuItem);
        }

        public async Task RegenerateEntities()
        {
            // Confirm with the user
            var message = new AppMessage
            {
                Title = "Regenerate Entities?",
                Text = "Are you sure you want to regenerate all entities from the base transactions? This process may take several minutes to complete and the application will be locked while it is running.",
                Commands = AppMessage.OkCancelCommands
            };
            var messageReply = await _app.ShowMessage(message);
            if (messageReply == AppMessage.OkCommand)
            {
                // The modal locks interaction for the whole drop-and-resync; the finally block
                // dismisses it even if dropping or syncing throws.
                _app.ShowModal(new InteractionLockViewModel(_app));
                
                try
                {
                    // Built once and used for both steps, so the same containers that had their
                    // entities dropped are the ones resynced.
                    var stateContainers = new StateContainerBase[] { _coreStateContainer }.Union(GetSubscribedProjects()).ToList();
                    foreach (var item in stateContainers)
                    {
                        // Containers are dropped one at a time, each awaited, before any resync
                        // begins.
                        await item.DropPersistedEntities();
                    }
                    // The reset and force flags make the controller rebuild the dropped entities
                    // from transactions instead of doing an incremental sync.
                    await _stateContainerSyncController.SyncAll(stateContainers, reset: true, force: true);
                }
                finally
                {
                    _app.DismissModal();
                }
            }
        }

        public async Task OnlineOffline()
        {
            // Toggles between a forced offline connection and a real reconnect; going online uses
            // the stored auth token when one exists, otherwise a plain connect.
            if (_serverApi.IsConnected)
            {
                _app.IsInternetAvailable = false;
                _serverApi.OfflineConnect(_serverApi.ConnectedServer, _serverApi.ConnectedEmail, null);
            }
            else
            {
                _app.IsInternetAvailable = true;
                if (string.IsNullOrEmpty(_serverApi.ConnectedAuthToken))
                {
                    await _serverApi.Connect(_serverApi.ConnectedServer, _serverApi.ConnectedEmail, null);
                }
                else
                {
                    await _serverApi.ConnectAuthToken(_serverApi.ConnectedServer, _serverApi.ConnectedEmail, null);
                }
            }

            // Update the menu
            var menu = MainMenu.SelectMany(item => item.Items).First(item => item.Key == "OnlineOffline");
            // Caption and icon follow the resulting connection state, so a failed reconnect still
            // shows the mode actually in effect.
            menu.Caption = _serverApi.IsOfflineConnected ? "Force Online" : "Force Offline";
            menu.Icon = _serverApi.IsOfflineConnected ? new ApeIcon(ApeIconGlyph.Ban, null, null) : new ApeIcon(ApeIconGlyph.Globe, null, null);
        }
        public void SelectMenuItem(MenuItem item, object tag = null)
        {
            // Goes through the property setter, so IsCurrent flags and the saved key update before
            // navigation.
            CurrentMenuItem = item;
            if (CurrentMenuItem == null)
            {
                // With nothing selected the shell shows the start view and stops.
                NavigateShellFrameForMenuItem(new StartViewModel());
                return;
            }

            switch (CurrentMenuItem.Key)
            {
                case "ProjectSelect":
                    NavigateShellFrameForMenuItem(new ProjectSelectViewModel(_app, _serverApi, _coreStateContainer, this));
                    break;
                // Project cases read _currentProject without a null check; they are reachable
                // because BuildMenu adds project entries only while a project is selected.
                case "ProjectNewsfeed":
                    var newsFeedViewModel = new NewsFeedViewModel(_app, _currentProject) { Header = string.Format("Newsfeed - {0}", _currentProject.Project.Name) };
                    // The tag passed alongside each view model lets NavigateShellFrameForMenuItem
                    // skip navigation when the same view for the same container is already shown.
                    NavigateShellFrameForMenuItem(newsFeedViewModel, vm => vm.StateContainerBase);
                    break;
                case "ProjectMemos":
                    var projectMemosViewModel = new ProjectMemosViewModel(_app, _currentProject) { Header = string.Format("Memos - {0}", _currentProject.Project.Name) };
                    NavigateShellFrameForMenuItem(projectMemosViewModel, vm => vm.ProjectStateContainer);
                    break;
                case "ProjectForms":
                    var projectFormsViewModel = new ProjectFormsViewModel(_app, _currentProject) { Header = string.Format("Forms - {0}", _currentProject.Project.Name) };
                    NavigateShellFrameForMenuItem(projectFormsViewModel, vm => vm.ProjectStateContainer);
                    break;
                case "ProjectActions":
                    var projectActionsViewModel = new ProjectActionsViewModel(_app, _currentProject) { Header = string.Format("Actions - {0}", _currentProject.Project.Name) };
                    NavigateShellFrameForMenuItem(projectActionsViewModel, vm => vm.ProjectStateContainer);
                    break;
                case "ProjectDrawings":
                    var projectDrawingsViewModel = new ProjectDrawingsViewModel(_app, _currentProject) { Header = string.Format("Drawings & docs - {0}", _currentProject.Project.Name) };
                    NavigateShellFrameForMenuItem(projectDrawingsViewModel, vm => vm.ProjectStateContainer);
                    break;
                case "AdminNewsfeed":
                    // No tag is given, so this entry always navigates, even when an admin newsfeed
                    // is already active.
                    NavigateShellFrameForMenuItem(new NewsFeedViewModel(_app, _coreStateContainer) { Header = "Admin newsfeed" });
                    break;
                case "Log":
                    NavigateShellFrameForMenuItem(new LogViewModel(this));
                    break;
            }
        }

        protected async void Logout(bool userInitiated)
        {
            if (!userInitiated)
            {
                // A forced logout only informs the user and then continues, even if unsynced
                // changes exist.
                await _app.ShowMessage(new AppMessage { Title = "Authentication Error", Text = "Your credentials are no longer valid. Please log in again." });
            }
            else
            {
                // Unsubmitted work is gathered from every subscribed project plus the core
                // container; any single item blocks a user-initiated logout.
                var unsubmittedTransactions = GetSubscribedProjects()
                    .SelectMany(item => item.UnsubmittedTransactions.Values)
                    .ToList();
                unsubmittedTransactions.AddRange(CoreStateContainer.UnsubmittedTransactions.Values);

                if (unsubmittedTransactions.Count > 0)
                {
                    LogUnsubmittedTransactions(unsubmittedTransactions);
                    await _app.ShowMessage(new AppMessage { Title = "Unsynced changes", Text = "You have unsynced changes, please allow these to synchronise before logging out." });
                    return;
                }
            }

            // Selection is cleared before disconnecting so no project view stays current while
            // credentials are removed.
            CurrentMenuItem = null;
            await _serverApi.Disconnect();
            UnloadSiteAssistant();
            // Resetting these settings removes the stored project, credentials and login state, so
            // the next start goes to login instead of restoring this session.
            _app.SetSetting(AppSetting.CurrentProjectId, 0);
            _app.SetSetting(AppSetting.CurrentPassword, (string)null);
            _app.SetSetting(AppSetting.CurrentApiAuthToken, (string) null);
            _app.SetSetting(AppSetting.LoginHasBeenSuccessful, false);
            _app.SetSetting(AppSetting.ContractorFilters, (List<ItemFilter>) null);
            _app.SetSetting(AppSetting.ClientUserInfoAck, false);
            _app.NavigateRootFrame<LoginViewModel>();
        }

        protected void LogUnsubmittedTransactions(List<UnsubmittedTransaction> transactions)
        {
            try
            {
                // Logs at most ten items, keyed by submitter transaction id.
                var values = transactions
                    .Take(10)
                    .Select(u =>
                    {
                        var typeSize = u.CompressedSubmitted64;
                        // Payloads longer than 255 characters are replaced with a marker, keeping
                        // log entries small.
                        typeSize = (typeSize.Length > 255) ? "transaction_too_long" : typeSize;
                        return new KeyValuePair<int, object>(u.SubmitterTransactionId,new{ type= u.TransactionType.ToDisplayString(), size= typeSize});
                    })
                    .ToDictionary(a=>a.Key,a=>a.Value);
                Log.Debug().Submit(new { Transactions = values }, "Unsubmitted Transactions");
            }
            catch
            {
            }
        }

        protected void NavigateShellFrameForMenuItem<T>(T viewModel, Func<T, object> viewModelTag = null) where T : ViewModelBase
        {
            var activeViewModel = _app.ActiveShellFrame as T;
            var synced = _app.ActiveShellFrame?.GetType();
            // Navigation happens when nothing is active or the active frame's type differs from T.
            var typeClashes = synced == null || synced != typeof (T);
            // With matching types, navigation happens when no tag function is given or the tags
            // differ by reference, e.g. an active Forms view for project A and a new one for A
            // stays put, while project B navigates.
            var tagClashes = !typeClashes && activeViewModel != null && (viewModelTag == null || viewModelTag(activeViewModel) != viewModelTag(viewModel));
            if (typeClashes || tagClashes)
            {
                _app.NavigateShellFrame(viewModel);
            }
        }

        void ITransactionObserver.HandleTransactionApplied(StateContainerBase stateContainer, Transaction transaction, List<EntityRoot> associatedEntities)
        {
            // A user update replaces CurrentUser with the fresh entity, since permissions and user
            // type drive the project list and menu.
            if (transaction.TransactionType == TransactionType.UPDATE_USER && _app.CurrentUser != null)
            {
                _app.CurrentUser = stateContainer.Users.GetById(_app.CurrentUser.Id);
                // The rebuild is posted to the synchronization context because it changes
                // observable collections bound to the UI.
                _app.SynchronizationContext.Post(state =>
                {
                    BuildProjects();
                    BuildMenu();
                }, null);
            }
            else if (transaction.TransactionType == TransactionType.UPDATE_PROJECT)
            {
                // Only project updates that carry the Organisation entity matter here, since they
                // can toggle the site assistant and memos settings.
                if (associatedEntities.FirstOrDefault(a => a is Organisation) is Organisation)
                {
                    _app.RunOnUi(() => OnPropertyChanged("CanAccessSiteAssistant"));
                    _app.SetSiteButtonAssistantVisibility();

                    _app.SynchronizationContext.Post(state =>
                    {
                        // A menu rebuild picks up a changed memos flag through the Project menu's
                        // tag comparison.
                        BuildMenu();
                    }, null);
                }
            }
        }
    }
}

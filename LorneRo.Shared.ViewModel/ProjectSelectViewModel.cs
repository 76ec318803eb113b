/*
 * Drives the project picker. It builds the list of rows, filters it, and handles selecting,
 * subscribing to and unsubscribing from projects. The list is the user's projects plus any project
 * already subscribed on this server, with inactive ones kept only while they are subscribed. The
 * subscribed set is stored as a SubscribedProject list in app settings, and SubscribeProject and
 * UnsubscribeProject both read, change and write that list back. Once the view model has been
 * navigated to, it registers as a transaction observer, and any applied transaction that touches a
 * Project or ProjectMember rebuilds the list on the synchronization context.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;

namespace LorneRo.Shared.ViewModel
{
    public class ProjectSelectViewModel : ViewModelBase, ITransactionObserver
    {
        public readonly IApp App;
        public readonly IServerApi ServerApi;
        public readonly CoreStateContainer CoreStateContainer;
        public readonly ShellViewModel ShellViewModel;

        /// <summary>
        /// Raised when a project is chosen, and also when the project that is already current is
        /// picked again.
        /// </summary>
        public event EventHandler ProjectSelected;

        public ProjectSelectViewModel(IApp app, IServerApi serverApi, CoreStateContainer coreStateContainer, ShellViewModel shellViewModel)
        {
            App = app;
            ServerApi = serverApi;
            CoreStateContainer = coreStateContainer;
            ShellViewModel = shellViewModel;
        }

        public override async Task NavigatingTo(bool isInModal)
        {
            await base.NavigatingTo(isInModal);

            // The list is built before the observer is registered, so transactions applied after
            // that point cause a rebuild.
            RefreshProjects();

            CoreStateContainer.RegisterTransactionObserver((ITransactionObserver) this);
        }

        /// <summary>
        /// Builds a new collection and replaces Projects with it, then raises "Projects". It does
        /// not edit the existing collection in place.
        /// </summary>
        protected void RefreshProjects()
        {
            var subscribedProjectIds = App.GetSubscribedProjectsForServer(ServerApi).Select(item => item.ProjectId).ToArray();

            var projects = new ObservableCollection<ProjectSelectItem>();

            // Takes the union of the user's projects and the locally stored projects whose Ids are
            // subscribed, then turns each one into a container and a row. A row is kept if it is
            // active or subscribed. The filter is matched against DisplayName, so suffix text such
            // as "Inactive" can also match.
            CoreStateContainer.GetProjectsForUser(App.CurrentUser)
                .Union(
                    CoreStateContainer.GetProjects().Where(item => subscribedProjectIds.Contains(item.Id))
                )
                .Distinct()
                .Select(item => ProjectStateContainer.GetForProject(App, ServerApi, CoreStateContainer, item))
                .Select(item => new ProjectSelectItem(this, App, item, ShellViewModel)
                {
                    IsSubscribed = subscribedProjectIds.Contains(item.Project.Id)
                })
                .Where(item => item.IsActive || item.IsSubscribed)
                .Where(item => string.IsNullOrWhiteSpace(Filter) || item.DisplayName.ContainsIgnoreCase(Filter))
                .ToList()
                .ForEach(item => projects.Add(item));

            Projects = projects;
            OnPropertyChanged("Projects");
        }

        public string Header
        {
            get { return "Select a Project"; }
        }

        public ObservableCollection<ProjectSelectItem> Projects { get; protected set; }

        string _filter = null;

        public string Filter
        {
            get { return _filter; }
            // An unchanged value is ignored. Any other value, including null, rebuilds the whole
            // list.
            set
            {
                if (_filter == value) {
                    return;
                }

                _filter = value;
                RefreshProjects();
            }
        }


        /// <summary>
        /// Picking the current project raises ProjectSelected and then clears CurrentProject.
        /// Otherwise, a project that is active and accessible is either selected or, if it is not
        /// synced yet, subscribed to first. A project that cannot be selected gets an explanatory
        /// message, checked for inactivity before access.
        /// </summary>
        public void SelectProject(ProjectSelectItem projectSelectItem)
        {
            // This is a reference comparison between the shell's current container and this row's
            // container.
            if (ShellViewModel.CurrentProject == projectSelectItem.ProjectStateContainer)
            {
                ProjectSelected?.Invoke(this, EventArgs.Empty);
                ShellViewModel.CurrentProject = null;
                return;
            }

            if (projectSelectItem.CanAccessAndIsActive)
            {
                // A project that is not yet subscribed needs a connection before it can be
                // subscribed to.
                if (!App.IsInternetAvailable && !projectSelectItem.IsSubscribed)
                {
                    App.RunOnUi(async () => await App.ShowMessage(new AppMessage()
                    {
                        Title = "Offline",
                        Text = "Can't subscribe to a new project while Offline."
                    }));
                    return;
                }

                if (ApeConstants.RequireFullSyncBeforeProjectSelection)
                {
                    // The project counts as synced only if its subscription entry exists and
                    // SyncCompleted is true. A missing entry or a null value counts as not synced.
                    var synced = App.GetSubscribedProjectsForServer(projectSelectItem.ProjectStateContainer.ServerApi)
                        .FirstOrDefault(item => item.ProjectId == projectSelectItem.ProjectStateContainer.Project.Id)
                        ?.SyncCompleted == true;

                    // A project with no transactions on the server has nothing to sync, so the
                    // wait is skipped.
                    if (!synced && !projectSelectItem.ProjectStateContainer.NoTransactionsOnServer)
                    {
                        if (projectSelectItem.IsSubscribed)
                        {
                                // The extra sentence is added only when the device is offline.
                                var extra = App.IsInternetAvailable
                                    ? ""
                                    : " Synchronization will continue when you have an internet conneciton.";

                                App.RunOnUi(
                                    async () =>
                                        await
                                            App.ShowMessage(
                                                new AppMessage()
                                            {
                                                Title = "Not Synced",
                                                Text =
                                                    "You need to wait for synchronization to complete before a project can be selected." + extra,
                                            }));
                                return;
                        }
                        // An unsubscribed project is subscribed and starts syncing, but it is not
                        // selected, so the user must pick it again once it has synced.
                        SubscribeProject(projectSelectItem, true);
                        return;
                    }
                }

                // The modal is dismissed and ProjectSelected raised before the project is
                // subscribed and made current.
                App.DismissModal();

                ProjectSelected?.Invoke(this, EventArgs.Empty);

                // If the project is already subscribed, the settings list stays unchanged, but a
                // new synchronization still starts.
                SubscribeProject(projectSelectItem, true);
                ShellViewModel.CurrentProject = projectSelectItem.ProjectStateContainer;
                return;
            }

            if (!projectSelectItem.IsActive)
            {
                App.SynchronizationContext.Post(async state =>
                {
                    var msg = new AppMessage
                    {
                        Title = "Can't Select",
                        Text = "Can't select this project as it is no longer active."
                    };
                    msg.Commands.Add(AppMessage.OkCommand);

                    await App.ShowMessage(msg);
                }, null);
                return;
            }

            if (!projectSelectItem.CanAccess)
            {
                App.SynchronizationContext.Post(async state =>
                {
                    var msg = new AppMessage
                    {
                        Title = "Can't Select",
                        Text = "Can't select this project as you no longer have access to it."
                    };
                    msg.Commands.Add(AppMessage.OkCommand);

                    await App.ShowMessage(msg);
                }, null);
                return;
            }
        }

        /// <summary>
        /// Does nothing for an inactive or inaccessible project. Otherwise it saves the
        /// subscription, marks the row as subscribed and, if startSync is true, starts a sync
        /// without waiting for it to finish.
        /// </summary>
        public void SubscribeProject(ProjectSelectItem projectSelectItem, bool startSync)
        {
            if (projectSelectItem.CanAccessAndIsActive)
            {
                if (!App.IsInternetAvailable && !projectSelectItem.IsSubscribed)
                {
                    App.SynchronizationContext.Post(async state =>
                    {
                        var msg = new AppMessage
                        {
                            Title = "Offline",
                            Text = "Can't subscribe to a new project while Offline."
                        };
                        msg.Commands.Add(AppMessage.OkCommand);

                        await App.ShowMessage(msg);
                    }, null);
                    return;
                }

                var projectStateContainer = projectSelectItem.ProjectStateContainer;

                // A missing setting starts an empty list.
                var subscribedProjects = App.GetSetting<List<SubscribedProject>>(AppSetting.SubscribedProjects) ?? new List<SubscribedProject>();

                var subscribedProject = new SubscribedProject
                {
                    Server = projectStateContainer.ConnectedServer,
                    ProjectId = projectStateContainer.Project.Id
                };

                // An entry with the same Server and ProjectId is not added twice, and the setting
                // is written only when an entry is added.
                if (!subscribedProjects.Any(item => item.Server == subscribedProject.Server && item.ProjectId == subscribedProject.ProjectId))
                {
                    subscribedProjects.Add(subscribedProject);
                    App.SetSetting(AppSetting.SubscribedProjects, subscribedProjects);
                }

                projectSelectItem.IsSubscribed = true;

                if (startSync)
                {
                    // Synchronize runs on the thread pool and the task is not awaited, so this
                    // method returns before the sync finishes.
                    Task.Run(() => projectStateContainer.Synchronize());
                }
            }
        }

        /// <summary>
        /// Refuses while the project has unsubmitted transactions. Otherwise it asks for
        /// confirmation, removes the subscription, clears the project if it is current, and drops
        /// the container's local data.
        /// </summary>
        public async Task UnsubscribeProject(ProjectSelectItem projectSelectItem)
        {
            if (projectSelectItem?.ProjectStateContainer?.UnsubmittedTransactions?.Count > 0)
            {
                var msg = new AppMessage
                {
                    Title = "Pending Updates",
                    Text = "You can not unsubscribe a project with pending updates. Please wait for this project to sync with the server before unsubscribing."
                };
                msg.Commands.Add(AppMessage.OkCommand);
                await App.ShowMessage(msg);
                return;
            }

            var message = new AppMessage { Title = "Unsubscribe Project?", Text = "Are you sure you want to unsubscribe this project? All local data will be removed." };
            var yesCommand = new AppMessageCommand("Unsubscribe");
            message.Commands.Add(yesCommand);
            message.Commands.Add(AppMessage.CancelCommand);
            // The chosen command is compared by reference with the "Unsubscribe" command created
            // here.
            if (await App.ShowMessage(message) == yesCommand)
            {
                var projectStateContainer = projectSelectItem.ProjectStateContainer;
                var subscribedProjects = App.GetSetting<List<SubscribedProject>>(AppSetting.SubscribedProjects) ?? new List<SubscribedProject>();

                var subscribedProject = new SubscribedProject
                {
                    Server = projectStateContainer.ConnectedServer,
                    ProjectId = projectStateContainer.Project.Id
                };

                if (subscribedProjects.Any(item => item.Server == subscribedProject.Server && item.ProjectId == subscribedProject.ProjectId))
                {
                    // Removes every matching entry, so any duplicates go as well.
                    subscribedProjects.RemoveAll(item => item.Server == subscribedProject.Server && item.ProjectId == subscribedProject.ProjectId);
                    App.SetSetting(AppSetting.SubscribedProjects, subscribedProjects);
                }

                projectSelectItem.IsSubscribed = false;

                // Compares the stored current project Id, not the shell's CurrentProject. A null
                // setting never matches.
                if (App.GetSetting<int?>(AppSetting.CurrentProjectId) == projectStateContainer.Project.Id)
                {
                    App.DismissModal();
                    ShellViewModel.CurrentProject = null;
                }

                // The row is removed directly instead of rebuilding the list.
                if (!projectSelectItem.CanAccessAndIsActive)
                {
                    Projects.Remove(projectSelectItem);
                }

                    // Local data is dropped last, after the settings and the view have been
                    // updated.
                    await projectStateContainer.Drop();
            }
        }

        /// <summary>
        /// The signature fits the callback that SynchronizationContext.Post expects.
        /// </summary>
        private void OnTimedEvent(object state)
        {
            RefreshProjects();
        }

        /// <summary>
        /// Can be called off the UI context, so the rebuild is posted to the app's synchronization
        /// context rather than run here.
        /// </summary>
        void ITransactionObserver.HandleTransactionApplied(StateContainerBase stateContainer, Transaction transaction, List<EntityRoot> associatedEntities)
        {
            // The projects listed follow the projects and their members
            if (associatedEntities.Any(item => item is Project || item is ProjectMember))
            {
                App.SynchronizationContext.Post(OnTimedEvent, null);
            }
        }
    }
}

/*
 * Subscribes the app to a project and starts syncing it, then answers with the project as JSON or
 * with a SYNC_FAILED error. Handle races normal handling against disposal of the view model that
 * was syncing, and a request that loses to disposal gets STALE_REQUEST. HandleGet finds the
 * project among the project select items, subscribes it, records the subscription in the app
 * settings and asks its state container to synchronize.
 */
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.ViewModel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace LorneRo.Shared.WebApi
{
    public class SyncProjectWebApi : WebApiBase
    {
        private ViewModelBase _syncingInViewModel;
        private ProjectSelectViewModel _projectSelectViewModel;

        private IApp App
        {
            get { return _projectSelectViewModel.App; }
        }

        public SyncProjectWebApi(ProjectSelectViewModel projectSelectViewModel, ViewModelBase syncingInViewModel)
            : base("/projects/(?<project_id>\\d+)/start_sync")
        {
            _projectSelectViewModel = projectSelectViewModel;
            _syncingInViewModel = syncingInViewModel;
        }

        /// <summary>
        /// Only the first of the two outcomes completes the task, because TrySetResult ignores any
        /// later call.
        /// </summary>
        public override Task<WebApiResponse> Handle(WebApiRequest request)
        {
            var tcs = new TaskCompletionSource<WebApiResponse>();

            _syncingInViewModel.OnDispose(() =>
            {
                tcs.TrySetResult(WebApiResponse.Exception("STALE_REQUEST"));
            });
            base.Handle(request).ContinueWith(task => tcs.TrySetResult(task.Result));
            return tcs.Task;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            int projectId = Convert.ToInt32(request.Param("project_id"));
            _projectSelectViewModel.NavigatingTo(false);
            ProjectSelectItem projectSelectItem = _projectSelectViewModel.Projects.FirstOrDefault(p => p.ProjectStateContainer.Project.Id == projectId);
            var project = projectSelectItem.ProjectStateContainer.Project;
            SubscribeProject(projectSelectItem, true);
            // IsSubscribed stays false when the item is not accessible and active, or when the app
            // is offline and the project is not yet subscribed. In those cases SYNC_FAILED is
            // returned.
            if (!projectSelectItem.IsSubscribed)
            {
                return WebApiResponse.Exception(new Exception("SYNC_FAILED"));
            }
            return new WebApiResponse()
            {
                Body = project.AsJson()
            };
        }

        /// <summary>
        /// Nothing happens for an item that fails CanAccessAndIsActive. When offline, a new
        /// subscription is refused and a message is posted to the app's synchronization context
        /// without waiting for it. A project that is already subscribed still goes ahead while
        /// offline.
        /// </summary>
        private void SubscribeProject(ProjectSelectItem projectSelectItem, bool startSync)
        {
            if (projectSelectItem.CanAccessAndIsActive)
            {
                if (!App.IsInternetAvailable && !projectSelectItem.IsSubscribed)
                {
                    App.SynchronizationContext.Post(async state =>
                    {
                        var message = new AppMessage()
                        {
                            Title = "Offline",
                            Text = "Can't subscribe to a new project while Offline."
                        };
                        message.Commands.Add(AppMessage.OkCommand);
                        await App.ShowMessage(message);
                    }, null);
                }
                else
                {
                    var projectStateContainer = projectSelectItem.ProjectStateContainer;
                    var subscribedProjects = App.GetSetting<List<SubscribedProject>>(AppSetting.SubscribedProjects) ?? new List<SubscribedProject>();
                    var subscribedProject = new SubscribedProject()
                    {
                        Server = projectStateContainer.ConnectedServer,
                        ProjectId = projectStateContainer.Project.Id
                    };
                    // Subscriptions are keyed by server and project id, so a repeated request
                    // leaves the saved setting untouched. The item is still marked as subscribed
                    // and the sync still starts.
                    if (!subscribedProjects.Any(item => item.Server == subscribedProject.Server && item.ProjectId == subscribedProject.ProjectId))
                    {
                        subscribedProjects.Add(subscribedProject);
                        App.SetSetting(AppSetting.SubscribedProjects, subscribedProjects);
                    }
                    projectSelectItem.IsSubscribed = true;
                    if (startSync)
                    {
                        projectStateContainer.Synchronize();
                    }
                }
            }
        }
    }
}

/*
 * Wraps one project's state container as a row in the project picker, adding subscription, sync,
 * progress, offline and current-project flags that a view can bind to. The constructor subscribes
 * to property changes on the container, its server API and the shell view model, and handles each
 * change on the app's synchronization context. Each handler either copies the new value into a
 * local property or re-raises a derived property such as State or IsCurrent. State is never
 * stored: GetState works it out on every read from IsSubscribed and the container's restore and
 * sync flags.
 */
using System;
using System.ComponentModel;
using System.Reactive.Linq;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.ViewModel
{
    public partial class ProjectSelectItem : ObservableBase
    {
        /// <summary>
        /// Not read from the container: ProjectSelectViewModel sets IsSubscribed when it builds the
        /// row and again on subscribe and unsubscribe.
        /// </summary>
        private bool _isSubscribed;

        /// <summary>
        /// Values GetState can return. Unsubscribed is returned whenever IsSubscribed is false; the
        /// other five are chosen from the container's flags.
        /// </summary>
        public enum States
        {
            Unsubscribed,
            WaitingToRestore,
            Restoring,
            WaitingToSync,
            Syncing,
            Synced
        }

        /// <summary>
        /// Returns the container's name without the suffixes that DisplayName adds.
        /// </summary>
        public override string ToString()
        {
            return _projectStateContainer?.DisplayName;
        }

        /// <summary>
        /// The inactive check comes first, so a project that is both inactive and inaccessible
        /// shows only " (Inactive)". For example, "Alpha" becomes "Alpha (Inactive)". A blank or
        /// null name is returned without any suffix.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IsActive && !string.IsNullOrWhiteSpace(_projectStateContainer?.DisplayName))
                {
                    return _projectStateContainer.DisplayName + " (Inactive)";
                }

                if (!CanAccess && !string.IsNullOrWhiteSpace(_projectStateContainer?.DisplayName))
                {
                    return _projectStateContainer.DisplayName + " (No access)";
                }

                return _projectStateContainer?.DisplayName;
            }
        }

        public ProjectStateContainer ProjectStateContainer
        {
            get { return _projectStateContainer; }
        }

        /// <summary>
        /// Compares project Ids, not container references. The constructor raises this again
        /// whenever the shell's CurrentProject changes.
        /// </summary>
        public bool IsCurrent
        {
            get { return _shellViewModel.CurrentProject?.Project?.Id == _projectStateContainer?.Project?.Id; }
        }


        /// <summary>
        /// A missing project counts as active.
        /// </summary>
        public bool IsActive
        {
            get { return _projectStateContainer?.Project?.Active ?? true; }
        }

        public bool CanAccessAndIsActive
        {
            get { return IsActive && CanAccess; }
        }
        private bool _isSyncing;

        /// <summary>
        /// When the row is unsubscribed this returns false without querying the container. Views
        /// are told it changed only when syncing ends.
        /// </summary>
        public bool HasWBSItems {
            get { return IsSubscribed && _projectStateContainer.GetWorkBreakdownStructureItems().Count > 0; }
        }

        /// <summary>
        /// State and IsNotSubscribed are derived from this flag, so both are raised here along with
        /// it.
        /// </summary>
        public bool IsSubscribed
        {
            get { return _isSubscribed; }
            set
            {
                if (value == _isSubscribed) return;
                _isSubscribed = value;
                OnPropertyChanged("IsSubscribed");
                OnPropertyChanged("State");
                OnPropertyChanged("IsNotSubscribed");
            }
        }

        /// <summary>
        /// Mirrors the container's IsSyncing through the constructor subscription. State is raised
        /// as well because GetState depends on sync progress.
        /// </summary>
        public bool IsSyncing
        {
            get { return _isSyncing; }
            set
            {
                if (value == _isSyncing) return;


                if (!value && _isSyncing)
                {
                    // Refresh the HasWBS only once syncing finishes so that
                    // it doesn't get refreshed constantly during the initial sync.
                    OnPropertyChanged("HasWBSItems");
                }
                _isSyncing = value;
                OnPropertyChanged("IsSyncing");
                OnPropertyChanged("State");
               
                OnPropertyChanged("IsNotSyncing");
            }
        }

        public bool IsNotSyncing
        {
            get { return !IsSyncing; }
        }

        private int _progress;

        public int Progress
        {
            get { return _progress; }
            set
            {
                if (value == _progress) return;
                _progress = value;
                OnPropertyChanged("Progress");
            }
        }

        public bool IsNotSubscribed
        {
            get { return !IsSubscribed; }
        }

        private bool _isOffline;
        private readonly IApp _app;
        private readonly ProjectStateContainer _projectStateContainer;
        private readonly ShellViewModel _shellViewModel;

        public bool IsOffline
        {
            get { return _isOffline; }
            set
            {
                if (value == _isOffline) return;
                _isOffline = value;
                OnPropertyChanged("IsOffline");
            }
        }

        /// <summary>
        /// Has no backing field, so every input to GetState must raise "State" when it changes. The
        /// IsSubscribed and IsSyncing setters do this, and so do the IsRestoring and IsRestored
        /// subscriptions.
        /// </summary>
        public States State
        {
            get { return GetState(); }
        }

        public ProjectSelectViewModel ProjectSelectViewModel { get; protected set; }

        /// <summary>
        /// Each subscription reads the current value back from its source when that property
        /// changes and posts the work to the app's synchronization context, so this row's change
        /// events are raised there. Every subscription is passed to the list view model through
        /// DisposeWith.
        /// </summary>
        public ProjectSelectItem(ProjectSelectViewModel vm, IApp app, ProjectStateContainer projectStateContainer, ShellViewModel shellViewModel)
        {
            ProjectSelectViewModel = vm;
            _app = app;
            _projectStateContainer = projectStateContainer;
            _projectStateContainer.ObserveProperty("IsSyncing")
              .ObserveOn(_app.SynchronizationContext)
              .Subscribe(args =>
              {
                  IsSyncing = _projectStateContainer.IsSyncing;
              })
              .DisposeWith(vm);

            _projectStateContainer.ObserveProperty("IsRestoring")
              .ObserveOn(_app.SynchronizationContext)
              .Subscribe(args =>
              {
                  OnPropertyChanged("State");
              })
              .DisposeWith(vm);


            _projectStateContainer.ObserveProperty("IsRestored")
              .ObserveOn(_app.SynchronizationContext)
              .Subscribe(args =>
              {
                  OnPropertyChanged("State");
              })
              .DisposeWith(vm);

            _projectStateContainer.ObserveProperty("Progress")
             .ObserveOn(_app.SynchronizationContext)
             .Subscribe(args =>
             {
                 Progress = _projectStateContainer.Progress;
             })
             .DisposeWith(vm);

            _projectStateContainer.ServerApi.ObserveProperty("IsOfflineConnected")
              .ObserveOn(_app.SynchronizationContext)
              .Subscribe(args =>
              {
                  IsOffline = _projectStateContainer.ServerApi.IsOfflineConnected;
              })
              .DisposeWith(vm);

            _shellViewModel = shellViewModel;
            _shellViewModel.ObserveProperty("CurrentProject")
              .ObserveOn(_app.SynchronizationContext)
              .Subscribe(args =>
              {
                  OnPropertyChanged("IsCurrent");
              })
              .DisposeWith(vm);

            // These fields are set directly, without raising change events, so the row starts with
            // the container's values before any change is observed.
            _isOffline = _projectStateContainer.ServerApi.IsOfflineConnected;
            _progress = _projectStateContainer.Progress;
        }

        /// <summary>
        /// The checks run in order and the first match wins. For example, with IsSubscribed true,
        /// IsRestoring false, IsRestored false and a LastFullSync value, the result is
        /// WaitingToRestore. With the same row restored, not syncing and no LastFullSync, the
        /// result is WaitingToSync.
        /// </summary>
        private States GetState()
        {
            if (IsSubscribed)
            {
                // Restoring is checked before syncing, so a container doing both reports
                // Restoring.
                if (_projectStateContainer.IsRestoring)
                {
                    return States.Restoring;
                }

                // The project has fully synced at some point, but its local data has not been
                // restored yet.
                if (!_projectStateContainer.IsRestored && _projectStateContainer.LastFullSync != null)
                {
                    return States.WaitingToRestore;
                }

                if (_projectStateContainer.IsSyncing)
                {
                    return States.Syncing;
                }

                if (_projectStateContainer.LastFullSync == null)
                {
                    return States.WaitingToSync;
                }

                return States.Synced;
            }

            return States.Unsubscribed;
        }
    }
}

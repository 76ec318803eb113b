/*
 * Keeps a sorted, filterable list of item view models for one project and rebuilds it from
 * entities when the app, the project's transitions or its settings signal a change. NavigatingTo
 * subscribes to those sources and calls UpdateItems. UpdateItems waits until the project is synced
 * and restored and no earlier update is still running. It then loads entities off the UI thread,
 * syncs them into Items, restores the selection, releases callers waiting in WaitForSync and
 * reapplies the filter. The filter is a Template/Form pair that subclasses fill through
 * AddFilterFields, edited through FilterViewModel and stored per view-model type through
 * ItemFilter.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using VelteVik.Common;
using System.Runtime.CompilerServices;

namespace LorneRo.Shared.ViewModel
{
    public abstract class ProjectItemsViewModelBase<TEntity, TViewModel> : ViewModelBase, IHasHeader, IProjectItemsViewModelBase
        where TEntity : EntityRoot
        where TViewModel : ProjectItemViewModelBase<TEntity>
    {
        protected readonly IApp _app;
        public readonly IProjectStateContainer ProjectStateContainer;
        public FilterViewModel FilterViewModel { get; protected set; }

        /// <summary>
        /// Built once by EnsureFilterViewModel and reused afterwards; later calls only refresh the
        /// Details of their fields.
        /// </summary>
        Template _filterTemplate;
        Form _filterForm;

        /// <summary>
        /// The joined filter string last applied; ApplyFilter compares against it to skip
        /// re-filtering when nothing changed.
        /// </summary>
        string _appliedFilterString;
        /// <summary>
        /// Guards against overlapping runs of the async UpdateItems; it is set before the first
        /// await.
        /// </summary>
        bool _isUpdatingItems;

        /// <summary>
        /// Subclass hooks. CreateFilter receives the filter fields keyed by DisplayName and returns
        /// the predicate stored in IsInFilterFunc.
        /// </summary>
        protected abstract SortedObservableCollection<TViewModel> CreateItemsContainer();
        public abstract List<TEntity> GetEntities();
        public abstract TViewModel CreateViewModelFromEntity(TEntity entity);
        protected abstract void AddFilterFields(Template filterTemplate, Form filterForm);
        protected abstract Func<TViewModel, bool> CreateFilter(Dictionary<string, SectionFieldBase> fields);

        string _header;
        public string Header
        {
            get { return _header; }
            set
            {
                if (value == _header)
                    return;
                _header = value;
                OnPropertyChanged("Header");
            }
        }

        bool _isFiltered;
        public bool IsFiltered
        {
            get { return _isFiltered; }
            set
            {
                if (value == _isFiltered)
                    return;
                _isFiltered = value;
                OnPropertyChanged("IsFiltered");
            }
        }

        SortedObservableCollection<TViewModel> _items;
        /// <summary>
        /// Null until the first UpdateItems creates the container; later updates sync into that
        /// same instance.
        /// </summary>
        public SortedObservableCollection<TViewModel> Items
        {
            get { return _items; }
            private set
            {
                if (value == _items)
                    return;
                _items = value;
                OnPropertyChanged("Items");
            }
        }

        List<TViewModel> _visibleItems;
        /// <summary>
        /// A snapshot of the items whose IsVisible is true. It is recomputed from Items'
        /// CollectionChanged at most once per 250 ms, so it can lag Items briefly.
        /// </summary>
        public List<TViewModel> VisibleItems
        {
            get { return _visibleItems; }
            private set
            {
                if (value == _visibleItems)
                    return;
                _visibleItems = value;
                OnPropertyChanged("VisibleItems");
            }
        }
        /// <summary>
        /// Exposes the same list through the non-generic interface.
        /// </summary>
        System.Collections.IList IProjectItemsViewModelBase.VisibleItems
        {
            get { return _visibleItems; }
        }

        TViewModel _selected;
        /// <summary>
        /// Normally set through Select, which also keeps the items' IsSelected flags consistent
        /// with it.
        /// </summary>
        public TViewModel Selected
        {
            get { return _selected; }
            set
            {
                if (value == _selected)
                    return;
                _selected = value;
                OnPropertyChanged("Selected");
            }
        }

        /// <summary>
        /// Maps filter field DisplayName to its filter value; null means no filter is active.
        /// </summary>
        public Dictionary<string, string> CurrentFilter { get; set; }

        /// <summary>
        /// The Filter command is always enabled. Loading the persisted filter here makes
        /// CurrentFilter available to the first UpdateItems.
        /// </summary>
        public ProjectItemsViewModelBase(IApp app, IProjectStateContainer projectStateContainer)
        {
            _app = app;
            ProjectStateContainer = projectStateContainer;

            Commands["Filter"] = new DelegateCommand(
                () => {
                    return (true);
                },
                () => {
                    Filter();
                }
                );

            LoadPersistedFilter();
        }

        public override async Task NavigatingTo(bool isInModal)
        {
            // Any property change on the app triggers a full UpdateItems.
            Observable.FromEvent<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                handler => (s, e) => handler(e),
                handler => _app.PropertyChanged += handler,
                handler => _app.PropertyChanged -= handler
            ).Subscribe(args => UpdateItems()).SwapAndHoldDisposable(this, "App.PropertyChanged");

            // Only these transaction types on the project state cause the items to be reloaded.
            var coreUpdateTemplateTransactions = new[] { TransactionType.DownloadSubscribeOfflineSuccess, TransactionType.CollectorSynced, TransactionType.REPORT_GENERATED};

            _app.ProjectStateContainerSafe.Transitions
                .Where(item => coreUpdateTemplateTransactions.Contains(item.TransactionType))
                .Subscribe(args => UpdateItems()).SwapAndHoldDisposable(this, "ProjectStateContainerSafe.Transitions");

            // Offline-mode changes only refresh command states and do not reload the items.
            Observable.FromEvent<EventHandler<AppSetting>, AppSetting>(
                handler => (s, e) => handler(e),
                handler => _app.SettingUpdated += handler,
                handler => _app.SettingUpdated -= handler
            ).Where(args => args == AppSetting.OfflineMode).Subscribe(args => RefreshAllCommands()).SwapAndHoldDisposable(this, "App.SettingUpdated");

            UpdateItems();

            await base.NavigatingTo(isInModal);
        }

        /// <summary>
        /// Callers cannot await this method, so the optional callback is the only completion
        /// signal; it is passed along to each retry.
        /// </summary>
        public virtual async void UpdateItems(Action callback = null)
        {
            // Proceeds only if this project appears among the server's subscribed projects with
            // SyncCompleted true and the container is restored. Otherwise it retries after 250 ms,
            // posted back to the app's synchronization context, and stops retrying once disposed.
            if (_app.GetSubscribedProjectsForServer(ProjectStateContainer.ServerApi).FirstOrDefault(item => item.ProjectId == ProjectStateContainer.Project.Id)?.SyncCompleted != true || !ProjectStateContainer.IsRestored)
            {
                // The status of the underlying project transitions through a series of states. UpdateItems is usually
                // in response to a NotifyPropertyChanged event on _app, but there are some additional events waited on 
                // too, such as Project.IsRestored.
                //
                // Additionally - UpdateItems is async.
                //
                // So - there's some concern that a sequence of transitions might trigger UpdateItems, and concurrent 
                // instances of UpdateItems might interleve with respect to each other or previous NotifyPropertyChanged/Completed
                // events. I'm not certain this is a problem, but to be safe I've dampened the responsiveness for the time being.
                if (!IsDisposed)
                {
                    Log.Debug().Submit("Wait for Sync and Restore");

                    Task.Delay(250).ContinueWith((task) => {
                        _app.SynchronizationContext.Post((state) => { UpdateItems(callback);  }, null);;
                    });
                }
                return;
            }

           // A second run arriving while one is in progress is deferred with the same 250 ms retry
           // rather than dropped.
           if (_isUpdatingItems)
           {
                if (!IsDisposed)
                {
                    Log.Debug().Submit("Wait for previous UpdateItems");

                    Task.Delay(250).ContinueWith((task) => {
                        _app.SynchronizationContext.Post((state) => { UpdateItems(callback);  }, null);;
                    });
                }
                return;
           }
           _isUpdatingItems = true;

            // The existing container is reused so the sync updates it in place. The first run
            // creates it and wires the sampled VisibleItems refresh.
            var updatingItems = Items;
            if (updatingItems == null)
            {
                updatingItems = CreateItemsContainer();

                // Sample emits at most the latest change in each 250 ms window, so a burst of
                // collection changes produces one VisibleItems rebuild, run on the synchronization
                // context.
                Observable.FromEvent<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                    handler => (s, e) => handler(e),
                    handler => updatingItems.CollectionChanged += handler,
                    handler => updatingItems.CollectionChanged -= handler
                ).Sample(TimeSpan.FromMilliseconds(250)).ObserveOn(_app.SynchronizationContext).Subscribe((args) => {
                    VisibleItems = updatingItems.Where(item => item.IsVisible).ToList();
                }).DisposeWith(this);
            }

            // Entities are read on the thread pool; GetEntitiesForRegister lets subclasses narrow
            // or replace the source.
            var entities = await Task.Run(() => GetEntitiesForRegister().ToList());

            // The selection is captured before syncing in case the selected view model is
            // replaced. Its Id and transaction ids allow it to be found again.
            var item1 = updatingItems.FirstOrDefault(item => item.IsSelected);
            int? selectedId = item1 == null ? null : item1.TemplatedItem?.Id;
            List<int> selectedTransactionIds = item1 == null ? null : item1.TemplatedItem?.TransactionIds?.ToList();

            // Reconciles the container with the entities, comparing ApplyVersion on both sides,
            // and creates missing view models with CreateViewModelFromEntity.
            await updatingItems.SyncToList(entities, viewModel => viewModel.ApplyVersion, item => item.ApplyVersion, CreateViewModelFromEntity);

            Items = updatingItems;

            Log.Debug().Submit(string.Format("UpdateItems (Count: {0})", Items.Count));

            // The selection is restored only if nothing is still selected after the sync.
            if (selectedId.HasValue)
            {
                if (Items.FirstOrDefault(item => item.IsSelected) == null)
                {
                    // Matches are tried in order: the same Id when it is non-negative, then
                    // UnsubmittedId when the Id is below -1, then any shared transaction id. For
                    // example, a saved Id of -5 finds the item whose UnsubmittedId is -5. An Id of
                    // -1 passes neither of the first two tests, so only the transaction-id
                    // fallback applies.
                    var repeatSelect = Items.FirstOrDefault(item => selectedId.Value >= 0 && (item.TemplatedItem?.Id == selectedId.Value));
                    repeatSelect = repeatSelect ?? Items.FirstOrDefault(item => selectedId.Value < -1 && (item.TemplatedItem?.UnsubmittedId == selectedId));
                    repeatSelect = repeatSelect ?? (selectedTransactionIds?.Count > 0 ? Items.FirstOrDefault(item => item.TemplatedItem?.TransactionIds.Any(transId => selectedTransactionIds.Contains(transId)) == true) : null);
                    if (repeatSelect != null)
                        repeatSelect.IsSelected = true;
                }
            }

            // Select clears all flags and sets Selected, which becomes null if nothing is
            // selected.
            Select(Items.FirstOrDefault(item => item.IsSelected));

            CheckForItemsWaitingForSync();

            Items.ForEach(item => item.CheckForErrors());

            Items.FirstOrDefault(item => item.IsSelected)?.RefreshAllCommands();

            // Filter fields are refreshed on every update. The filter is forced because newly
            // created items have not yet had IsVisible computed.
            EnsureFilterViewModel();
            if(CurrentFilter!=null)
                ApplyFilter(true);

            RefreshAllCommands();

            // The AfterUpdateItems event and the callback run before the guard is cleared.
            OnAfterUpdateItems();
            callback?.Invoke();
            _isUpdatingItems = false;
        }

        public event EventHandler AfterUpdateItems;
        protected virtual void OnAfterUpdateItems()
        {
            AfterUpdateItems?.Invoke(this, EventArgs.Empty);
        }

        protected virtual IEnumerable<TEntity> GetEntitiesForRegister()
        {
            return GetEntities();
        }

        #region Selection

        /// <summary>
        /// Looks up the matching item in Items by TemplatedItem.Id and falls back to the instance
        /// passed in when Items has none.
        /// </summary>
        public virtual void Select(TViewModel itemViewModel)
        {
            Items.ForEach(item => item.IsSelected = false);

            Selected = itemViewModel == null ? null : (Items.FirstOrDefault(item => item.TemplatedItem.Id == itemViewModel.TemplatedItem.Id) ?? itemViewModel);
            if (Selected != null)
                Selected.IsSelected = true;
        }

        #endregion

        public void EnsureFilterViewModel()
        {
            // On the first call, the subclass fills the persistent template and form, and
            // CurrentFilter is copied into the form.
            if (_filterTemplate == null || _filterForm == null)
            {
                _filterTemplate = _filterTemplate ?? new Template() { Name = "Filter" };
                _filterForm = _filterForm ?? new Form() { Id = -1, Status = FormStatus.Draft };

                AddFilterFields(_filterTemplate, _filterForm);

                ApplyFilterToFilterViewModel(CurrentFilter);
            }
            else
            {
                // On later calls, a throwaway template is built only so that the current Details
                // of each field can be copied onto the existing fields.
                Template filterTemplate = new Template() { Name = "Filter" };
                Form filterForm = new Form() { Id = -1, Status = FormStatus.Draft };

                AddFilterFields(filterTemplate, filterForm);

                // First throws unless AddFilterFields created a section whose name contains
                // "Filter".
                var filterSection = filterTemplate.Sections.Values.First(item => item.Name.Contains("Filter"));
                var refreshFilterFields = filterSection.Fields.Values.ToLookup(item => item.DisplayName);

                FilterViewModel.FilterSectionFields.ToList().ForEach(item =>
                {
                    // Fields are matched by DisplayName, and a field with no match gets null
                    // Details.
                    item.Field.Details = refreshFilterFields[item.Field.DisplayName].FirstOrDefault()?.Details;
                });
            }

			// The FilterViewModel is created once, owned by this instance and disposed with it.
			if (FilterViewModel == null)
			{
                FilterViewModel = new FilterViewModel(_app, ProjectStateContainer) {
    				Template =_filterTemplate,
    				TemplatedItem = _filterForm,
                    ReadOnly = false,
    			}.DisposeWith(this);

                // Edits in the filter dialog are sampled every 50 ms and applied on the
                // synchronization context.
                Observable.FromEventPattern<Form>(
                    handler => FilterViewModel.FilterChanged += handler,
                    handler => FilterViewModel.FilterChanged -= handler
                ).Sample(TimeSpan.FromMilliseconds(50)).ObserveOn(_app.SynchronizationContext).Subscribe((args) => {
                    ApplyFilter();
                }).SwapAndHoldDisposable(this, "FilterViewModel.FilterChanged");

                _app.RunOnUi(() => {
                    OnPropertyChanged("FilterViewModel");
                    FilterViewModel.FilterSectionFields.ToList().ForEach(item => item.Reset());
                });

                // This is not forced, so it is skipped when the filter string equals the one
                // already applied.
                if (CurrentFilter != null)
                    ApplyFilter(false);
            }
            else
            {
                _app.RunOnUi(() =>
                {
                    FilterViewModel.FilterSectionFields.ToList().ForEach(item => item.Reset());
                });
            }
        }

        protected Func<TViewModel, bool> IsInFilterFunc { get; set; }

        public bool IsInFilter(TViewModel viewModel)
        {
            // With no predicate, every item counts as in the filter.
            return IsInFilterFunc == null || IsInFilterFunc(viewModel);
        }

        protected virtual string GetFilterString(ICollection<SectionFieldBase> fields)
        {
            // Non-blank values are joined with "|", so the values "Open", "", "12" give "Open|12".
            // A blank result means no filter is set.
            return string.Join("|", fields.Select(item => item.GetFilterValue()).Where(item => !string.IsNullOrWhiteSpace(item)));
        }

        public void ApplyFilter(bool force = false)
        {
            // Requires EnsureFilterViewModel to have created FilterViewModel first.
            if (FilterViewModel.SectionFields == null)
                return;

            // ToDictionary throws if two filter fields share a DisplayName.
            var allFilterSectionFields = FilterViewModel.SectionFields.Flatten().Where(item => !string.IsNullOrWhiteSpace(item.Field?.DisplayName)).ToDictionary(item => item.Field.DisplayName);

            var filterString = GetFilterString(allFilterSectionFields.Values);

            IsFiltered = !string.IsNullOrWhiteSpace(filterString);

            bool updated = false;

            // Per-item notifications are suppressed inside this scope, and the single NotifyReset
            // afterwards announces the change in one step.
            using ( ObservableBase.SuppressOnPropertyChanged() )
            {
                if (IsFiltered)
                {
                    if ((filterString ?? string.Empty) != (_appliedFilterString ?? string.Empty) || force)
                    {
                        IsInFilterFunc = CreateFilter(allFilterSectionFields);

                        // Visibility is decided by Id. Items that share an Id, including items
                        // without a TemplatedItem, which count as 0, are therefore shown or hidden
                        // together.
                        var matchingItems = new HashSet<int>(Items.Where(item => IsInFilterFunc(item)).Select(item => {
                            return item.TemplatedItem?.Id ?? 0;
                        }));

                        Items.ToList().ForEach(item => {
                            item.IsVisible = matchingItems.Contains(item.TemplatedItem?.Id ?? 0);
                        });

                        CurrentFilter = allFilterSectionFields.Select(item => new { key = item.Key, value = item.Value.GetFilterValue() })
                                                              .Where(item => !string.IsNullOrWhiteSpace(item.value))
                                                              .ToDictionary(item => item.key, item => item.value);

                        _appliedFilterString = filterString;

                        PersistFilter();

                        updated = true;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(_appliedFilterString))
                {
                    CurrentFilter = null;
                    IsInFilterFunc = null;
                    _appliedFilterString = null;

                    PersistFilter();

                    Items.ToList().ForEach(item => {
                        item.IsVisible = true;
                    });

                    updated = true;
                }
            }

            if (updated)
                Items.NotifyReset();
        }

        public void Filter()
        {
            EnsureFilterViewModel();

            // Opens the filter as a modal; edits reach ApplyFilter through the FilterChanged
            // subscription.
            _app.ShowModal(FilterViewModel, true);
        }

        /// <summary>
        /// The template field and its form field are linked through field.Id. The given value
        /// becomes the initial form value.
        /// </summary>
        protected TemplateSectionField CreateFilterField(TemplateSection section, FormSection formSection, string name, string value, FieldBase.ControlTypes controlType = FieldBase.ControlTypes.CT_TEXT_FIELD)
        {
            var field = new TemplateSectionField()
            {
                DisplayName = name,
                ControlType = controlType,
                FieldType = FieldBase.FieldTypes.METRO_FILTER,
            };
            section.Fields.Add(field);
            formSection.Fields.Add(new FormSectionField() {
                FieldId = field.Id,
                Value = value
            });

            return field;
        }

        protected virtual void PersistFilter()
        {
            // Stored under the container and the runtime type, so each subclass keeps its own
            // filter.
            ItemFilter.SetFilterForViewModel(ProjectStateContainer, GetType(), CurrentFilter);
        }

        protected virtual void LoadPersistedFilter()
        {
            CurrentFilter = ItemFilter.GetFilterForViewModel(ProjectStateContainer, GetType());
        }

        /// <summary>
        /// Updates only the stored filter and the form values. Item visibility changes on the next
        /// ApplyFilter.
        /// </summary>
        public virtual void UpdateFilter(Dictionary<string, string> filter)
        {
            CurrentFilter = filter;

            PersistFilter();

            ApplyFilterToFilterViewModel(CurrentFilter);
        }

        public virtual void ApplyFilterToFilterViewModel(Dictionary<string, string> filter)
        {
            // Does nothing until EnsureFilterViewModel has built the template and form.
            if (_filterTemplate != null && _filterForm != null)
            {
                var filterTemplateSection = _filterTemplate.Sections.Values.First(item => item.Name.Contains("Filter"));
                var formSection = _filterForm.Sections.Values.First(item => item.SectionId == filterTemplateSection.Id);

                var items = filterTemplateSection.Fields.Values.ToDictionary(item => item.DisplayName);
                var lup2 = formSection.Fields.Values.ToLookup(item => item.FieldId);

                items.ToList().ForEach(item =>
                {
                    // Every form field is cleared first, so keys missing from the filter end up
                    // empty. Each template field needs a matching form field.
                    lup2[item.Value.Id].FirstOrDefault().Clear();
                });

                // CurrentFilter comes from persistence
                if (filter != null)
                {
                    foreach (var keyValuePair in items.Where(item => filter.ContainsKey(item.Key)).ToList())
                    {
                        var formSectionField = lup2[keyValuePair.Value.Id].FirstOrDefault();
                        var value = filter[keyValuePair.Key];

                        if (formSectionField != null)
                        {
                            // Multi-select lists, people pickers and date ranges keep the raw
                            // string. Other types parse comma-separated integers into ValueIds and
                            // drop parts that are not numbers, so "3, x, 7" becomes [3, 7].
                            if (keyValuePair.Value.ControlType == FieldBase.ControlTypes.CT_LIST_MULTI || keyValuePair.Value.ControlType == FieldBase.ControlTypes.PeoplePicker || keyValuePair.Value.ControlType == FieldBase.ControlTypes.METRO_DATE_RANGE)
                                formSectionField.Value = value;
                            else
                                formSectionField.ValueIds = value.SplitAndTrim(',').Select(item => item.ToInt32()).Where(item => item.HasValue).Select(item => item.Value).ToList();
                        }
                    }
                }

                FilterViewModel?.FilterSectionFields?.ForEach(item => item.Reset());
            }
        }

#region Disposable

        protected override void InternalDispose(bool fromDestructor)
        {
            // Child view models are disposed along with the list.
            Items?.ForEach(item => (item as ViewModelBase)?.Dispose(fromDestructor));
        }

#endregion

#region WaitForSync

        /// <summary>
        /// Completes at once if the item has no unsubmitted transactions. Otherwise it registers
        /// its Id, a completion source and the predicate in a per-type list shared through
        /// WaitForSyncAdapater. CheckForItemsWaitingForSync completes the entry after a later
        /// UpdateItems.
        /// </summary>
        public static Task<TViewModel> WaitForSync(TViewModel viewModel, Func<TViewModel, bool> predicate = null)
        {
            if (viewModel.TemplatedItem.UnsubmittedTransactionIds.Count == 0)
            {
                return Task.FromResult(viewModel);
            }

            var waitForSync = WaitForSyncAdapater.GetWaitForSync(viewModel.GetType());
            lock (waitForSync)
            {
                var tcs = new TaskCompletionSource<object>();
                waitForSync.Add(Tuple.Create(viewModel.TemplatedItem.Id, tcs, new Func<object, bool>((obj) => predicate == null || predicate(obj as TViewModel))));
                return tcs.Task.ContinueWith(task => task.Result as TViewModel);
            }
        }

        protected virtual void CheckForItemsWaitingForSync()
        {
            if (!IsDisposed)
            {
                var type = typeof(TViewModel);

                var waitForSync = WaitForSyncAdapater.GetWaitForSync(type);
                lock (waitForSync)
                {
                    foreach (var unlock in waitForSync.ToList())
                    {
                        int itemId = unlock.Item1;
                        var tcs = unlock.Item2;

                        // A waiter registered with an UnsubmittedId still finds its item through
                        // the second lookup.
                        var viewModel = Items.FirstOrDefault(item => item.TemplatedItem.Id == itemId) ?? Items.FirstOrDefault(item => item.TemplatedItem.UnsubmittedId == itemId);
                        // A waiter is released only when the item has no unsubmitted transactions
                        // left and its predicate accepts the item.
                        if (viewModel != null && viewModel.TemplatedItem.UnsubmittedTransactionIds.Count == 0 && unlock.Item3(viewModel))
                        {
                            // Removing the entry is allowed because the loop walks a copy of the
                            // list.
                            waitForSync.Remove(unlock);

                            // The result is set on the thread pool, so continuations do not run
                            // while the lock is held.
                            Task.Run( () => { return tcs.TrySetResult(viewModel); } );
                        }
                    }
                }
            }
        }

#endregion
    }
}

/*
 * Offers work breakdown structure items as hierarchical options of a list form field and turns the
 * selection into a WbsValue for display, JSON storage, filter strings and formula output. Items
 * load lazily, either for the current project or, when the project inherits items, for every
 * project under a synthetic negative-id root per project. In filter mode the field is
 * multi-select, and the items are narrowed to ids stored as JSON in the field details, with
 * missing hierarchy interpolated. Each loaded project container gets a change handler. When a sync
 * ends with a different item count than was recorded at load, the handler drops the cached items
 * and options.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using LorneRo.Shared.ViewModel.Values;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.ViewModel
{
	public class WorkBreakdownStructureSectionField: ListSectionField
	{
		/// <summary>
		/// Cached items; null means the next WbsItems read rebuilds them, which is how Reset and
		/// ProjectWBSCountChanged force a reload.
		/// </summary>
		private List<WorkBreakdownStructureItem> _wbsItems;
		public List<WorkBreakdownStructureItem> WbsItems => _wbsItems = _wbsItems ?? GetWbsItems();

		/// <summary>
		/// Reads filter selections from the JSON in Field.Details; non-filter fields, a null result
		/// and malformed JSON all give an empty list rather than throwing.
		/// </summary>
		public List<WbsFilterValue> GetFilterListValues()
		{
			if (!IsForFilter)
			{
				return new List<WbsFilterValue>();
			}

			try
			{
				return JsonConvert.DeserializeObject<List<WbsFilterValue>>(Field.Details) ?? new List<WbsFilterValue>();
			}
			catch (JsonException)
			{
				return new List<WbsFilterValue>();
			}
		}

		/// <summary>
		/// False whenever the container or its project is null, not only when inheritance is off.
		/// </summary>
		public bool AllowAllProjects => ProjectStateContainer?.Project?.InheritWbsItems == true;

		public override bool FieldHasValue()
		{
			// A stored JSON value with any non-whitespace text counts as a value even if the base
			// check finds none.
			return base.FieldHasValue() || !string.IsNullOrWhiteSpace(FormField.JsonValue);
		}

		public override string DisplayValue
		{
			get
			{
				// Multi-select joins option texts with commas and no spaces; single-select shows
				// the full path, which is null when nothing resolves.
				return FieldOptions.MultiSelect
					? string.Join(",", FieldOptions.SelectedItems.Select(item => item.Text))
					: WbsValue?.FullPath;
			}
		}

		protected override void SetTypedValue(string value)
		{
			base.SetTypedValue(value);
			// Passing false stops the fallback to the old form field value, so clearing the
			// selection stores an empty string instead of the stale JSON.
			if (!FieldOptions.MultiSelect)
			{
				FormField.JsonValue = GetWbsValue(false)?.AsJson() ?? string.Empty;
			}

			// Makes bindings re-read Commands, so the Clear command's enabled state follows the
			// new value.
			OnPropertyChanged(nameof(Commands));
		}

		public override void Clear()
		{
			// Only deselects options; stored form field values are left to whatever reacts to the
			// selection change.
			FieldOptions.SelectedItems.ForEach(o => o.IsSelected = false);
		}

		/// <summary>
		/// Item count per project id, recorded at load time and compared after a sync to detect
		/// added or removed items.
		/// </summary>
		private Dictionary<int, int> _wbsItemCountForProject = new Dictionary<int, int>(); // project id => wbs item count (for detection of changes)

		public Dictionary<string, ICommand> _commands;
		public Dictionary<string, ICommand> Commands
		{
			get
			{
				// The dictionary is built once, but each read returns a copy, so callers cannot
				// alter the cached set.
				_commands = _commands ?? SetupCommands();
				return new Dictionary<string, ICommand>(_commands);
			}
		}

		protected Dictionary<string, ICommand> SetupCommands()
		{
			var commands = new Dictionary<string, ICommand>();
			var app = Container.Get<IApp>();

			// Evaluated on every CanExecute check, so permission changes after setup are
			// respected.
			Func<bool> hasWrite = () => ProjectStateContainer.GetPermissionLevelForUser(app.CurrentUser) >= PermissionLevel.CreateRecords;

			// Enabled only for users at CreateRecords level or above while the field has a value.
			commands["Clear"] = new DelegateCommand(() => hasWrite() && HasValue, () => Clear()) { Label = "Clear" };

			return commands;
		}

		protected override SectionFieldOptions CreateOptions()
		{
			// Comma-separated selected ids from Value and list ids from ValueIds are both handed
			// to SetOptions to mark the initial selection.
			var selectedIds = FormField.Value.SplitAndTrim(',');
			var selectedListIds = FormField.ValueIds.Select(item => item.ToString()).ToList();
			// Filter mode allows several selections and lets non-real items such as project roots
			// be picked.
			var opts = new SectionFieldOptions(this)
			{
				MultiSelect = IsForFilter,
				AllowNonRealItemSelection = IsForFilter,
				SupportsHierarchy = true,
				IsRoot = IsRoot,
				GetChildren = option => GetChildren(option, WorkBreakdownStructureItem.IsDirectlyUnderHierarchy),
				GetChildrenDeep = option => GetChildren(option, WorkBreakdownStructureItem.IsUnderHierarchy)
			};

			// Project root options are kept only when a project state container is present.
			opts.SetOptions(
				WbsItems
				.Select(CreateWorkBreakdownStructureItemOption)
				.Where(o => ProjectStateContainer != null || (o.Tag as WorkBreakdownStructureItem)?.IsProjectRoot != true)
				.Select(o => (SectionFieldOption)o)
				.ToList(),
				selectedIds,
				selectedListIds
			);
			return opts;
		}

		protected List<WorkBreakdownStructureItem> GetWbsItems()
		{
			if (!AllowAllProjects)
			{
				return GetWbsItemsForProject(ProjectStateContainer.Project);
			}

			var combinedResult = new List<WorkBreakdownStructureItem>();
			foreach (var project in GetProjects())
			{
				var projectItems = GetWbsItemsForProject(project);
				// In filter mode, projects left with no matching items are omitted entirely, so no
				// empty root appears.
				if (IsForFilter && projectItems.Count == 0)
				{
					continue;
				}

				// create root
				var rootId = (projectItems.Count == 0 ? 0 : projectItems.Min(w => w.Id));
				rootId = rootId < 0 ? rootId - 1 : -1; // negativity * 1000 = nice
				rootId *= project.Id * 1000;
				projectItems.AddNewRoot(new WorkBreakdownStructureItem { Id = rootId, ProjectId = project.Id, Order = project.JobNumber, Number = project.JobNumber, Name = project.Name });

				combinedResult.AddRange(projectItems);
			}
			return combinedResult;
		}

		protected List<WorkBreakdownStructureItem> GetWbsItemsForProject(Project project)
		{
			// Reuses the current container for its own project and fetches one for any other
			// project.
			var psc = ProjectStateContainer.Project.Id == project.Id ? ProjectStateContainer : ProjectStateContainer.GetForProject(project);
			var result = psc.GetWorkBreakdownStructureItems().Select(w => w.Clone()).OrderBy(item => item.Order).ToList();

			_wbsItemCountForProject = _wbsItemCountForProject ?? new Dictionary<int, int>();
			// Recorded before filter placeholders are added, so it matches the count the container
			// itself reports in the change handler.
			_wbsItemCountForProject[project.Id] = result.Count;

			if (IsForFilter)
			{
				// might be nice to limit the filter values to current number of items, or maybe do a serverside lookup to name the hierarchy
				var filterValues = GetFilterListValues();

				// A project with no items but with filter entries gets placeholder items built
				// from those entries, with empty names and an order derived from the number.
				if ((result.Count == 0) && (filterValues.Count(v => v.ProjectId == project.Id) > 0))
				{
					// project is empty, but it has some filter values, so add them
					var filterWbsItems = filterValues.Where(v => v.ProjectId == project.Id && !string.IsNullOrEmpty(v.Number))
													 .Select(v => new WorkBreakdownStructureItem { Id = v.Id, ProjectId = v.ProjectId ?? -1, Number = v.Number, Name = "", Order = WorkBreakdownStructureItem.GetOrderFromItemNumber(v.Number) });
					result.AddRange(filterWbsItems);
				}

				var initialResult = new List<WorkBreakdownStructureItem>(result);
				var itemIdFilter = filterValues.Select(v => v.Id).ToList();
				// Keeps only items whose ids appear in the filter; the unfiltered list is passed
				// to the interpolation alongside the kept items.
				result = result.Where(item => itemIdFilter.Contains(item.Id)).ToList();
				result = WorkBreakdownStructureItem.InterpolateMissingHierarchy(result, initialResult);

			}
			else
			{
				result = WorkBreakdownStructureItem.InterpolateMissingHierarchy(result);
			}

			// Removing before adding keeps a single subscription when the same container is loaded
			// repeatedly.
			psc.PropertyChanged -= ProjectStateContainer_PropertyChanged;
			psc.PropertyChanged += ProjectStateContainer_PropertyChanged;
			return result;
		}

		private void ProjectStateContainer_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			(sender as ProjectStateContainer).With(psc =>
			{
				_wbsItemCountForProject?.With(d =>
				{
					// Reacts only when IsSyncing turns false, that is, after a sync completes.
					if (e.PropertyName == nameof(psc.IsSyncing) && !psc.IsSyncing)
					{
						// check if wbs item total changed - for this option to work StateContainer.GetWorkBreakdownStructureItems / GetProjects must not perform insert/delete when not syncing 
						var p = psc.Project;
						// A project with no recorded count is treated as having had zero items.
						var oldCount = d.ContainsKey(p.Id) ? d[p.Id] : 0;
						var newCount = psc.GetWorkBreakdownStructureItems().Count;
						if (oldCount != newCount)
						{
							ProjectWBSCountChanged(p);
						}
					}
				});
			});
		}

		private void ProjectWBSCountChanged(Project p)
		{
			// Both caches are cleared together, so options and items are rebuilt from fresh data.
			_fieldOptions = null;
			_wbsItems = null;
		}

		protected List<Project> GetProjects()
		{
			// Job number order here also fixes the order of project groups in the combined item
			// list.
			return ProjectStateContainer.CoreStateContainer.GetProjects().OrderBy(p => p.JobNumber).ToList();
		}

		private List<ProjectSelectItem> _projectSelectItems;
		/// <summary>
		/// Built once and cached. The setting subscription below is registered only on this first
		/// build and is disposed with the root view model.
		/// </summary>
		protected List<ProjectSelectItem> GetProjectSelectItems()
		{
			if (_projectSelectItems != null)
			{
				return _projectSelectItems;
			}

			var serverApi = ProjectStateContainer.ServerApi;
			var csc = ProjectStateContainer.CoreStateContainer;
			int[] subscribedProjectIds = App.GetSubscribedProjectsForServer(serverApi).Select(item => item.ProjectId).ToArray();
			var mainShellVm = App.ActiveRootFrame as ShellViewModel;
			ProjectSelectViewModel projSelectViewModel = mainShellVm.MainMenu.FirstOrDefault(item => item.Dialog is ProjectSelectViewModel)?.Dialog as ProjectSelectViewModel;

			// Union of the user's projects and subscribed projects, de-duplicated, keeping only
			// active or subscribed entries.
			_projectSelectItems = csc.GetProjectsForUser(App.CurrentUser).Union(csc.GetProjects().Where(item => subscribedProjectIds.Contains(item.Id))).Distinct()
				.Select(project =>  ProjectStateContainer.GetForProject(project))
				.Select(psc => new ProjectSelectItem(projSelectViewModel, App, psc, mainShellVm) {
					IsSubscribed = subscribedProjectIds.Contains(psc.Project.Id)
				})
				.Where(item => item.IsActive || item.IsSubscribed)
				.ToList();

			// handle changes - (mainly subscribe when copied down to device)
			Observable.FromEvent<EventHandler<AppSetting>, AppSetting>(
				handler => (s, e) => handler(e),
				handler => ((ISettingsProvider)App).SettingUpdated += handler,
				handler => ((ISettingsProvider)App).SettingUpdated -= handler)
			 .Where(args => args == AppSetting.ProjectPickerIncludeSubscribedAll)
			 .ObserveOn(App.SynchronizationContext)
			 .Subscribe(args => {
				// Runs on the app's synchronization context, because it updates item properties.
				UpdateProjectSelectItems();
			}).DisposeWith(Root.ViewModel);

			return _projectSelectItems;
		}

		protected void UpdateProjectSelectItems()
		{
			int[] subscribedProjectIds = App.GetSubscribedProjectsForServer(ProjectStateContainer.ServerApi).Select(item => item.ProjectId).ToArray();
			// Refreshes subscription flags only; no items are added or removed.
			_projectSelectItems?.ForEach(item => item.IsSubscribed = subscribedProjectIds.Contains(item.ProjectStateContainer.Project.Id)); // update sub status
		}

		protected override SectionFieldOptions PrepareOptions(SectionFieldOptions options)
		{
			// Options are returned as created, without any base-class preparation.
			return options;
		}

		protected bool IsRoot(SectionFieldOption option)
		{
			// An item is a root when its Order has no "|": "3" is a root, "3|1" is not.
			return !((WorkBreakdownStructureItem)(option).Tag).Order.Contains("|");
		}

		protected IEnumerable<SectionFieldOption> GetChildren(SectionFieldOption option, Func<WorkBreakdownStructureItem, WorkBreakdownStructureItem, bool> hierarchyCheck)
		{
			var wbsItem = (WorkBreakdownStructureItem)option.Tag;
			// Scans every option on each call, passing the parent first to the hierarchy
			// predicate.
			return FieldOptions.Where(item => hierarchyCheck(wbsItem, (WorkBreakdownStructureItem)item.Tag));
		}

		SectionFieldOptionWBS CreateWorkBreakdownStructureItemOption(WorkBreakdownStructureItem wbsItem)
		{
			// Only project roots are linked to a project select item, matched by project id.
			if (wbsItem.IsProjectRoot) {
				return new SectionFieldOptionWBS {
					Id = wbsItem.Id.ToString(),
					Tag = wbsItem,
					Text = wbsItem.Display,
					IsRealItem = wbsItem.Id >= 0,
					ProjectSelectItem = GetProjectSelectItems().FirstOrDefault(p => (p.ProjectStateContainer.Project).Id == wbsItem.ProjectId)
				};
			}
			else {
				return new SectionFieldOptionWBS {
					Id = wbsItem.Id.ToString(),
					Tag = wbsItem,
					Text = wbsItem.Display,
					IsRealItem = wbsItem.Id >= 0
				};
			}
		}

		public override void Reset()
		{
			_wbsItems = null;
			base.Reset();
		}

		public List<int> GetSelectedIds()
		{
			// With hierarchy support, each selection expands to its deep children. Non-real
			// options, such as negative-id roots, are dropped, and the remaining ids are parsed
			// back to integers.
			return ApeConstants.WbsPickerSupportsHierarchy
				? FieldOptions.SelectedItems.SelectMany(item => FieldOptions.GetChildrenDeep(item)).Where(item => item.IsRealItem).Select(item => Convert.ToInt32(item.Id)).ToList()
				: FieldOptions.SelectedItems.Where(item => item.IsRealItem).Select(item => Convert.ToInt32(item.Id)).ToList();

		}

		public override string GetFilterValue()
		{
			// Selected ids 4 and 9 give "4,9"; no selection gives an empty string.
			return string.Join(",", GetSelectedIds());
		}

		public WbsValue WbsValue => GetWbsValue();

		public WbsValue GetWbsValue(bool fallbackToFormField = true)
		{
			var selectedItem = FieldOptions.SelectedItem;

			var result = WbsValue.FromOption(selectedItem);
			// The form field is consulted only when no option is selected.
			if (fallbackToFormField && result == null)
			{
				result = WbsValue.FromFormField(FormField);
			}

			// In all-projects mode, the value takes the selected item's project and its number
			// without the project prefix.
			if ((AllowAllProjects) && (result != null))
			{
				// since no idea what onscreen item is used, we will just look it up by JobNumber from numbery which will mean its the first project that has the same item number
				var wbs = (selectedItem?.Tag as WorkBreakdownStructureItem);
				var project = ProjectStateContainer.CoreStateContainer.Projects.GetById(wbs?.ProjectId);

				if (project != null)
				{
					result.ApplyProject(project);
				}

				if (wbs != null)
				{
					result.Number = wbs.NumberWithoutProject;
				}
			}

			return result;
		}

		public override FormulaResult GenerateFormulaResult(string prop)
		{
			var val = WbsValue;

			// Unknown property names fall through to the number. For "number_name", Number "1.2"
			// and Name "Site" give "1.2 Site", while a null value trims to an empty string.
			switch (prop)
			{
				case "name":
					return FormulaResult.TextValue(val?.Name);
				case "number_name":
					return FormulaResult.TextValue((val?.Number + " " + val?.Name).Trim());
				case "path":
					return FormulaResult.TextValue(val?.FullPath);
			}

			return FormulaResult.TextValue(val?.Number);
		}
	}
}

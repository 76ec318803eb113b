/*
 * Lists a project's actions, builds a filter form for them, and turns the user's filter choices
 * into both a row predicate and a stored punch-list filter. CreateFilter writes each selection
 * into the shared PunchListFilter field. CreatePunchList later clones that field into a new
 * PunchList, so a punch list reflects whatever selections were last passed to CreateFilter.
 * Creating a punch list opens a modal form whose own command commits a NEW_REPORT transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Enum = System.Enum;
using Task = System.Threading.Tasks.Task;

namespace LorneRo.Shared.ViewModel
{
    public class ProjectActionsViewModel : ProjectTemplatedItemsViewModelBase<ApeAction, ProjectActionViewModel>
    {
        /// <summary>
        /// Set only by the CanExecuteChanged handler, as the OR of four commands. It stays false
        /// until one of those commands raises the event.
        /// </summary>
        public bool CanCreateOrPunchList { get; protected set; }

        /// <summary>
        /// Filled field by field in CreateFilter and cloned into each submitted punch list, so
        /// later filter changes do not alter one already sent. Its Statuses are stored as ints,
        /// while the predicate compares status strings.
        /// </summary>
        private PunchListFilter PunchListFilter = new PunchListFilter();

        public ProjectActionsViewModel(IApp app, IProjectStateContainer projectStateContainer) : base(app, projectStateContainer)
        {
            #region Command
            {
                // True only when this project's subscription on the current server exists and has
                // SyncCompleted set; a missing subscription gives null and so false.
                var isSynced = new Func<bool>(() => _app.GetSubscribedProjectsForServer(ProjectStateContainer.ServerApi).FirstOrDefault(item => item.ProjectId == ProjectStateContainer.Project.Id)?.SyncCompleted ?? false);
                // Write access needs a completed sync as well as a permission level of at least
                // CreateRecords.
                var hasWrite = new Func<bool>(() => isSynced() && ProjectStateContainer.GetPermissionLevelForUser(_app.CurrentUser) >= PermissionLevel.CreateRecords);

                var isStandardUser = new Func<bool>(() => _app.CurrentUser.UserType == UserType.Standard);

                // The action is empty; the command exists for its CanExecute, which feeds
                // CanCreateOrPunchList.
                Commands["PunchLists"] = new DelegateCommand(() => isStandardUser(), () => { /*unusued*/ });
                Commands["CreatePunchList"] = new DelegateCommand(() => isStandardUser() && hasWrite(), () => CreatePunchList());
                Commands["ViewPunchLists"] = new DelegateCommand(() => isStandardUser(), () => ViewPunchLists());
            }
            #endregion

            // "Create" is defined by the base class; subscribing to it here as well keeps the
            // combined flag current when any of the four commands changes.
            base.Commands["Create"].CanExecuteChanged += ProjectActionsViewModel_CanExecuteChanged;
            base.Commands["PunchLists"].CanExecuteChanged += ProjectActionsViewModel_CanExecuteChanged;
            base.Commands["CreatePunchList"].CanExecuteChanged += ProjectActionsViewModel_CanExecuteChanged;
            base.Commands["ViewPunchLists"].CanExecuteChanged += ProjectActionsViewModel_CanExecuteChanged;
        }

        void ProjectActionsViewModel_CanExecuteChanged(object sender, EventArgs e)
        {
            // True if at least one of the four commands can run; each change event re-evaluates
            // all four.
            CanCreateOrPunchList = 
                base.Commands["Create"].CanExecute(null) ||
                base.Commands["PunchLists"].CanExecute(null) ||
                base.Commands["CreatePunchList"].CanExecute(null) ||
                base.Commands["ViewPunchLists"].CanExecute(null);

            OnPropertyChanged("CanCreateOrPunchList");
        }

        protected override bool IsTemplateAllowed(Template template)
        {
            return template.TemplateType == TemplateType.ACTION;
        }

        protected override SortedObservableCollection<ProjectActionViewModel> CreateItemsContainer()
        {
            // Sorting is descending at every level, so items with no SequenceNumber become
            // Int32.MaxValue and come first. Ties fall to DateRaised, then ClientCreatedAt, then
            // Id, newest or largest first.
            return new SortedObservableCollection<ProjectActionViewModel>()
                .SortByDesc(item => item.TemplatedItem.SequenceNumber ?? Int32.MaxValue)
                .ThenByDesc(item => item.TemplatedItem.DateRaised)
                .ThenByDesc(item => item.TemplatedItem.ClientCreatedAt)
                .ThenByDesc(item => item.TemplatedItem.Id);
        }

        public override List<ApeAction> GetEntities()
        {
            return ProjectStateContainer.GetActions();
        }

        public override ProjectActionViewModel CreateViewModelFromEntity(ApeAction entity)
        {
            return new ProjectActionViewModel(_app, ProjectStateContainer)
            {
                Template = ProjectStateContainer.CoreStateContainer.Templates.GetById(entity.TemplateId),
                TemplatedItem = entity
            };
        }

        public override void CreateFromTemplate(Template template)
        {
            _app.NavigateShellFrameDrillDown(new ProjectActionViewModel(_app, ProjectStateContainer) { Template = template, ReadOnly = false });
        }

        protected override void AddFilterFields(Template filterTemplate, Form filterForm)
        {
            // The field names given below ("Template", "Type", "WBS Item", and so on) are the keys
            // CreateFilter reads back, so they must match exactly.
            var actionFilterSection = new TemplateSection { Name = "Action Filter" };
            filterTemplate.Sections.Add(actionFilterSection);
            
            var actionFilterFormSection = new FormSection { SectionId = actionFilterSection.Id };
            filterForm.Sections.Add(actionFilterFormSection);

            var templateStringFilterField = CreateFilterField(actionFilterSection, actionFilterFormSection, "Template", "", FieldBase.ControlTypes.METRO_TEMPLATE);
            // Details is a comma-separated list of distinct values taken from the items currently
            // loaded. For example, draft template ids 4, 4 and 7 give "4,7", and items with no
            // DraftTemplateId are skipped.
            templateStringFilterField.Details = String.Join(",", Items.Select(item => item.Template.DraftTemplateId).Where(item => item.HasValue).Distinct());

            var actionTypeStringFilterField = CreateFilterField(actionFilterSection, actionFilterFormSection, "Type", "", FieldBase.ControlTypes.CT_LIST_MULTI);
            actionTypeStringFilterField.Details = String.Join(",", Items.Select(item => item.TemplatedItem.ActionType).Distinct());

            var wbsFilterField = CreateFilterField(actionFilterSection, actionFilterFormSection, "WBS Item", "", FieldBase.ControlTypes.CT_WBS_ITEM);
            wbsFilterField.Details = GetWbsFilterDataString();

            var companyFilterField = CreateFilterField(actionFilterSection, actionFilterFormSection, "Company", "", FieldBase.ControlTypes.CT_COMPANY);
            companyFilterField.Details = String.Join(",", Items.Select(item => (int?)item.TemplatedItem.CompanyId).Where(item => item.HasValue).Distinct());

            var ownerFilterField = CreateFilterField(actionFilterSection, actionFilterFormSection, "Owner", "", FieldBase.ControlTypes.CT_USER);
            ownerFilterField.Details = String.Join(",", Items.Select(item => item.TemplatedItem.OwnedByUserId).Distinct());

            var statusStringFilterField = CreateFilterField(actionFilterSection, actionFilterFormSection, "Status", "", FieldBase.ControlTypes.CT_LIST_MULTI);
            statusStringFilterField.Details = String.Join(",", Items.Select(item => item.Status).Distinct());


            var dateFilterField = CreateFilterField(actionFilterSection, actionFilterFormSection, "Date", "", FieldBase.ControlTypes.METRO_DATE_RANGE);

            var searchSection = new TemplateSection { Name = "Action Search" };
            filterTemplate.Sections.Add(searchSection);

            var searchFormSection = new FormSection { SectionId = searchSection.Id };
            filterForm.Sections.Add(searchFormSection);

            CreateFilterField(searchSection, searchFormSection, "Search", "", FieldBase.ControlTypes.CT_TEXT_FIELD);
        }

        protected override Func<ProjectActionViewModel, bool> CreateFilter(Dictionary<string, SectionFieldBase> fields)
        {
            // Each cast assumes the field AddFilterFields created under that name. A missing key
            // throws KeyNotFoundException and a different field type throws InvalidCastException.
            var templateFilterSectionField = (TemplateSelectionSectionField)fields["Template"];
            // The chained assignment stores the same list in PunchListFilter and in the local that
            // the returned predicate captures.
            var templateIds = PunchListFilter.DraftTemplateIds = templateFilterSectionField.FieldOptions.Where(item => item.IsSelected).Select(item => Convert.ToInt32(item.Id)).ToList();

            var typeFilterSectionField = (ListSectionField)fields["Type"];
            var types = PunchListFilter.Types = typeFilterSectionField.FieldOptions.Where(item => item.IsSelected).Select(item => item.Id).ToList();

            var wbsFilterSectionField = (WorkBreakdownStructureSectionField)fields["WBS Item"];
            var wbsIds = PunchListFilter.WbsItemIds = wbsFilterSectionField.GetSelectedIds();

            var companyFilterSectionField = (CompanySectionField)fields["Company"];
            var companyIds = PunchListFilter.CompanyIds = companyFilterSectionField.FieldOptions.Where(item => item.IsSelected).Select(item => Convert.ToInt32(item.Id)).ToList();

            var ownerFilterSectionField = (UserSectionField)fields["Owner"];
            var ownerIds = PunchListFilter.OwnerIds = ownerFilterSectionField.FieldOptions.Where(item => item.IsSelected).Select(item => Convert.ToInt32(item.Id)).ToList();

            var statusFilterSectionField = (ListSectionField)fields["Status"];
            // Statuses stay as strings here for the predicate; they are converted to ints for
            // PunchListFilter further down.
            var statuses = statusFilterSectionField.FieldOptions.Where(item => item.IsSelected).Select(item => item.Id).ToList();

            var dateFilterSectionField = (DateRangeSectionField)fields["Date"];
            var fromDate = dateFilterSectionField.FromTypedValue;
            var toDate = dateFilterSectionField.ToTypedValue;

            PunchListFilter.SetDateRange(fromDate, toDate);

            // A status string may be either the enum member name or its display string, so both
            // are indexed. A lookup yields an empty sequence for an unknown key, so FirstOrDefault
            // gives null and the chain falls through.
            var enumLookup1 = Enum.GetValues(typeof(ApeActionStatus)).OfType<ApeActionStatus>().ToLookup(item => Enum.GetName(typeof(ApeActionStatus), item), item => (ApeActionStatus?)item);
            var enumLookup2 = Enum.GetValues(typeof (ApeActionStatus)).OfType<ApeActionStatus>().ToLookup(item => item.ToDisplayString(), item => (ApeActionStatus?)item);

            //Convert string status to int status
            PunchListFilter.Statuses = statuses.Select(item => (int)(enumLookup1[item].FirstOrDefault() ?? enumLookup2[item].FirstOrDefault() ?? ApeActionStatus.Draft)).ToList();

            var searchSectionField = (StringSectionField)fields["Search"];
            var searchString = searchSectionField.TypedValue; 

            // Whitespace-only search text is stored as "". The predicate below still receives the
            // raw searchString.
            PunchListFilter.SearchText = String.IsNullOrWhiteSpace(searchString) ? "" : searchString;

            // A criterion with nothing selected is skipped. Null ids are compared as 0, so they
            // match only if 0 was selected.
            return item =>
            {
                if (templateIds.Count > 0 && !templateIds.Contains(item.Template.DraftTemplateId ?? 0))
                    return false;

                if (types.Count > 0 && !types.Contains(item.TemplatedItem.ActionType))
                    return false;

                if (wbsIds.Count > 0 && !wbsIds.Contains(item.TemplatedItem.WbsItemId ?? 0))
                    return false;

                if (companyIds.Count > 0 && !companyIds.Contains((int?)item.TemplatedItem.CompanyId ?? 0))
                    return false;
                
                if (ownerIds.Count > 0 && !ownerIds.Contains(item.TemplatedItem.OwnedByUserId))
                    return false;
                
                if (statuses.Count > 0 && !statuses.Contains(item.Status))
                    return false;

                // Dates are compared on the calendar day of DateRaised in display time, and both
                // ends are inclusive. A range from 3 June to 3 June keeps every item raised that
                // day.
                if (fromDate.HasValue && item.TemplatedItem.DateRaised.ToDisplayTime().Date < fromDate.Value.Date)
                    return false;
                if (toDate.HasValue && item.TemplatedItem.DateRaised.ToDisplayTime().Date > toDate.Value.Date)
                    return false;

                // Items that pass every list and date check are finally decided by the base
                // SearchFilter, using the action type as extra text.
                return SearchFilter(item, searchString, item.TemplatedItem.ActionType);
            };
        }

        public void CreatePunchList()
        {
            // Only items with IsVisible set and a status other than Draft count, so a filter that
            // leaves just drafts visible is refused here.
            if (Items.Where(item => item.IsVisible && item.TemplatedItem.Status != ApeActionStatus.Draft).Count() == 0)
            {
                _app.ShowMessage(new AppMessage { Title = "No Items", Text = "Can not create an empty Punch List. Note: Draft items aren't included in a Punch List." });
                return;
            }

            var template = new Template
            {
                Name = "Request punch list"
            };

            // This form exists only to collect a name in the modal and is not stored, hence the
            // placeholder Id of -1.
            var form = new Form
            {
                Id = -1,
                Status = FormStatus.PendingSubmit,
                Type = "CreatePunchList"
            };

            var section = new TemplateSection
            {
                Name = "Request punch list"
            };
            template.Sections.Add(section);

            var formSection = new FormSection { SectionId = section.Id };                 
            form.Sections.Add(formSection);

            // The display name "Name" is the key the modal command uses to read the value back.
            CreateFilterField(section, formSection, "Name", "", FieldBase.ControlTypes.CT_TEXT_FIELD);
            
            var viewModel = new FilterViewModel(_app, ProjectStateContainer)
            {
                Template = template,
                TemplatedItem = form,
                ReadOnly = false,
                SuppressUnsavedChangesOnNavigateAway = true
            };

            // Clearing the commands leaves CreatePunchList as the only command on the modal.
            viewModel.Commands.Clear();
            viewModel.Commands["CreatePunchList"] = new DelegateCommand(() => true, () =>
            {
                // Fields are flattened and indexed by display name. ToDictionary would throw on a
                // duplicate name, and the indexer would throw if "Name" were absent.
                var name = viewModel.SectionFields.Flatten().Where(item => !String.IsNullOrWhiteSpace(item.Field?.DisplayName)).ToDictionary(item => item.Field.DisplayName)["Name"].DisplayValue;

                if (!String.IsNullOrWhiteSpace(name))
                {
                    // Both the report owner and the owner are the current user. Filters is a
                    // clone, so later edits to PunchListFilter do not reach this object.
                    var punchList = new PunchList
                    {
                        ProjectId = ProjectStateContainer.Project.Id,
                        ReportOwnerId = _app.CurrentUser.Id,
                        OwnedByUserId = _app.CurrentUser.Id,
                        ClientCreatedAt = DateTime.Now,
                        ClientUpdatedAt = DateTime.Now,
                        Name = name,
                        Status = PunchListStatus.Pending,
                        Filters = PunchListFilter.Clone<PunchListFilter>()
                    };

                    // The punch list goes into ProjectStateContainer.PunchLists as a NEW_REPORT
                    // transaction under the current user. The modal is dismissed only after the
                    // commit call returns.
                    var transaction = ProjectStateContainer.CreateTransaction<PunchList>(TransactionType.NEW_REPORT, ProjectStateContainer.PunchLists, punchList);
                    ProjectStateContainer.CommitTransaction(_app.CurrentUser, transaction);

                    _app.DismissModal();
                    _app.ShowMessage(new AppMessage { Title = "Punch List Submitted", Text = "Your Punch List will be saved to the Punch List Register once generated by the Server." });
                }
                else
                {
                    // The modal stays open so the user can enter a name and try again.
                    _app.ShowMessage(new AppMessage { Title = "Missing Data", Text = "A name is required to create the Punch List." });
                }

            });           

            _app.ShowModal(viewModel);
        }

        public void ViewPunchLists()
        {
            // Opens the punch-list register as a drill-down page, with the project name in its
            // header.
            _app.NavigateShellFrameDrillDown(new ProjectPunchListsViewModel(_app, ProjectStateContainer) { Header = String.Format("Punch lists - {0}", ProjectStateContainer.Project.Name) });
        }
    }
}

/*
 * Builds the list of project forms the current user may see and adds an approvals mode whose
 * filter strings work alongside the ordinary filter form. GetEntitiesForRegister narrows the forms
 * for users who are not operators, and CreateViewModelFromEntity wraps each Form in a
 * ProjectFormViewModel, held newest first. After each item update, OnAfterUpdateItems recounts the
 * approval items. AddFilterFields offers choices taken from items passing the current
 * ApprovalsFilter, and CreateFilter turns the selections into one predicate that also applies that
 * approvals filter and the search text. ApprovalsFilter is the shared state: it feeds the
 * predicate, the filter string and the choice lists, and while ApprovalsMode is on the filter is
 * not persisted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;

namespace LorneRo.Shared.ViewModel
{
    public class ProjectFormsViewModel : ProjectTemplatedItemsViewModelBase<Form, ProjectFormViewModel>
    {
        #region Properties
        private bool _approvalsMode;
        /// <summary>
        /// Entering the mode clears the normal filter and shows requests as "All" but the approver
        /// view "ToApprove". Leaving it restores the persisted filter and clears the approvals
        /// strings.
        /// </summary>
        public bool ApprovalsMode
        {
            get { return _approvalsMode; }
            set
            {
                if (value == _approvalsMode) return;
                _approvalsMode = value;
                OnPropertyChanged("ApprovalsMode");

                if (_approvalsMode)
                {
                    UpdateFilter(null);
                    // The order matters. Setting the requests filter also sets ApprovalsFilter to
                    // "All", so the next line must follow to leave "ToApprove" active while the
                    // label still reads "My Requests: All".
                    ApprovalsRequestsFilter = "All";
                    ApprovalsFilter = "ToApprove";
                }
                else
                {
                    LoadPersistedFilter();
                    UpdateFilter(CurrentFilter);
                    // This assignment also sets ApprovalsFilter to null.
                    // DoesItemMatchApprovalsFilter then takes its default branch and lets every
                    // item through.
                    ApprovalsRequestsFilter = null;
                }
            }
        }
        private string _approvalFilter;
        /// <summary>
        /// Each change rebuilds the filter view model and reapplies the filter, because both the
        /// choice lists and the predicate depend on this value.
        /// </summary>
        public string ApprovalsFilter
        {
            get { return _approvalFilter; }
            set
            {
                if (value == _approvalFilter) return;
                _approvalFilter = value;
                OnPropertyChanged("ApprovalsFilter");
                // ApprovalRequestsLabel reads ApprovalsRequestsFilter, whose setter always ends by
                // assigning this property, so the label change is raised here when the value
                // changes.
                OnPropertyChanged("ApprovalRequestsLabel");
                EnsureFilterViewModel();
                ApplyFilter();
            }
        }
        private string _approvalRequestsFilter;
        public string ApprovalsRequestsFilter
        {
            get { return _approvalRequestsFilter; }
            set
            {
                // The setter returns early only when the value matches both fields. For example,
                // with requests at "All" and the active filter at "ToApprove", choosing "All"
                // again still passes and switches the active filter back to "All".
                if (value == _approvalRequestsFilter && value == _approvalFilter) return;
                _approvalRequestsFilter = value;
                OnPropertyChanged("ApprovalsRequestsFilter");
                ApprovalsFilter = value;
            }
        }
        private int _approvalsToActionCount;
        public int ApprovalsToActionCount
        {
            get { return _approvalsToActionCount; }
            set
            {
                if (value == _approvalsToActionCount) return;
                _approvalsToActionCount = value;
                OnPropertyChanged("ApprovalsToActionCount");
            }
        }
        private int _approvalsToApproveCount;
        public int ApprovalsToApproveCount
        {
            get { return _approvalsToApproveCount; }
            set
            {
                if (value == _approvalsToApproveCount) return;
                _approvalsToApproveCount = value;
                OnPropertyChanged("ApprovalsToApproveCount");
            }
        }
        private int _approvalsRejectedCount;
        public int ApprovalsRejectedCount
        {
            get { return _approvalsRejectedCount; }
            set
            {
                if (value == _approvalsRejectedCount) return;
                _approvalsRejectedCount = value;
                OnPropertyChanged("ApprovalsRejectedCount");
            }
        }
        public string ApprovalRequestsLabel
        {
            // With a null requests filter this yields "My Requests: " followed by nothing.
            get { return "My Requests: "+ApprovalsRequestsFilter; }
        }
        public bool IsCustomFilterEnabled
        {
            // AddFilterFields and CreateFilter both read this, so the Custom field is built and
            // read under the same condition.
            get { return ProjectStateContainer.CoreStateContainer.Organisation.CustomFiltersEnabled; }
        }
        #endregion

        #region Initialization
        public ProjectFormsViewModel(IApp app, IProjectStateContainer projectStateContainer) : base(app, projectStateContainer)
        {
            // The request commands set ApprovalsRequestsFilter, which cascades into
            // ApprovalsFilter. "ApprovalsRequests" reapplies the remembered requests choice after
            // "ToApprove" has replaced it.
            Commands["Approvals"] = new DelegateCommand(() => true, () => ApprovalsMode = !ApprovalsMode) { Label = "Approvals" };
            Commands["ToApprove"] = new DelegateCommand(() => true, () => ApprovalsFilter = "ToApprove") { Label = "To Approve" };
            Commands["ApprovalsRequests"] = new DelegateCommand(() => true, () => ApprovalsFilter = ApprovalsRequestsFilter);
            Commands["ApprovalsAll"] = new DelegateCommand(() => true, () => ApprovalsRequestsFilter = "All") { Label = "All" };
            Commands["ApprovalsRejected"] = new DelegateCommand(() => true, () => ApprovalsRequestsFilter = "Rejected") { Label = "Rejected" };
            Commands["ApprovalsWaiting"] = new DelegateCommand(() => true, () => ApprovalsRequestsFilter = "Waiting") { Label = "Waiting" };
            Commands["ApprovalsApproved"] = new DelegateCommand(() => true, () => ApprovalsRequestsFilter = "Approved") { Label = "Approved" };
        }

        protected override void OnAfterUpdateItems()
        {
            base.OnAfterUpdateItems();
            // The three counts use fixed filter names that do not depend on the active
            // ApprovalsFilter, so the badges stay the same while the user switches views.
            var id = _app.CurrentUser.Id;
            ApprovalsToActionCount = Items.Count(item => DoesItemMatchApprovalsFilter(item, "ToAction", id));
            ApprovalsToApproveCount = Items.Count(item => DoesItemMatchApprovalsFilter(item, "ToApprove", id));
            ApprovalsRejectedCount = Items.Count(item => DoesItemMatchApprovalsFilter(item, "MyRejected", id));
        }

        protected override bool IsTemplateAllowed(Template template)
        {
            // Only form templates are offered for this list.
            return template.TemplateType == TemplateType.FORM;
        }

        protected override SortedObservableCollection<ProjectFormViewModel> CreateItemsContainer()
        {
            // Newest DateRaised comes first. Ties fall back to ClientCreatedAt and then to Id, so
            // two forms raised on the same date still have a fixed order.
            return (SortedObservableCollection<ProjectFormViewModel>)new SortedObservableCollection<ProjectFormViewModel>()
                .SortByDesc(item => item.TemplatedItem.DateRaised)
                .ThenByDesc(item => item.TemplatedItem.ClientCreatedAt)
                .ThenByDesc(item => item.TemplatedItem.Id);
        }
        #endregion

        public override List<Form> GetEntities()
        {
            // Returns every form in the project; the access rules are applied in
            // GetEntitiesForRegister.
            return ProjectStateContainer.GetForms();
        }
        /// <summary>
        /// The results are limited to forms that are yours or are owned by you
        /// </summary>
        protected override IEnumerable<Form> GetEntitiesForRegister()
        {
            var items = GetEntities();
            // Operators keep every form. Other users keep a form only if at least one of the three
            // tests below passes.
            if (_app.CurrentUser.UserType != UserType.Operator) // Filter those items in which user does not have an access
            {
                // Based on allowed templates or own
                var allowedTemplateIds = ProjectStateContainer.GetAllowedTemplatesForUser(_app.CurrentUser);

                Func<Form, bool> hasTemplateAccess = form => allowedTemplateIds.Contains(form.TemplateId);
                Func<Form, bool> isCreator = form => form.CreatedByUserId == _app.CurrentUser.Id;
                Func<Form, bool> isOwner = form => form.OwnedByUserId == _app.CurrentUser.Id;
                // Being creator or owner is not enough on its own; the form's template must also
                // be in the user's allowed set.
                Func<Form, bool> creatorOrOwnerAndHasHasAccess = form => ((isCreator(form) || isOwner(form)) && hasTemplateAccess(form));
                // An approver sees the form only while it is in the submitted state, and this
                // holds even without template access.
                Func<Form, bool> isApprover = form => form.ApprovalApproverUserId == _app.CurrentUser.Id && form.IsApprovalStatus(ApprovalStatuses.SUBMITTED);
                Func<Form, bool> inConflictAndSubmitter = form =>
                    {
                        // For an unsynced form, the last of its unsubmitted transaction ids is
                        // matched against the container's pending transactions. The form is kept
                        // only if the current user made that transaction.
                        if (form.IsNotSynced)
                        {
                            var firstOrDefault = ProjectStateContainer.UnsubmittedTransactions.FirstOrDefault(item => item.Key == form.UnsubmittedTransactionIds.LastOrDefault());

                            // The null check on Value covers the case where no pending transaction
                            // matches, which then counts as not the submitter.
                            return firstOrDefault.Value != null && (firstOrDefault.Value.UserId == _app.CurrentUser.Id);
                        }

                        return false;
                    };

                // ToList runs the predicates once, so later enumeration does not repeat the
                // transaction lookups.
                items = items.Where(item => creatorOrOwnerAndHasHasAccess(item) || isApprover(item) || inConflictAndSubmitter(item)).ToList();
            }
            return items;
        }

        public override ProjectFormViewModel CreateViewModelFromEntity(Form entity)
        {
            // The template is looked up by the entity's TemplateId so the view model can render
            // the form's fields.
            return new ProjectFormViewModel(_app, ProjectStateContainer)
            {
                Template = ProjectStateContainer.CoreStateContainer.Templates.GetById(entity.TemplateId),
                TemplatedItem = entity,
            };
        }

        public override void CreateFromTemplate(Template template)
        {
            // Opens an editable view model with a template but no TemplatedItem, so the user
            // starts a new form from it.
            _app.NavigateShellFrameDrillDown(new ProjectFormViewModel(_app, ProjectStateContainer)
            {
                Template = template,
                ReadOnly = false,
            });
        }

        /// <summary>
        /// Builds a "Form Filter" section and a "Form Search" section. The choice lists hold only
        /// values found among items that pass the current ApprovalsFilter.
        /// </summary>
        protected override void AddFilterFields(Template filterTemplate, Form filterForm)
        {
            var section = new TemplateSection
            {
                Name = "Form Filter",
            };
            filterTemplate.Sections.Add(section);
            var formSection = new FormSection
            {
                SectionId = section.Id,
            };
            filterForm.Sections.Add(formSection);

            var user = Container.Get<IApp>().CurrentUser;
            // When ApprovalsFilter is null, the default branch lets every item through, so the
            // choices cover all loaded items.
            var items = Items.Where(item => DoesItemMatchApprovalsFilter(item, ApprovalsFilter, user.Id)).ToList();
            
            // Choice: Template
            var templateField = CreateFilterField(section, formSection, "Template", "", FieldBase.ControlTypes.METRO_TEMPLATE);
            // Items without a DraftTemplateId are dropped and duplicates removed. For example, ids
            // 4, 4 and 7 give "4,7".
            templateField.Details = String.Join(",", items
                .Select(item => item?.Template?.DraftTemplateId)
                .Where(item => item.HasValue)
                .Distinct());
            
            // Choice: WBS Item
            var wbsField = CreateFilterField(section, formSection, "WBS Item", "", FieldBase.ControlTypes.CT_WBS_ITEM);
            // Anonymous types compare by value, so Distinct removes repeated WBS item, project and
            // number triples before they are serialised as a JSON array.
            var details = items
                .Where(item => item.TemplatedItem.WbsItemId != null)
                .Select(item => new { item.TemplatedItem.WbsItemId, item.TemplatedItem.WbsProjectId, item.TemplatedItem.WbsItemNumber })
                .Distinct();
            wbsField.Details = JsonConvert.SerializeObject(details);

            // Choice: Owned By
            var ownerField = CreateFilterField(section, formSection, "Owner", "", FieldBase.ControlTypes.CT_USER);
            // Owner ids are comma-joined after duplicates are removed, in the same format as the
            // template ids.
            ownerField.Details = String.Join(",", items.Select(item => item.TemplatedItem.OwnedByUserId).Distinct());

            // Choice: Status
            var statusField = CreateFilterField(section, formSection, "Status", "", FieldBase.ControlTypes.CT_LIST_MULTI);
            statusField.Details = String.Join(",", items.Select(item => item.Status).Distinct());
            
            // Choice: Date
            var dateField = CreateFilterField(section, formSection, "Date", "", FieldBase.ControlTypes.METRO_DATE_RANGE);
            

            // Choice: Custom
            if (IsCustomFilterEnabled)
            {
                var customFilter = CreateFilterField(section, formSection, "Custom", "", FieldBase.ControlTypes.METRO_CUSTOM_FILTER);
                // Only items that have custom filter values contribute. All their values are
                // flattened, duplicates are removed, and the result is sent as JSON.
                customFilter.Details = JsonConvert.SerializeObject(items.Where(item => item.TemplatedItem.CustomFilterValues != null).SelectMany(item => item.TemplatedItem.CustomFilterValues).Distinct());
            }

            // Section: Search
            var searchSection = new TemplateSection
            {
                Name = "Form Search",
            };
            // Free-text search sits in its own section, apart from the choice fields.
            filterTemplate.Sections.Add(searchSection);
            var searchFormSection = new FormSection
            {
                SectionId = searchSection.Id,
            };
            filterForm.Sections.Add(searchFormSection);
            
            // String: Search
            CreateFilterField(searchSection, searchFormSection, "Search", "", FieldBase.ControlTypes.CT_TEXT_FIELD);
        }

        /// <summary>
        /// Fields are read by the names and control types created in AddFilterFields, so renaming
        /// one requires changing both. An empty selection in any choice means no restriction on
        /// that choice.
        /// </summary>
        protected override Func<ProjectFormViewModel, bool> CreateFilter(Dictionary<string, SectionFieldBase> fields)
        {
            // Choice: Template
            var templateField = (TemplateSelectionSectionField)fields["Template"];
            // Option ids are parsed as integers, and items without a DraftTemplateId are compared
            // as 0.
            var templateIds = templateField.FieldOptions.Where(item => item.IsSelected).Select(item => Convert.ToInt32(item.Id)).ToList();
            
            // Choice: WBS Item
            var wbsField = (WorkBreakdownStructureSectionField)fields["WBS Item"];
            var wbsIds = wbsField.GetSelectedIds();

            // Choice: Owned By
            var ownerField = (UserSectionField)fields["Owner"];
            var ownerIds = ownerField.FieldOptions.Where(item => item.IsSelected).Select(item => Convert.ToInt32(item.Id)).ToList();

            // Choice: Status
            var statusField = (ListSectionField)fields["Status"];
            var statuses = statusField.FieldOptions.Where(item => item.IsSelected).Select(item => item.Id).ToList();

            // Choice: Date
            var dateField = (DateRangeSectionField)fields["Date"];
            var fromDate = dateField.FromTypedValue;
            var toDate = dateField.ToTypedValue;


            // Choice: Custom
            var customFilterField = IsCustomFilterEnabled ? (CustomFilterSectionField)fields["Custom"] : null;
            // This stays null when custom filters are disabled. The predicate checks
            // IsCustomFilterEnabled before touching Count.
            var customFilterValues = customFilterField?.FieldOptions.Where(item => item.IsSelected).Select(item => (CustomFilterValue)item.Tag).ToList();

            // String: Search
            var searchField = (StringSectionField)fields["Search"];
            var searchString = searchField.TypedValue;

            var currentUserId = Container.Get<IApp>().CurrentUser.Id;

            // ApprovalsFilter and IsCustomFilterEnabled are read each time the predicate runs, not
            // captured. The date bounds compare display-time dates inclusively: a range from the
            // 3rd to the 5th keeps a form raised at 23:30 display time on the 5th.
            return item => 
                    (templateIds.Count == 0 || templateIds.Contains(item?.Template?.DraftTemplateId ?? 0)) && 
                    (wbsIds.Count == 0 || wbsIds.Contains(item.TemplatedItem.WbsItemId ?? 0)) &&
                    (ownerIds.Count == 0 || ownerIds.Contains(item.TemplatedItem.OwnedByUserId)) &&
                    (statuses.Count == 0 || statuses.Contains(item.Status)) &&
                    (!fromDate.HasValue || item.TemplatedItem.DateRaised.ToDisplayTime().Date >= fromDate.Value.Date) &&
                    (!toDate.HasValue || item.TemplatedItem.DateRaised.ToDisplayTime().Date <= toDate.Value.Date) &&
                    (!IsCustomFilterEnabled || customFilterValues.Count == 0 || item.TemplatedItem.CustomFilterValues?.Intersect(customFilterValues).Any() == true) &&
                    DoesItemMatchApprovalsFilter(item, ApprovalsFilter, currentUserId) &&
                    SearchFilter(item, searchString);
        }

        /// <summary>
        /// Four flags pair an approval status with the user's role as approver or requester. Any
        /// filter name not listed, including null, matches every item. For example, a rejected form
        /// the user requested that is still a Draft matches "Rejected" but not "MyRejected" or
        /// "ToAction".
        /// </summary>
        public static bool DoesItemMatchApprovalsFilter(ProjectFormViewModel item, string approvalsFilter, int currentUserId)
        {
            // Other things you need to act on
            var isApprover = item.TemplatedItem.IsApprovalStatus(ApprovalStatuses.SUBMITTED) && item.TemplatedItem.ApprovalApproverUserId == currentUserId;
            var isRequester = item.TemplatedItem.IsApprovalStatus(ApprovalStatuses.REJECTED) && item.TemplatedItem.ApprovalRequesterUserId == currentUserId;
            
            // Form that you have requested approval for
            var isRequestedApproval = item.TemplatedItem.IsApprovalStatus(ApprovalStatuses.SUBMITTED) && item.TemplatedItem.ApprovalRequesterUserId == currentUserId;

            // Form that you have requested approval for and that was approved
            var isRequesterApproved = item.TemplatedItem.IsApprovalStatus(ApprovalStatuses.APPROVED) && item.TemplatedItem.ApprovalRequesterUserId == currentUserId;

            switch (approvalsFilter)
            {
                case "ToAction":
                    // Form to approve (Sent, Approver) or rejected for you (Rejected, Requester), unless it is a draft
                    return (isApprover || isRequester) && item.TemplatedItem.Status != FormStatus.Draft;
                case "ToApprove":
                    // Form that you can approve (Sent, Approver)
                    return isApprover;
                case "MyRejected":
                    // Form that you have rejected the approval for and have not done much to (Rejected, Requester, Not-Started/Draft)
                    return isRequester && item.TemplatedItem.Status != FormStatus.Draft;
                case "Rejected":
                    // Form that was rejected
                    return isRequester;
                case "Waiting":
                    // Form that you have requested approval for
                    return isRequestedApproval;
                case "Approved":
                    // Matches forms the current user requested that have been approved.
                    return isRequesterApproved;
                // This combines the three requester views and excludes forms where the user is
                // only the approver.
                case "All":
                    // All those forms that you requested approval for
                    return isRequester || isRequestedApproval || isRequesterApproved;
                default:
                    return true;
            }
        }

        protected override string GetFilterString(ICollection<SectionFieldBase> fields)
        {
            // The approvals filter is prefixed with a '|' separator, for example "ToApprove|…", or
            // just "|…" when it is null, so the same fields under different approval views give
            // different strings.
            return (ApprovalsFilter ?? String.Empty) + '|' + base.GetFilterString(fields);
        }

        protected override void PersistFilter()
        {
            // Approvals-mode selections are never saved, so leaving the mode can restore the
            // filter that was persisted before it.
            if (ApprovalsMode) return;

            base.PersistFilter();
        }
    }
}

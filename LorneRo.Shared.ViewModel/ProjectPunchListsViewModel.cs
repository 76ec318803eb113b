/*
 * Lists the project's punch lists as ProjectPunchListViewModel items, newest ClientCreatedAt
 * first. It also builds the filter form and the matching predicate. AddFilterFields adds a section
 * with Owner, Status and Date fields and a section with a Search field, seeding the Owner and
 * Status options from the items currently loaded. CreateFilter looks those same fields up by name
 * and casts each one to a specific field type. The names and control types must therefore stay in
 * step across both methods.
 */
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LorneRo.Shared.ViewModel
{
    public class ProjectPunchListsViewModel : ProjectItemsViewModelBase<PunchList, ProjectPunchListViewModel>
    {
        public ProjectPunchListsViewModel(IApp app, IProjectStateContainer projectStateContainer) : base(app, projectStateContainer)
        {

        }

        public override List<PunchList> GetEntities()
        {
            return ProjectStateContainer.GetPunchLists();
        }

        protected override SortedObservableCollection<ProjectPunchListViewModel> CreateItemsContainer()
        {
            // Ties on ClientCreatedAt are broken by Id descending, so of two items created at the
            // same moment, Id 12 comes before Id 9.
            return new SortedObservableCollection<ProjectPunchListViewModel>()
                .SortByDesc(item => item.TemplatedItem.ClientCreatedAt)
            .ThenByDesc(item => item.Id);
        }

        public override ProjectPunchListViewModel CreateViewModelFromEntity(PunchList punchList)
        {
            return new ProjectPunchListViewModel(_app, ProjectStateContainer, punchList);
        }

        protected override void AddFilterFields(Template filterTemplate, Form filterForm)
        {
            var statusFilterTemplateSection = new TemplateSection()
            {
                Name = "Punch List Filter",
            };
            filterTemplate.Sections.Add(statusFilterTemplateSection);
            var statusFilterFormSection = new FormSection()
            {
                SectionId = statusFilterTemplateSection.Id
            };
            filterForm.Sections.Add(statusFilterFormSection);

            // Owner choices are the distinct owner user ids of the items in Items at the time the
            // form is built, comma-joined into Details.
            CreateFilterField(statusFilterTemplateSection, statusFilterFormSection, "Owner", "",
                FieldBase.ControlTypes.CT_USER).Details = string.Join(",",
                        Items.Select(item => item.TemplatedItem.OwnedByUserId).Distinct());

            // Status choices are display strings, which CreateFilter compares against
            // ToDisplayString of each item's status.
            CreateFilterField(statusFilterTemplateSection, statusFilterFormSection, "Status", "",
                FieldBase.ControlTypes.CT_LIST_MULTI).Details = string.Join(",",
                        Items.Select(item => item.TemplatedItem.Status.ToDisplayString()).Distinct());

            CreateFilterField(statusFilterTemplateSection, statusFilterFormSection, "Date", "", FieldBase.ControlTypes.METRO_DATE_RANGE);


            var searchFilterTemplateSection = new TemplateSection()
            {
                Name = "Punch List Search",
            };
            filterTemplate.Sections.Add(searchFilterTemplateSection);
            var searchFilterFormSection = new FormSection()
            {
                SectionId = searchFilterTemplateSection.Id
            };
            filterForm.Sections.Add(searchFilterFormSection);

            CreateFilterField(searchFilterTemplateSection, searchFilterFormSection, "Search", "",
                FieldBase.ControlTypes.CT_TEXT_FIELD);
        }

        protected override System.Func<ProjectPunchListViewModel, bool> CreateFilter(Dictionary<string, SectionFieldBase> fields)
        {
            var ownerField = (UserSectionField)fields["Owner"];
            // Selected option Ids are converted to int so they can be matched against
            // OwnedByUserId.
            var ownerIds = ownerField.FieldOptions.Where(item => item.IsSelected).Select(item => Convert.ToInt32(item.Id)).ToList();

            var statusField = (ListSectionField)fields["Status"];
            // Selected status Ids are display strings, matching the values written into Details by
            // AddFilterFields.
            var statusen = statusField.FieldOptions.Where(item => item.IsSelected).Select(item => item.Id).ToList();


            var dateField = (DateRangeSectionField)fields["Date"];
            var fromDate = dateField.FromTypedValue;
            var toDate = dateField.ToTypedValue;


            var searchField = (StringSectionField)fields["Search"];
            var searchString = searchField.TypedValue;

            // An empty selection or unset date imposes no restriction; dates compare only their
            // Date parts, so a range ending on a given day still includes items created late that
            // day.
            return item => ((ownerIds.Count == 0 || ownerIds.Contains(item.TemplatedItem.OwnedByUserId))
                && (statusen.Count == 0 || statusen.Contains(item.TemplatedItem.Status.ToDisplayString()))
                && (!fromDate.HasValue || item.TemplatedItem.ClientCreatedAt.Date >= fromDate.Value.Date)
                && (!toDate.HasValue || item.TemplatedItem.ClientCreatedAt.Date <= toDate.Value.Date)
                && (item.TemplatedItem?.Name).ContainsIgnoreCase(searchString));
        }

        public async Task Back()
        {
            await _app.NavigateShellFrameBackAsync();
        }

    }
}

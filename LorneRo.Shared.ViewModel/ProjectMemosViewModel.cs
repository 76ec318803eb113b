/*
 * Memo list view model: it limits which templates can create memos, keeps memo view models sorted
 * newest first and opens an editable view model for a new memo. AddFilterFields builds a filter
 * form whose option lists come from the current Items. CreateFilter reads that form back by the
 * same field names and returns a predicate. The names in both methods must match, because
 * CreateFilter indexes the dictionary by name and casts each field to a fixed type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System.Reactive.Linq;
using VelteVik.Data.Storage.DbModel;

namespace LorneRo.Shared.ViewModel
{
    public class ProjectMemosViewModel : ProjectTemplatedItemsViewModelBase<Memo, ProjectMemoViewModel>
    {
        public ProjectMemosViewModel(IApp app, IProjectStateContainer projectStateContainer) : base(app, projectStateContainer)
        {
        }

        /// <summary>
        /// Only general memo, transmittal and daily report templates may create memos.
        /// </summary>
        protected override bool IsTemplateAllowed(Template template)
        {
            return template.TemplateType == TemplateType.MEMO_GENERAL
                || template.TemplateType == TemplateType.Transmittal
                || template.TemplateType == TemplateType.DailyReport;
        }

        /// <summary>
        /// Sorted newest first by DateRaised; ties fall to ClientCreatedAt and then Id, both
        /// descending.
        /// </summary>
        protected override SortedObservableCollection<ProjectMemoViewModel> CreateItemsContainer()
        {
            return new SortedObservableCollection<ProjectMemoViewModel>()
                .SortByDesc(item => item.TemplatedItem.DateRaised)
                .ThenByDesc(item => item.TemplatedItem.ClientCreatedAt)
                .ThenByDesc(item => item.TemplatedItem.Id);
        }

        public override List<Memo> GetEntities()
        {
            return ProjectStateContainer.GetMemos();
        }

        public override ProjectMemoViewModel CreateViewModelFromEntity(Memo entity)
        {
            // Object initializers assign in written order, so Template is set before the
            // TemplatedItem setter runs its error, icon and command refresh.
            return new ProjectMemoViewModel(_app, ProjectStateContainer)
            {
                Template = ProjectStateContainer.CoreStateContainer.Templates.GetById(entity.TemplateId),
                TemplatedItem = entity
            };
        }

        public override void CreateFromTemplate(Template template)
        {
            // A new memo starts with a template and no entity, and ReadOnly is cleared so it opens
            // for editing.
            _app.NavigateShellFrameDrillDown(
                new ProjectMemoViewModel(_app, ProjectStateContainer)
                {
                    Template = template,
                    ReadOnly = false
                },
                false
            );
        }

        protected override void AddFilterFields(Template filterTemplate, Form filterForm)
        {
            var filterSection = new TemplateSection
            {
                Name = "Memo Filter"
            };
            filterTemplate.Sections.Add(filterSection);
            var formFilterSection = new FormSection
            {
                SectionId = filterSection.Id
            };
            filterForm.Sections.Add(formFilterSection);
            // The options are the distinct draft template ids present in the current Items, joined
            // by commas. For example, draft ids 5, 5, null and 7 give "5,7".
            CreateFilterField(
                filterSection,
                formFilterSection,
                "Template", "",
                FieldBase.ControlTypes.METRO_TEMPLATE
            ).Details = string.Join(
                ",",
                Items.Select(
                    item => item.Template.DraftTemplateId
                ).Where(
                    item => item.HasValue
                ).Distinct()
            );
            CreateFilterField(
                filterSection,
                formFilterSection,
                "WBS Item", "",
                FieldBase.ControlTypes.CT_WBS_ITEM
            ).Details = GetWbsFilterDataString();
            CreateFilterField(
                filterSection,
                formFilterSection,
                "Company", "",
                FieldBase.ControlTypes.CT_COMPANY
            ).Details = string.Join(
                ",",
                Items.Select(
                    item => item.CompanyId
                ).Where(
                    item => item.HasValue
                ).Distinct()
            );
            CreateFilterField(
                filterSection,
                formFilterSection,
                "Owner", "",
                FieldBase.ControlTypes.CT_USER
            ).Details = string.Join(
                ",",
                Items.Select(
                    item => item.TemplatedItem.OwnedByUserId
                ).Distinct()
            );
            // Statuses are offered as display strings, and CreateFilter compares them as the same
            // display strings.
            CreateFilterField(
                filterSection,
                formFilterSection,
                "Status", "",
                FieldBase.ControlTypes.CT_LIST_MULTI
            ).Details = string.Join(
                ",",
                Items.Select(
                    item => item.TemplatedItem.Status.ToDisplayString()
                ).Distinct()
            );
            // A date range needs no option list.
            CreateFilterField(
                filterSection,
                formFilterSection,
                "Date", "",
                FieldBase.ControlTypes.METRO_DATE_RANGE
            );

            var searchSection = new TemplateSection
            {
                Name = "Memo Search"
            };
            filterTemplate.Sections.Add(searchSection);
            var formSearchSection = new FormSection
            {
                SectionId = searchSection.Id
            };
            filterForm.Sections.Add(formSearchSection);
            CreateFilterField(
                searchSection,
                formSearchSection,
                "Search", "",
                FieldBase.ControlTypes.CT_TEXT_FIELD
            );
        }

        /// <summary>
        /// Selections are read once here, so the returned predicate keeps those values until
        /// CreateFilter is called again. An empty selection in any field means no restriction on
        /// that field.
        /// </summary>
        protected override Func<ProjectMemoViewModel, bool> CreateFilter(Dictionary<string, SectionFieldBase> fields)
        {
            var templateFilter = (TemplateSelectionSectionField)fields["Template"];
            var templateIds = templateFilter.FieldOptions.Where(item => item.IsSelected).Select(item => Convert.ToInt32(item.Id)).ToList();
            var wbsFilter = (WorkBreakdownStructureSectionField)fields["WBS Item"];
            var wbsIds = wbsFilter.GetSelectedIds();
            var companyFilter = (CompanySectionField)fields["Company"];
            var companyIds = companyFilter.FieldOptions.Where(item => item.IsSelected).Select(item => Convert.ToInt32(item.Id)).ToList();
            var ownerFilter = (UserSectionField)fields["Owner"];
            var ownerIds = ownerFilter.FieldOptions.Where(item => item.IsSelected).Select(item => Convert.ToInt32(item.Id)).ToList();
            var statusFilter = (ListSectionField)fields["Status"];
            var statuses = statusFilter.FieldOptions.Where(item => item.IsSelected).Select(item => item.Id).ToList();
            var dateFilter = (DateRangeSectionField)fields["Date"];
            var fromDate = dateFilter.FromTypedValue;
            var toDate = dateFilter.ToTypedValue;
            var searchFilter = (StringSectionField)fields["Search"];
            var searchString = searchFilter.TypedValue;
            return item =>
            {
                // A null draft template, WBS item or company id becomes 0 through
                // GetValueOrDefault, so such memos pass only when 0 is among the selected ids.
                if (templateIds.Count == 0 || templateIds.Contains(item.Template.DraftTemplateId.GetValueOrDefault()))
                {
                    if (wbsIds.Count == 0 || wbsIds.Contains(item.TemplatedItem.WbsItemId.GetValueOrDefault()))
                    {
                        if (companyIds.Count == 0 || companyIds.Contains(item.CompanyId.GetValueOrDefault()))
                        {
                            if (ownerIds.Count == 0 || ownerIds.Contains(item.TemplatedItem.OwnedByUserId))
                            {
                                if (statuses.Count == 0 || statuses.Contains(item.TemplatedItem.Status.ToDisplayString()))
                                {
                                    // Both bounds are compared by calendar day in display time and
                                    // are inclusive. For example, a range from the 3rd to the 3rd
                                    // keeps a memo raised at any hour on the 3rd.
                                    if (!fromDate.HasValue || item.TemplatedItem.DateRaised.ToDisplayTime().Date >= fromDate.Value.Date)
                                    {
                                        if (!toDate.HasValue || item.TemplatedItem.DateRaised.ToDisplayTime().Date <= toDate.Value.Date)
                                        {
                                            // The text search runs only after every other filter
                                            // has passed.
                                            return SearchFilter(item, searchString);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            };
        }
    }
}

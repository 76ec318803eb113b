/*
 * Presents a project's drawings as a sorted, filterable list of view models, with each drawing
 * flagged as viewed or not for the current user. GetEntities reads the drawings from the project
 * state container, and CreateViewModelFromEntity wraps each one for the sorted collection built by
 * CreateItemsContainer. AddFilterFields builds its filter options from the values found in the
 * current Items, so those options only reflect drawings that are already loaded. CreateFilter
 * looks the fields up again by the same names ("Current", "Type", "WBS", "Discipline", "Status",
 * "Rev", "Search"), so a name changed in one place must be changed in the other.
 */
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using System.Collections.Generic;
using System.Linq;
using VelteVik.Common;

namespace LorneRo.Shared.ViewModel
{
    public class ProjectDrawingsViewModel
        : ProjectItemsViewModelBase
            <Drawing,
            ProjectDrawingViewModel>
    {
        public ProjectDrawingsViewModel(
            IApp app, 
            ProjectStateContainer projectStateContainer
            )
            : base(app, projectStateContainer)
        {
        }

        /// <summary>
        /// Items are ordered by Number, then Revision, then Name, and finally Id as a tie-break, so
        /// drawings that match on every text key still get a fixed order. Null text keys are
        /// compared as empty strings.
        /// </summary>
        protected override SortedObservableCollection<ProjectDrawingViewModel> CreateItemsContainer()
        {
            return
                new SortedObservableCollection<ProjectDrawingViewModel>()
                .SortBy(item => item.TemplatedItem.Number ?? string.Empty)
                .ThenBy(item => item.TemplatedItem.Revision ?? string.Empty)
                .ThenBy(item => item.TemplatedItem.Name ?? string.Empty)
                .ThenBy(item => item.TemplatedItem.Id)
                ;
        }

        public override List<Drawing> GetEntities()
        {
            return ProjectStateContainer
                .GetDrawings();
        }

        protected override void OnAfterUpdateItems()
        {
            // The viewed-document set is fetched once, before the loop, instead of once for each
            // item.
            var drawingsViewedForUser = ProjectStateContainer.GetDocumentsViewedForUser(_app.CurrentUser);

            Items
                .ForEach(item =>
                {
                    // Every item is reassigned on each update, so an item whose Id is no longer in
                    // the set has its earlier Viewed flag cleared.
                    item.Viewed = drawingsViewedForUser.Contains(item.TemplatedItem.Id);
                });
        }

        public override ProjectDrawingViewModel CreateViewModelFromEntity(Drawing drawing)
        {
            return new ProjectDrawingViewModel(_app, ProjectStateContainer, drawing);
        }

        protected override void AddFilterFields(Template filterTemplate, Form filterForm)
        {
            var filterSection = new TemplateSection
            {
                Name = "Drawing Filter"
            };

            filterTemplate.Sections.Add(filterSection);

            var filterFormSection = new FormSection
            {
                SectionId = filterSection.Id
            };

            filterForm.Sections.Add(filterFormSection);

            // Details holds the distinct values of the loaded items as a comma-joined string, in
            // order of first appearance. For example, items whose Current values are true, false
            // and true give "Yes,No".
            CreateFilterField(
                filterSection, filterFormSection,
                "Current", string.Empty,
                FieldBase.ControlTypes.CT_LIST_MULTI
                ).Details = string.Join(",", Items.Select(item => item.TemplatedItem.Current ? "Yes" : "No").Distinct());

            CreateFilterField(
                filterSection, filterFormSection,
                "Type", string.Empty,
                FieldBase.ControlTypes.CT_LIST_MULTI
                ).Details = string.Join(",", Items.Select(item => item.TemplatedItem.DocumentType).Distinct());

            // The WBS field takes a JSON list of WBS items rather than a comma list, because its
            // control type needs more than a bare value.
            CreateFilterField(
                filterSection, filterFormSection,
                "WBS", string.Empty,
                FieldBase.ControlTypes.CT_WBS_ITEM
                ).Details = GetWbsFilterDataString();

            CreateFilterField(
                filterSection, filterFormSection,
                "Discipline", string.Empty,
                FieldBase.ControlTypes.CT_LIST_MULTI
                ).Details = string.Join(",", Items.Select(item => item.TemplatedItem.Discipline).Distinct());

            CreateFilterField(
                filterSection, filterFormSection,
                "Status", string.Empty,
                FieldBase.ControlTypes.CT_LIST_MULTI
                ).Details = string.Join(",", Items.Select(item => item.TemplatedItem.Status).Distinct());

            CreateFilterField(
                filterSection, filterFormSection,
                "Rev", string.Empty,
                FieldBase.ControlTypes.CT_LIST_MULTI
                ).Details = string.Join(",", Items.Select(item => item.TemplatedItem.Revision).Distinct());

            var searchSection = new TemplateSection
            {
                Name = "Drawing Search",
            };

            filterTemplate.Sections.Add(searchSection);

            var searchFormSection = new FormSection
            {
                SectionId = searchSection.Id
            };

            filterForm.Sections.Add(searchFormSection);
            // The search field gets no Details because it is a free-text box and has no option
            // list.
            CreateFilterField(
                searchSection, searchFormSection,
                "Search", string.Empty,
                FieldBase.ControlTypes.CT_TEXT_FIELD
                );
        }

        protected override System.Func<ProjectDrawingViewModel, bool> CreateFilter(Dictionary<string, SectionFieldBase> fields)
        {
            // Each lookup depends on the key and control type used in AddFilterFields. A missing
            // key throws KeyNotFoundException, and a different field type throws
            // InvalidCastException.
            var currentField = (ListSectionField)fields["Current"];
            // Only the exact option Id "Yes" maps to true. Selecting both options gives [true,
            // false], which accepts every item.
            var currentIds =
                currentField.FieldOptions
                    .Where(item => item.IsSelected)
                    .Select(item => item.Id == "Yes" ? true : false)
                    .ToList();

            var typeField = (ListSectionField)fields["Type"];
            var types =
                typeField.FieldOptions
                    .Where(item => item.IsSelected)
                    .Select(item => item.Id)
                    .ToList();

            var wbsField = (WorkBreakdownStructureSectionField)fields["WBS"];
            var wbsIds = wbsField.GetSelectedIds();

            var disciplineField = (ListSectionField)fields["Discipline"];
            var disciplines =
                disciplineField.FieldOptions
                    .Where(item => item.IsSelected)
                    .Select(item => item.Id)
                    .ToList();

            var statusField = (ListSectionField)fields["Status"];
            var statuses =
                statusField.FieldOptions
                    .Where(item => item.IsSelected)
                    .Select(item => item.Id)
                    .ToList();

            var revField = (ListSectionField)fields["Rev"];
            var revs =
                revField.FieldOptions
                    .Where(item => item.IsSelected)
                    .Select(item => item.Id)
                    .ToList();

            var searchField = (StringSectionField)fields["Search"];
            var searchString = searchField.TypedValue;

            // A criterion with no selected options is skipped. Options selected within one field
            // are OR-ed, and separate fields are AND-ed. For example, choosing types "A" and "B"
            // with status "Issued" keeps only A or B drawings whose status is Issued.
            return item =>
            {
                if (currentIds.Count > 0)
                {
                    // A null TemplatedItem is treated here as not current.
                    if (!currentIds.Contains(item.TemplatedItem?.Current ?? false))
                        return false;
                }

                if (types.Count > 0)
                {
                    if (!types.Contains(item.TemplatedItem?.DocumentType))
                        return false;
                }

                if (wbsIds.Count > 0)
                {
                    // A null WbsItemId is compared as 0, so such drawings pass this check only if
                    // 0 is among the selected ids.
                    if (!wbsIds.Contains(item.TemplatedItem?.WbsItemId ?? 0))
                        return false;
                }

                if (disciplines.Count > 0)
                {
                    if (!disciplines.Contains(item.TemplatedItem?.Discipline))
                        return false;
                }

                if (statuses.Count > 0)
                {
                    if (!statuses.Contains(item.TemplatedItem?.Status))
                        return false;
                }

                if (revs.Count > 0)
                {
                    if (!revs.Contains(item.TemplatedItem?.Revision))
                        return false;
                }

                // Unlike the list criteria, the search text is checked for every item, not only
                // when something is selected. The item passes if the text appears in either Name
                // or Number, ignoring case.
                if (!(item.TemplatedItem?.Name).ContainsIgnoreCase(searchString) && !(item.TemplatedItem?.Number).ContainsIgnoreCase(searchString))
                    return false;

                return true;
            };
        }

        /// <summary>
        /// Drawings without a WbsItemId are left out. Distinct on anonymous objects compares all
        /// their property values, so several drawings that share one WBS item produce a single JSON
        /// entry. If the item's WbsItem is null, ProjectId and NumberWithoutProject are serialized
        /// as null.
        /// </summary>
        protected string GetWbsFilterDataString()
        {
            return
                Newtonsoft.Json.JsonConvert.SerializeObject(
                    Items
                    .Where(item => item.TemplatedItem.WbsItemId != null)
                    .Select(item => new
                    {
                        Id = item.TemplatedItem.WbsItemId,
                        ProjectId = item.WbsItem?.ProjectId,
                        NumberWithoutProject = item.WbsItem?.NumberWithoutProject
                    }).Distinct()
                    );
        }
    }
}

/*
 * Reads and writes the filter state of a project register list (form, action, memo, drawing or
 * report) as JSON. GET gathers the selected options of each named filter field, plus the date
 * range, into one JSON object. PUT turns each array in the register's filter object into a
 * comma-joined string, keyed by the same field display names, and passes the dictionary to
 * UpdateFilter. Drawings take plain status ids and a field named WBS; other registers map statuses
 * through the TStatus enum and use WBS Item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorneRo.Shared.ViewModel;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorneRo.Shared.WebApi
{
    public class FiltersWebApi<TEntity, TViewModel, TStatus> : WebApiBase
        where TEntity : EntityRoot
        where TViewModel : ProjectItemViewModelBase<TEntity>
        where TStatus : struct
    {
        private ProjectItemsViewModelBase<TEntity, TViewModel> _projectItemsViewModelBase;

        public FiltersWebApi(ProjectItemsViewModelBase<TEntity, TViewModel> projectItemsViewModelBase)
            : base(@"/projects/(?<project>\d)+/(?<register>form|action|memo|drawing|report)_filters/(?<user>\d)")
        {
            _projectItemsViewModelBase = projectItemsViewModelBase;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            // The register comes from the named route group. Anything other than drawing takes the
            // enum-based branch.
            var register = GetMatchingRegexParameters(request)["register"].FirstOrDefault();
            var results = new JObject();
            if (register == "drawing")
            {
                results["statuses"] = GetValuesFromListSectionField("Status", item => item.Id);
                results["wbs_items"] = GetValuesFromListSectionField("WBS", GetValuesFromListSectionFieldWbsItemCreator);
            }
            else
            {
                // Each selected Status option's text is turned into TStatus and sent as its
                // underlying number, e.g. a member with value 2 is sent as 2. ProcessFilters does
                // the reverse.
                results["statuses"] = GetValuesFromListSectionField("Status", item => Convert.ToInt32(item.Text.ToEnum<TStatus>()));
                results["wbs_items"] = GetValuesFromListSectionField("WBS Item", GetValuesFromListSectionFieldWbsItemCreator);
            }
            // Each of these keys is written even when its field is missing or has nothing
            // selected, in which case it holds an empty array.
            results["templates"] = GetValuesFromListSectionField("Template", item => new { id = item.Id, title = item.Text });
            results["users"] = GetValuesFromListSectionField("Owner", item => new { id = item.Id, name = item.Text });
            results["companies"] = GetValuesFromListSectionField("Company", item => new { id = item.Id, name = item.Text });
            results["types"] = GetValuesFromListSectionField("Type", item => item.Id);
            results["current_flags"] = GetValuesFromListSectionField("Current", item => item.Id);
            results["revisions"] = GetValuesFromListSectionField("Rev", item => item.Id);
            results["disciplines"] = GetValuesFromListSectionField("Discipline", item => item.Id);
            results["custom_filter_values"] = GetValuesFromListSectionField("Custom", GetValuesFromListSectionFieldCustomItemCreator);

            var dateRangeField = _projectItemsViewModelBase
                                            .FilterViewModel
                                            .FilterSectionFields
                                            .OfType<DateRangeSectionField>().
                                            FirstOrDefault();
            if (dateRangeField != null)
            {
                // Dates are written as four-digit year, month and day joined by hyphens, and only
                // when the filter view model has a date range field.
                results["date_raised_from"] = JToken.FromObject(string.Format("{0:yyyy-MM-dd}", dateRangeField.FromTypedValue));
                results["date_raised_to"] = JToken.FromObject(string.Format("{0:yyyy-MM-dd}", dateRangeField.ToTypedValue));
            }


            var response = new WebApiResponse();
            response.Body = results.ToString(Formatting.None);
            return response;
        }

        /// <summary>
        /// Looks up the field by display name and maps only its selected options through
        /// itemCreator, dropping null results. A missing field, a field that is not a
        /// ListSectionField, or an empty selection gives an empty JSON array.
        /// </summary>
        protected JToken GetValuesFromListSectionField(string name, Func<SectionFieldOption, object> itemCreator)
        {
            var listSectionField = _projectItemsViewModelBase
                                        .FilterViewModel
                                        .FilterSectionFields
                                        .FirstOrDefault(item => item.DisplayName == name) as ListSectionField;

            if (listSectionField != null)
            {
                var items = listSectionField
                                .FieldOptions
                                .Where(item => item.IsSelected)
                                .Select(item => itemCreator(item))
                                .Where(item => item != null)
                                .ToList();
                if (items.Count > 0)
                {
                    return JToken.FromObject(items);
                }
            }
            return JToken.FromObject(new object[0]);
        }

        /// <summary>
        /// The option's Tag must hold a WorkBreakdownStructureItem. Any other Tag makes wbsItem
        /// null, and the property reads below throw.
        /// </summary>
        protected object GetValuesFromListSectionFieldWbsItemCreator(SectionFieldOption option)
        {
            var wbsItem = option.Tag as WorkBreakdownStructureItem;
            return new { id = wbsItem.Id, number = wbsItem.Number, name = wbsItem.Name, project_id = wbsItem.ProjectId };
        }

        protected object GetValuesFromListSectionFieldCustomItemCreator(SectionFieldOption option)
        {
            var customValue = option.Tag as CustomFilterValue;
            return new { label_id = customValue.LabelId, value = customValue.Value };
        }

        protected override WebApiResponse HandlePut(WebApiRequest request)
        {
            var register = GetMatchingRegexParameters(request)["register"].FirstOrDefault();
            var requestBody = request.Options.Body;
            var jRequest = JObject.Parse(requestBody);
            // The body must hold an object named after the register, e.g. drawing_filter on the
            // drawing route. If it is missing, ProcessFilters gets a null token.
            var filters = jRequest[register + "_filter"];
            ProcessFilters(register, filters);
            return WebApiResponse.Empty;
        }

        public void ProcessFilters(string register, JToken filters)
        {
            // Starts from an empty dictionary, so only filters sent with at least one value in
            // this request reach UpdateFilter.
            var newFilter = new Dictionary<string, string>();

            PutViewModelFilter<int>(newFilter, "Template", filters[@"template_ids"]);
            PutViewModelFilter<int>(newFilter, "Owner", filters[@"user_ids"]);
            if (register == "drawing")
            {
                PutViewModelFilter<string>(newFilter, "Status", filters[@"statuses"]);
                PutViewModelFilter<int>(newFilter, "WBS", filters[@"wbs_item_ids"]);
            }
            else
            {
                // Each numeric status is parsed into TStatus and replaced by its display string.
                // For example, statuses [1, 3] become those two members' display strings joined by
                // a comma.
                PutViewModelFilter<int>(newFilter, "Status", filters[@"statuses"], id => ((Enum)Enum.Parse(typeof(TStatus), id.ToString())).ToDisplayString());
                PutViewModelFilter<int>(newFilter, "WBS Item", filters[@"wbs_item_ids"]);
            }
            PutViewModelFilter<int>(newFilter, "Company", filters[@"company_ids"]);
            PutViewModelFilter<string>(newFilter, "Type", filters[@"types"]);
            PutViewModelFilter<string>(newFilter, "Current", filters[@"current_flags"]);
            PutViewModelFilter<string>(newFilter, "Rev", filters[@"revisions"]);
            PutViewModelFilter<string>(newFilter, "Discipline", filters[@"disciplines"]);
            // Each custom value is deserialized whole, but only its Id is kept in the filter.
            PutViewModelFilter<CustomFilterValue>(newFilter, "Custom", filters[@"custom_filter_values"], value => value.Id.ToString());

            // The search text changes only when the key is present. An explicit JSON null passes
            // this test and clears the search to an empty string.
            if (filters[@"search_text"] != null)
            {
                _projectItemsViewModelBase.FilterViewModel.SearchSectionField.FormField.Value = filters[@"search_text"]?.ToObject<string>() ?? string.Empty;
            }
            var dateRangeField = _projectItemsViewModelBase
                                            .FilterViewModel
                                            .FilterSectionFields
                                            .OfType<DateRangeSectionField>()
                                            .FirstOrDefault();
            if (dateRangeField != null)
            {
                // A missing date key short-circuits to a null bound. The Date entry is still
                // written whenever a date range field exists.
                var range = new DateRangeSectionField.Range()
                {
                    From = filters[@"date_raised_from"]?.ToObject<string>().ToDateTimeOffset(),
                    To = filters[@"date_raised_to"]?.ToObject<string>().ToDateTimeOffset()
                };
                newFilter["Date"] = range.ToString();
            }
            _projectItemsViewModelBase.UpdateFilter(newFilter);
        }

        protected void PutViewModelFilter<T>(Dictionary<string, string> filters, string name, JToken filterToken, Func<T, object> transform = null)
        {
            // The token must be null or a JSON array convertible to T. An absent or empty array
            // adds nothing, while user_ids [4, 7] under Owner gives "4,7".
            var ids = filterToken?.ToObject<T[]>();
            if (ids != null && ids.Length > 0)
            {
                transform = transform ?? (id => id);
                var keyValue = string.Join(",", ids.Select(id => transform(id)));
                filters[name] = keyValue;
            }
        }

    }
}

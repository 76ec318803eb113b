/*
 * Returns as JSON the custom filter values offered by the Custom list filter field whose labels
 * are currently active, each with its label name, label id and value. The active labels from the
 * core state container serve two purposes: they drop values with unknown labels and they supply
 * each label's name.
 */
using System.Linq;
using LorneRo.Shared.ViewModel;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using VelteVik.Common;

namespace LorneRo.Shared.WebApi
{
    public class CustomFilterValuesInUseWebApi<TEntity, TViewModel> : WebApiBase
        where TEntity : EntityRoot, IFormBase, ILazyEntityRoot
        where TViewModel : ProjectTemplatedItemViewModelBase<TEntity>
    {
        private ProjectTemplatedItemsViewModelBase<TEntity, TViewModel> _projectTemplatedItemsViewModelBase;

        public CustomFilterValuesInUseWebApi(ProjectTemplatedItemsViewModelBase<TEntity, TViewModel> projectTemplatedItemsViewModelBase)
            : base(@"/projects/(?<project>\d)+/custom_filter_values_in_use")
        {
            _projectTemplatedItemsViewModelBase = projectTemplatedItemsViewModelBase;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var customFilterLabels = _projectTemplatedItemsViewModelBase.ProjectStateContainer.CoreStateContainer.GetActiveCustomFilterLabels();
            // Uses the first field displayed as Custom. If there is none, or it is not a
            // ListSectionField, the whole chain below yields null.
            var listSectionField = _projectTemplatedItemsViewModelBase
                                    ?.FilterViewModel
                                    ?.FilterSectionFields
                                    ?.FirstOrDefault(item => item.DisplayName == "Custom") as ListSectionField;
            // Keeps only options whose Tag is a CustomFilterValue with a non-empty value and a
            // LabelId matching an active label. For example, LabelId 3 survives only if some
            // active label has Id 3, and that label's Name becomes label_name.
            var customFilterValues = listSectionField
                                    ?.FieldOptions
                                    ?.Select(item => item.Tag as CustomFilterValue)
                                    .Where(item => item != null && item.Value != "" && customFilterLabels.FirstOrDefault(label => label.Id == item.LabelId) != null)
                                    .Select(item => new
                                    {
                                        label_name = customFilterLabels.FirstOrDefault(label => label.Id == item.LabelId).Name,
                                        label_id = item.LabelId,
                                        value = item.Value
                                    });
            var response = new WebApiResponse()
            {
                Body = customFilterValues.AsJson()
            };
            return response;
        }
    }
}

/*
 * Serves, as a JSON array, the ids of every option in one named list filter field, optionally
 * passed through Converter.
 */
using System;
using System.Linq;
using LorneRo.Shared.ViewModel;
using Newtonsoft.Json;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.WebApi
{
    public class FilterItemsInUseWebApi<TEntity, TViewModel> : WebApiBase
        where TEntity : EntityRoot
        where TViewModel : ProjectItemViewModelBase<TEntity>
    {
        private string _filterFieldName;
        private ProjectItemsViewModelBase<TEntity, TViewModel> _projectItemsViewModelBase;

        public Func<string, object> Converter
        {
            get;
            set;
        }

        public FilterItemsInUseWebApi(ProjectItemsViewModelBase<TEntity, TViewModel> projectItemsViewModelBase, string filterFieldName, string filterEndPoint)
            : base(@"/projects/(?<project>\d)+/" + filterEndPoint + @"(?<queryString>\?.+){0,1}$")
        {
            _filterFieldName = filterFieldName;
            _projectItemsViewModelBase = projectItemsViewModelBase;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            // Lists all options, not only the selected ones. The field must exist under this
            // display name as a ListSectionField, or filterField is null and the next statement
            // throws.
            var filterField = _projectItemsViewModelBase.FilterViewModel.FilterSectionFields.FirstOrDefault(item => item.DisplayName == _filterFieldName) as ListSectionField;
            var response = new WebApiResponse()
            {
                Body = filterField.FieldOptions.Select(item => (Converter != null) ? Converter(item.Id) : item.Id).AsJson()
            };
            return response;
        }
    }
}

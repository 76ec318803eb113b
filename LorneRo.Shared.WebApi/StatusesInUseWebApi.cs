/*
 * Returns, as a JSON array of integers, the status values offered by the register filter's
 * "Status" field. Each option's Id is turned into TEnum and then into its integer value. When any
 * link from view model to options is missing, an empty array is returned. The project number and
 * type in the route are not read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Shared.WebApi
{
    public class StatusesInUseWebApi<TEntity, TViewModel, TEnum> : WebApiBase
        where TEntity : EntityRoot
        where TViewModel : ProjectItemViewModelBase<TEntity>
        where TEnum : struct
    {
        private readonly ProjectItemsViewModelBase<TEntity, TViewModel> _projectTemplatedItemsViewModelBase;

        public StatusesInUseWebApi(ProjectItemsViewModelBase<TEntity, TViewModel> projectTemplatedItemsViewModelBase)
            : base(@"/projects/(?<project>\d)+/statuses_in_use.json\?type=(form|memo|action|punch_list)")
        {
            _projectTemplatedItemsViewModelBase = projectTemplatedItemsViewModelBase;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var statusSectionField = _projectTemplatedItemsViewModelBase?.FilterViewModel?.FilterSectionFields?.FirstOrDefault(item => item.DisplayName == "Status") as ListSectionField;
            // Convert.ToInt32 on the boxed enum yields its numeric value; an option whose Id
            // converts to a member with value 3 contributes 3.
            var allStatuses = statusSectionField?.FieldOptions?.Select(item => Convert.ToInt32(item.Id.ToEnum<TEnum>()));
            return new WebApiResponse
            {
                Body = (allStatuses ?? new List<int>()).AsJson(false)
            };
        }
    }
}

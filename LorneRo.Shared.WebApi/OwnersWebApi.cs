/*
 * Returns the options of the register filter's "Owner" field as a JSON array of id/text pairs,
 * answering GET on a project owners URL. The project number and type captured by the route are not
 * read by the handler.
 */
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Shared.WebApi
{
    public class OwnersWebApi<TEntity, TViewModel> : WebApiBase
        where TEntity : EntityRoot
        where TViewModel : ProjectItemViewModelBase<TEntity>
    {
        private readonly ProjectItemsViewModelBase<TEntity, TViewModel> _projectTemplatedItemsViewModelBase;

        public OwnersWebApi(ProjectItemsViewModelBase<TEntity, TViewModel> projectTemplatedItemsViewModelBase)
            : base(@"/projects/(?<project>\d)+/owners.json\?type=(?<type>[^&]*)")
        {
            _projectTemplatedItemsViewModelBase = projectTemplatedItemsViewModelBase;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            // The field is matched by exact DisplayName "Owner"; the as-cast gives null if the
            // match is not a UserSectionField.
            var ownerSectionField = _projectTemplatedItemsViewModelBase.FilterViewModel.FilterSectionFields.FirstOrDefault(item => item.DisplayName == "Owner") as UserSectionField;
            // Each option becomes an anonymous object whose lowercase property names set the JSON
            // keys "id" and "text".
            var items = ownerSectionField.FieldOptions.Select(item => new { id = item.Id, text = item.Text});
            return new WebApiResponse
            {
                Body = items.AsJson(false)
            };
        }
    }
}

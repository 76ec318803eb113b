/*
 * Serves the company options offered by a project's filter view model as JSON. The handler finds
 * the filter section field whose display name is exactly "Company", casts it to a list field, and
 * turns each option into an object with id and name. The project and type parts of the route are
 * matched but are not read here, so every request gets the same option list.
 */
using LorneRo.Shared.ViewModel;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using System.Linq;

namespace LorneRo.Shared.WebApi
{
    public class CompaniesInUseWebApi<TEntity, TViewModel> : WebApiBase 
        where TEntity: EntityRoot, IFormBase, ILazyEntityRoot
        where TViewModel: ProjectTemplatedItemViewModelBase<TEntity>
    {
        ProjectTemplatedItemsViewModelBase<TEntity, TViewModel> _projectTemplatedItemsViewModelBase;
        public CompaniesInUseWebApi(ProjectTemplatedItemsViewModelBase<TEntity, TViewModel> projectTemplatedItemsViewModelBase) : 
            base("/projects/(?<project>\\d)+/companies_in_use.json\\?type=(?<type>[^&]*)")
        {
            _projectTemplatedItemsViewModelBase = projectTemplatedItemsViewModelBase;
        }
        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            ListSectionField listSectionField = (_projectTemplatedItemsViewModelBase.FilterViewModel.FilterSectionFields.FirstOrDefault(item => item.DisplayName == "Company") as ListSectionField);
            return new WebApiResponse() { Body = listSectionField.FieldOptions.Select(item => new { id = item.Id, name = item.Text }).AsJson() };
        }
    }
}

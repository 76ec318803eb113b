/*
 * Turns GET on an item URL in the forms, actions, memos or drawings register into navigation in
 * the view model. It finds the item by id, selects it, and runs its "Edit" command when the path
 * ends in /edit, otherwise "Details". The response is empty whether or not an item matched, and
 * the captured register name and query string are not used.
 */
using System.Linq;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Shared.WebApi
{
    public class RegisterItemNavigateWebApi<TEntity, TViewModel> : WebApiBase
        where TEntity : EntityRoot
        where TViewModel : ProjectItemViewModelBase<TEntity>
    {
        private readonly ProjectItemsViewModelBase<TEntity, TViewModel> _projectItemsViewModelBase;

        public RegisterItemNavigateWebApi(ProjectItemsViewModelBase<TEntity, TViewModel> projectItemsViewModelBase)
            : base(@"^/(?<register>forms|actions|memos|drawings)/(?<id>-{0,1}\d+)(?<editMode>/edit){0,1}(?<queryString>\?.+){0,1}$")
        {
            _projectItemsViewModelBase = projectItemsViewModelBase;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var groups = GetMatchingRegex(request);
            // The route allows one leading minus, so negative ids such as "-4" parse too.
            int id = int.Parse(groups.Groups["id"].Value);
            bool editMode = groups.Groups["editMode"].Success;
            // Only items already loaded in the register view model are searched; an unknown id
            // does nothing.
            TViewModel viewModel = _projectItemsViewModelBase.Items.FirstOrDefault(item => item.TemplatedItem.Id == id);
            if (viewModel != null)
            {
                // Selection happens before the command runs, so the command acts with this item
                // selected.
                _projectItemsViewModelBase.Select(viewModel);
                viewModel.Commands[editMode ? "Edit" : "Details"].Execute(null);
            }
            return WebApiResponse.Empty;
        }
    }
}

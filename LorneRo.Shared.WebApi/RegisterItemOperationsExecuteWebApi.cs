/*
 * Runs a named command on one register item addressed as /execute/{itemid}/{commandName} and
 * answers with that item's refreshed list entry. PATCH is handled exactly like GET. The item is
 * found among the current view models and selected, and its command runs if it can execute. The
 * entity is then re-read through GetEntities; if it is gone, the previous entity is flagged
 * deleted. The register passed in shapes the JSON through CreateFormListItem.
 */
using LorneRo.Shared.ViewModel;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using System.Linq;

namespace LorneRo.Shared.WebApi
{
    public class RegisterItemOperationsExecuteWebApi<TEntity, TViewModel> : WebApiBase
        where TEntity : EntityRoot
        where TViewModel : ProjectItemViewModelBase<TEntity>
    {
        private RegisterWebApiBase<TEntity, TViewModel> _register;
        private ProjectItemsViewModelBase<TEntity, TViewModel> _projectItemsViewModelBase;

        // /execute/(?<itemid>-{0,1}\d+)/(?<commandName>\w+)(\?){0,1}(?<queryString>.+){0,1}
        public RegisterItemOperationsExecuteWebApi(RegisterWebApiBase<TEntity, TViewModel> register, ProjectItemsViewModelBase<TEntity, TViewModel> projectItemsViewModelBase)
            : base(@"/execute/(?<itemid>-{0,1}\d+)/(?<commandName>\w+)(\?){0,1}(?<queryString>.+){0,1}")
        {
            _register = register;
            _projectItemsViewModelBase = projectItemsViewModelBase;
        }

        protected override WebApiResponse HandlePatch(WebApiRequest request)
        {
            return HandleGet(request);
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var query = GetMatchingRegex(request);
            // The route pattern allows a leading minus, so itemid can be negative; lookup here
            // matches Id only.
            var itemid = int.Parse(query.Groups["itemid"].Value);
            var commandName = query.Groups["commandName"].Value;
            
            var registerItem = _projectItemsViewModelBase.Items.FirstOrDefault(item => item.TemplatedItem.Id == itemid);
            if (registerItem != null)
            {
                _projectItemsViewModelBase.Select(registerItem);

                // ok we found the selected item, invoke the command now
                if (registerItem.Commands.TryGetValue(commandName, out var command))
                {
                    // A command that is unknown or cannot execute right now is skipped silently,
                    // and the response still returns the item's current state.
                    if (command.CanExecute(null))
                        command.Execute(null);
                }

                // fetch the newly updated register item
                var entity = _projectItemsViewModelBase.GetEntities().FirstOrDefault(item => item.Id == registerItem.TemplatedItem.Id);
                // When the entity no longer appears in GetEntities, the old entity is reused with
                // IsDeleted set, which the templated register writes out as _destroy.
                if (entity == null)
                {
                    entity = registerItem.TemplatedItem;
                    entity.IsDeleted = true;
                }

                var updatedRegisterItem = _projectItemsViewModelBase.CreateViewModelFromEntity(entity);

                return new WebApiResponse()
                {
                    Body = _register.CreateFormListItem(updatedRegisterItem).AsJson(false)
                };
            }

            // An id that matches no current item yields an empty response.
            return WebApiResponse.Empty;
        }
    }
}

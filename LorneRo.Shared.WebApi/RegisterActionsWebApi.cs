/*
 * Serves the "actions" register over the web API, with one extra query path that returns the
 * unfiltered action list for a draft template. A request carrying project_id, draft_template_id
 * and unfiltered=true gets a temporary selector view model, which is filled asynchronously,
 * serialised and disposed. Any other request goes to the base handler. The overrides take the list
 * entry's status, PDF flag and template name from the action's templated item.
 */
using LorneRo.Shared.ViewModel;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace LorneRo.Shared.WebApi
{
    public class RegisterActionsWebApi : RegisterWebApiTemplatedBase<ApeAction, ProjectActionViewModel>
    {
        public RegisterActionsWebApi(ProjectItemsViewModelBase<ApeAction, ProjectActionViewModel> projectActionsViewModel, IProjectStateContainer projectStateContainer)
            : base("actions", projectActionsViewModel)
        {
            this.ProjectStateContainer = projectStateContainer;
        }

        public override Task<WebApiResponse> Handle(WebApiRequest request)
        {
            var query = GetMatchingRegex(request);
            var queryparams = ParseQueryString(query.Groups["queryString"].Value);

            // are we asking for the sampling items?
            if (queryparams["project_id"].Any() && queryparams["draft_template_id"].Any() && queryparams["unfiltered"].FirstOrDefault() == "true")
            {
                // The response is completed from the UpdateItems callback rather than on return,
                // so the caller's task stays pending until the selector has loaded its items.
                var task = new TaskCompletionSource<WebApiResponse>();
                var projectId = queryparams["project_id"].FirstOrDefault().ToInt32();
                var draftTemplateId = queryparams["draft_template_id"].FirstOrDefault().ToInt32();

                var vm = new ProjectActionsSelectorViewModel(ProjectStateContainer, draftTemplateId);
                vm.UpdateItems(() =>
                {
                    try
                    {
                        task.SetResult(new WebApiResponse()
                        {
                            Body = vm.Items.Where(item => item.IsVisible).Select(item => CreateFormListItemInternal(item)).AsJson(false)
                        });
                    }
                    catch (Exception ex)
                    {
                        // A failure while projecting or serialising still completes the task, as
                        // an exception response, so the caller is never left waiting.
                        task.SetResult(WebApiResponse.Exception(ex));
                    }
                    finally
                    {
                        // The selector lives only for this request and is disposed after the
                        // result is set, on both the success and the failure path.
                        vm.Dispose();
                    }
                });

                return task.Task;
            }

            return base.Handle(request);
        }

        protected override int GetStatus(ProjectActionViewModel viewModel)
        {
            var value = viewModel.TemplatedItem?.Status;
            return (int)value.Value;
        }

        protected override bool HasPdf(ProjectActionViewModel viewModel)
        {
            return viewModel.HasPdf;
        }

        protected override object GetTemplate(ProjectActionViewModel viewModel, Template template)
        {
            // With an ActionType the template name gets the type appended: template "Inspection"
            // and type "Site" give "Inspection Site"; otherwise the base returns just the template
            // name.
            if (!string.IsNullOrWhiteSpace(viewModel.TemplatedItem.ActionType))
            {
                return new
                {
                    name = template.Name + " " + viewModel.TemplatedItem.ActionType
                };
            }

            return base.GetTemplate(viewModel, template);
        }
    }
}

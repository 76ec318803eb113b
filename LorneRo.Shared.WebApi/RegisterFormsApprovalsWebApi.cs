/*
 * Handles POST to /forms/approvals.json. It switches the forms view model into approvals mode and
 * stores the requested view and filters. It then hands the optional query string to the forms
 * register and waits for that register's response.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Shared.WebApi
{
    public class RegisterFormsApprovalsWebApi : WebApiBase
    {
        private ProjectFormsViewModel _viewModel;
        private FiltersWebApi<Form, ProjectFormViewModel, FormStatus> _filters;
        private RegisterFormsWebApi _register;

        public RegisterFormsApprovalsWebApi(ProjectFormsViewModel viewModel, RegisterFormsWebApi register, FiltersWebApi<Form, ProjectFormViewModel, FormStatus> filters) : base(@"^/forms/approvals.json(?<queryString>\?.+){0,1}$")
        {
            _viewModel = viewModel;
            _register = register;
            _filters = filters;
        }

        protected override WebApiResponse HandlePost(WebApiRequest request)
        {
            var matchingParameters = GetMatchingRegexParameters(request);

            var jBody = JObject.Parse(request.Options.Body);
            var view = jBody["view"].Value<string>();

            _viewModel.ApprovalsMode = true;
            
            if (view == "ToApprove")
            {
                _viewModel.ApprovalsFilter = view;
            }
            else
            {
                // Any other view is stored with each MyRequests occurrence removed, so
                // MyRequestsPending becomes Pending.
                _viewModel.ApprovalsRequestsFilter = view.Replace("MyRequests", "");
            }

            // filters arrives as a string that holds JSON, so its raw value is parsed a second
            // time.
            _filters.ProcessFilters("forms", JObject.Parse((jBody["filters"] as JValue).Value.ToString()));

            var queryString = ParseQueryString(matchingParameters["queryString"].FirstOrDefault());

            // .Result blocks until the register's task completes.
            return _register
                .HandleWithQueryString(queryString)
                .Result;
        }
    }
}

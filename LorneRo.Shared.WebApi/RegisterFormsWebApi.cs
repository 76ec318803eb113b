/*
 * Serves the forms register as JSON on RegisterWebApiTemplatedBase with the register name "forms".
 * Each request first takes the forms view model out of approvals mode, then defers to the base
 * handling. Each list item gains three approval fields on top of the base dictionary, and status
 * and PDF availability are read from the form view model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Shared.WebApi
{
    public class RegisterFormsWebApi : RegisterWebApiTemplatedBase<Form, ProjectFormViewModel>
    {
        private readonly ProjectItemsViewModelBase<Form, ProjectFormViewModel> _viewModel;

        public RegisterFormsWebApi(ProjectItemsViewModelBase<Form, ProjectFormViewModel> projectFormsViewModel)
            : base("forms", projectFormsViewModel)
        {
            _viewModel = projectFormsViewModel;
        }

        public override Task<WebApiResponse> Handle(WebApiRequest request)
        {
            (_viewModel as ProjectFormsViewModel).ApprovalsMode = false;
            return base.Handle(request);
        }

        protected override object CreateFormListItemInternal(ProjectFormViewModel viewModel)
        {
            // The base item is expected to be a Dictionary<string, object>; the as-cast yields
            // null otherwise.
            var baseItem = base.CreateFormListItemInternal(viewModel) as Dictionary<string, object>;
            // The three approval values are copied straight from the form entity under snake_case
            // keys.
            baseItem["approval_status"] = viewModel.TemplatedItem.ApprovalStatus;
            baseItem["approval_approver_id"] = viewModel.TemplatedItem.ApprovalApproverUserId;
            baseItem["approval_requester_id"] = viewModel.TemplatedItem.ApprovalRequesterUserId;
            return baseItem;
        }

        protected override int GetStatus(ProjectFormViewModel viewModel)
        {
            return (int)viewModel.TemplatedItem?.Status;
        }

        protected override bool HasPdf(ProjectFormViewModel viewModel)
        {
            return viewModel.HasPdf;
        }
    }
}

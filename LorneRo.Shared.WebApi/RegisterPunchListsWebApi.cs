/*
 * Turns punch list view models into JSON-ready rows for the register under the reports key. Each
 * row gives name, status, dates, WBS, companies, owner and creator names, error state and sync
 * flag.
 */
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Shared.WebApi
{
    public class RegisterPunchListsWebApi : RegisterWebApiBase<PunchList, ProjectPunchListViewModel>
    {
        public RegisterPunchListsWebApi(ProjectPunchListsViewModel projectPunchListsViewModel)
            : base("reports", projectPunchListsViewModel)
        {}

        protected override object CreateFormListItemInternal(ProjectPunchListViewModel viewModel)
        {
            // status falls back to 0 when the item or its status is null. synced is true only when
            // the unsubmitted transaction list exists and is empty.
            return new
            {
                id = viewModel.TemplatedItem.Id,
                name = viewModel.TemplatedItem?.Name,
                status = (int) (viewModel.TemplatedItem?.Status ?? 0),
                created_at = viewModel.CreatedAt,
                wbs = viewModel.WBS,
                companies = viewModel.Companies,
                owned_by = new
                {
                    name = viewModel?.OwnedBy?.Name
                },
                created_by = new
                {
                    name = viewModel?.CreatedBy?.Name
                },
                error_response = (int) viewModel?.ErrorResponse,
                apply_version = viewModel?.ApplyVersion,
                has_punchlist = viewModel.HasPunchList,
                synced = viewModel?.TemplatedItem?.UnsubmittedTransactionIds?.Count == 0
            };
        }
    }
}

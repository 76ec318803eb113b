/*
 * Punch-list register page built on the non-templated register base. It therefore registers its
 * own filter, navigation, operation, status and owner web APIs on top of the base set. Each of
 * them is bound to the punch-list view model captured in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using LorneRo.Shared.WebApi;
using LorneRo.Shared.ViewModel;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Andriod.Views
{
    public class ProjectPunchListsWebView : ProjectRegisterWebViewBase<PunchList, ProjectPunchListViewModel>
    {
        private ProjectPunchListsViewModel ProjectPunchListsViewModel
        {
            get;
            set;
        }

        public ProjectPunchListsWebView(ViewModelBase viewModel) : base("punch_lists", viewModel)
        {
            // The as-cast yields null when another view model type is passed in.
            // CreateRegisterWebApi and every API below then receive that null.
            ProjectPunchListsViewModel = viewModel as ProjectPunchListsViewModel;
        }

        protected override RegisterWebApiBase<PunchList, ProjectPunchListViewModel> CreateRegisterWebApi(
            ProjectItemsViewModelBase<PunchList, ProjectPunchListViewModel> viewModel)
        {
            // The parameter is ignored, and the view model stored by the constructor is passed
            // instead.
            return new RegisterPunchListsWebApi(ProjectPunchListsViewModel);
        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            // The base APIs come first, followed by these in the order listed. The execute API
            // also receives RegisterWebApi along with the view model.
            return base.InitializeWebApis().Concat(new List<WebApiBase>
                {
                    new FiltersWebApi<PunchList, ProjectPunchListViewModel, PunchListStatus>(ProjectPunchListsViewModel),
                    new RegisterItemNavigateWebApi<PunchList, ProjectPunchListViewModel>(ProjectPunchListsViewModel),
                    new RegisterItemOperationsWebApi<PunchList, ProjectPunchListViewModel>(ProjectPunchListsViewModel),
                    new RegisterItemOperationsExecuteWebApi<PunchList, ProjectPunchListViewModel>(RegisterWebApi, ProjectPunchListsViewModel),
                    new StatusesInUseWebApi<PunchList, ProjectPunchListViewModel, PunchListStatus>(ProjectPunchListsViewModel),
                    new OwnersWebApi<PunchList, ProjectPunchListViewModel>(ProjectPunchListsViewModel)
                }).ToList();
        }
    }
}

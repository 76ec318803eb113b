/*
 * Wires the drawings register page, registered under the "drawings" key, to its web APIs. The view
 * model passed in is cast once to ProjectDrawingsViewModel, and every added API reads that cast
 * value. The APIs cover the register itself, filters, item navigation, operations, WBS and filter
 * values in use, and project lookups. The operations-execute API also receives the base class's
 * RegisterWebApi, so it can work through the register API that CreateRegisterWebApi builds.
 */
using System.Collections.Generic;
using System.Linq;
using LorneRo.Shared.ViewModel;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.WebApi;
using System;

namespace LorneRo.Andriod.Views
{
    public class ProjectDrawingsWebView : ProjectRegisterWebViewBase<Drawing, ProjectDrawingViewModel>
    {
        private ProjectDrawingsViewModel ProjectDrawingsViewModel { get; set; }

        public ProjectDrawingsWebView(ViewModelBase viewModel) : base("drawings", viewModel)
        {
            // The as cast yields null for any view model that is not a ProjectDrawingsViewModel.
            ProjectDrawingsViewModel = viewModel as ProjectDrawingsViewModel;
        }

        protected override RegisterWebApiBase<Drawing, ProjectDrawingViewModel> CreateRegisterWebApi(ProjectItemsViewModelBase<Drawing, ProjectDrawingViewModel> viewModel)
        {
            // Ignores the viewModel argument and builds the register API from the cast field
            // instead.
            return new RegisterDrawingsWebApi(ProjectDrawingsViewModel);
        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            // Concat appends to the base list in order and keeps duplicates. Each FilterItemsInUse
            // entry pairs a Drawing property name (Status, Type, Current, Discipline, Rev) with
            // the JSON path it answers. For "Current" the Converter maps the string "Yes" to true
            // and any other value to false, so the flag filters as a boolean.
            return base.InitializeWebApis().Concat(new List<WebApiBase>()
            {
                new FiltersWebApi<Drawing, ProjectDrawingViewModel, int>(ProjectDrawingsViewModel),
                new RegisterItemNavigateWebApi<Drawing, ProjectDrawingViewModel>(ProjectDrawingsViewModel),
                new RegisterItemOperationsWebApi<Drawing, ProjectDrawingViewModel>(ProjectDrawingsViewModel),
                new RegisterItemOperationsExecuteWebApi<Drawing, ProjectDrawingViewModel>(RegisterWebApi, ProjectDrawingsViewModel),
                new WbsItemsInUseWebApi<Drawing, ProjectDrawingViewModel>(ProjectDrawingsViewModel),
                new FilterItemsInUseWebApi<Drawing, ProjectDrawingViewModel>(ProjectDrawingsViewModel, "Status", "statuses_in_use.json\\?type=drawing"),
                new FilterItemsInUseWebApi<Drawing, ProjectDrawingViewModel>(ProjectDrawingsViewModel, "Type", "drawing_types_in_use.json"),
                new FilterItemsInUseWebApi<Drawing, ProjectDrawingViewModel>(ProjectDrawingsViewModel, "Current", "drawing_current_flags_in_use.json")
                {
                    Converter = item => item == "Yes"
                },
                new FilterItemsInUseWebApi<Drawing, ProjectDrawingViewModel>(ProjectDrawingsViewModel, "Discipline", "drawing_disciplines_in_use.json"),
                new FilterItemsInUseWebApi<Drawing, ProjectDrawingViewModel>(ProjectDrawingsViewModel, "Rev", "drawing_revisions_in_use.json"),
                new ProjectStandardProjectsWebApi(ProjectDrawingsViewModel.ProjectStateContainer.CoreStateContainer, false),
                new ProjectCurrentProjectWebApi(ProjectDrawingsViewModel.ProjectStateContainer),
            }).ToList();
        }
    }
}

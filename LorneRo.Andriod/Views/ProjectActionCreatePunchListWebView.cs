/*
 * Builds the punch-list creation page on the shared project-item template under the
 * "createpunchlist" key. It adds one save API, bound to this view's own view model, to the base
 * APIs.
 */
using System.Collections.Generic;
using System.Linq;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Andriod.Views
{
    public class ProjectActionCreatePunchListWebView : ProjectItemTemplatedWebViewBase<Form>
    {
        public ProjectActionCreatePunchListWebView(ViewModelBase viewModel) : base("createpunchlist", viewModel)
        {

        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            // Union keeps the base APIs first and skips any added API that compares equal to one
            // already in the list.
            return base.InitializeWebApis().Union(new List<WebApiBase>()
            {
                new CreatePunchListSaveWebApi(ViewModel.ProjectStateContainer){ BoundViewModel = ViewModel }
            }).ToList();
        }
    }
}

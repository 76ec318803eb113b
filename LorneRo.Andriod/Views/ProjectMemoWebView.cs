/*
 * Memo page on the shared project-item template under the "memos" key. It appends a memo save API,
 * bound to this view's view model, after the base APIs.
 */
using System.Collections.Generic;
using System.Linq;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Andriod.Views
{
    public class ProjectMemoWebView : ProjectItemTemplatedWebViewBase<Memo>
    {
        public ProjectMemoWebView(ViewModelBase viewModel) : base("memos", viewModel)
        {

        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            return base.InitializeWebApis().Concat(new WebApiBase[]
            {
                new MemoSaveWebApi(ViewModel.ProjectStateContainer){ BoundViewModel = ViewModel }
            }).ToList();
        }
    }
}

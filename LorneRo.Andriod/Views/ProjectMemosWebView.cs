/*
 * Memo register page. It passes the "memos" register name to the templated base, which supplies
 * the template, status and filter APIs, and adds a memo register API and a companies-in-use API of
 * its own.
 */
using System.Collections.Generic;
using System.Linq;
using LorneRo.Shared.WebApi;
using LorneRo.Shared.ViewModel;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Andriod.Views
{
    public class ProjectMemosWebView : ProjectRegisterTemplatedWebViewBase<Memo, ProjectMemoViewModel, MemoStatus>
    {
        public ProjectMemosWebView(ViewModelBase viewModel) : base("memos", viewModel)
        {
        }

        protected override RegisterWebApiBase<Memo, ProjectMemoViewModel> CreateRegisterWebApi(
            ProjectItemsViewModelBase<Memo, ProjectMemoViewModel> viewModel)
        {
            return new RegisterMemosWebApi(viewModel);
        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            // The base list keeps its order and the companies API is appended. Concat does not
            // drop duplicates.
            return base.InitializeWebApis().Concat(new List<WebApiBase>
                {
                    new CompaniesInUseWebApi<Memo, ProjectMemoViewModel>(TemplatedViewModel)
                }).ToList();
        }
    }
}

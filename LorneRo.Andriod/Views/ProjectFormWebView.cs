/*
 * Item web view for the "forms" register. On top of its base web APIs, it exposes to the page the
 * saving of forms and actions, action types, project approvers and base form templates.
 */
using System.Collections.Generic;
using System.Linq;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Data.Storage.Model;
using Java.Interop;
using Microsoft.AppCenter.Crashes;

namespace LorneRo.Andriod.Views
{
    public class ProjectFormWebView : ProjectItemTemplatedWebViewBase<Form>
    {
        public ProjectFormWebView(ViewModelBase viewModel) : base("forms", viewModel)
        {
        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            // Union drops any element equal to one already in the base list. Only the form save
            // API is bound to the view model; the action save API is created without a
            // BoundViewModel.
            return base.InitializeWebApis().Union(new List<WebApiBase>()
            {
                new FormSaveWebApi(ViewModel.ProjectStateContainer)
                {
                    BoundViewModel = ViewModel,
                },
                new ActionSaveWebApi(ViewModel.ProjectStateContainer),
                new ActionTypeJsonWebApi(ViewModel.ProjectStateContainer),
                new ProjectApproversWebApi(ViewModel.ProjectStateContainer.CoreStateContainer),
                new FormBaseTemplatesWebApi(ViewModel.ProjectStateContainer)
            }).ToList();
        }
    }
}

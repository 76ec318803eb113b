/*
 * Item web view for the "actions" register. It adds a save API for actions, bound to the current
 * view model, to the web APIs its base class sets up.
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
    public class ProjectActionWebView : ProjectItemTemplatedWebViewBase<ApeAction>
    {
        public ProjectActionWebView(ViewModelBase viewModel) : base("actions", viewModel)
        {
        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            // Concat appends to the base list, so every base web API stays registered and the save
            // API comes after them.
            return base.InitializeWebApis().Concat(new WebApiBase[1]
            {
                new ActionSaveWebApi(ViewModel.ProjectStateContainer)
                {
                    BoundViewModel = ViewModel,
                },
            }).ToList();
        }
    }
}

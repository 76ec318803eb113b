/*
 * Register web view for actions, keyed "actions". Its options menu offers punch-list commands, and
 * its web APIs add company and action-type filters to the base register set. The shape of the menu
 * depends on which view-model commands exist and can run. When CreatePunchList can run, a submenu
 * with Create and View appears. When only ViewPunchLists can run, a single menu item appears. When
 * neither can run, no punch-list entry is added.
 */
using System.Collections.Generic;
using System.Linq;
using LorneRo.Andriod.Controls;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Data.Storage.Model;
using Java.Interop;

namespace LorneRo.Andriod.Views
{
    public class ProjectActionsWebView : ProjectRegisterTemplatedWebViewBase<ApeAction, ProjectActionViewModel, ApeActionStatus>
    {
        public ProjectActionsWebView(ViewModelBase viewModel) : base("actions", viewModel)
        {
        }

        protected override void CreateOptionsMenu(Android.Views.IMenu menu)
        {
            // The null-conditional checks make a missing view model, command table or command fall
            // through to the next branch instead of throwing.
            if (ViewModel?.Commands?.ContainsKey("CreatePunchList") == true && ViewModel.Commands["CreatePunchList"].CanExecute(null))
            {
                var punchList = menu.AddSubMenu("Punch lists", ApeAndriodApp.SecondaryButtonColor);
                punchList.Item.SetShowAsAction(Android.Views.ShowAsAction.WithText | Android.Views.ShowAsAction.IfRoom);
                punchList.Add("Create").SetOnMenuItemClickListener(new OnClickListenerDelegate<Android.Views.IMenuItem>(() => ViewModel.Commands["CreatePunchList"].Execute(null)));
                // The ViewPunchLists command is looked up only when this entry is clicked, not
                // when the menu is built.
                punchList.Add("View").SetOnMenuItemClickListener(new OnClickListenerDelegate<Android.Views.IMenuItem>(() => ViewModel.Commands["ViewPunchLists"].Execute(null)));
            }
            else if (ViewModel?.Commands?.ContainsKey("ViewPunchLists") == true && ViewModel.Commands["ViewPunchLists"].CanExecute(null))
            {
                // A single transparent menu item is shown when punch lists can be viewed but not
                // created, with its text visible when the bar has room.
                var punchList = menu.Add("Punch lists", Android.Graphics.Color.Transparent);
                punchList.SetShowAsAction(Android.Views.ShowAsAction.WithText | Android.Views.ShowAsAction.IfRoom);
                punchList.SetOnMenuItemClickListener(new OnClickListenerDelegate<Android.Views.IMenuItem>(() => ViewModel.Commands["ViewPunchLists"].Execute(null)));
            }
            
            // The base entries are added after the punch-list entries.
            base.CreateOptionsMenu(menu);
        }

        protected override RegisterWebApiBase<ApeAction, ProjectActionViewModel> CreateRegisterWebApi(ProjectItemsViewModelBase<ApeAction, ProjectActionViewModel> viewModel)
        {
            // Supplies the action-specific register API; the base InitializeWebApis calls this and
            // stores the result in RegisterWebApi.
            return new RegisterActionsWebApi(viewModel, viewModel.ProjectStateContainer);
        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            // Both filter APIs work on TemplatedViewModel; the second one is given the property
            // name Type and the file name action_types_in_use.json.
            return base.InitializeWebApis().Concat(new List<WebApiBase>()
            {
                new CompaniesInUseWebApi<ApeAction, ProjectActionViewModel>(TemplatedViewModel),
                new FilterItemsInUseWebApi<ApeAction, ProjectActionViewModel>(TemplatedViewModel, "Type", "action_types_in_use.json"),
            }).ToList();
        }
    }
}

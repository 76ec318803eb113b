/*
 * Backs the Forms menu with two fixed entries. GotoItem finds the menu entry keyed "ProjectForms"
 * and selects it, adding an Owner filter set to the current user's id for "My Forms" and no filter
 * for any other caption.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.ViewModel
{
    public class ProjectFormsMenuViewModelItem
    {
        public string Caption { get; set; }
    }

    public class ProjectFormsMenuViewModel : ViewModelBase
    {
        // app and serverApi required as can be used in contexts where list of subscribed projects should not be restricted based on the projectStateContainer (which was previously always passed in)
        public readonly IApp App;
        public readonly IServerApi ServerApi;
        public readonly ShellViewModel ShellViewModel;

        public string Header
        {
            get { return "Forms"; }
        }

        /// <summary>
        /// Filled once in the constructor; the captions added there must match the strings GotoItem
        /// compares against.
        /// </summary>
        public ObservableCollection<ProjectFormsMenuViewModelItem> Items { get; } = new ObservableCollection<ProjectFormsMenuViewModelItem>();

        public ProjectFormsMenuViewModel(IApp app, IServerApi serverApi, ShellViewModel shellViewModel)
        {
            App = app;
            ServerApi = serverApi;
            ShellViewModel = shellViewModel;

            Items.Add(new ProjectFormsMenuViewModelItem
            {
                Caption = "All Forms",
            });

            Items.Add(new ProjectFormsMenuViewModelItem
            {
                Caption = "My Forms",
            });
        }

        public void GotoItem(ProjectFormsMenuViewModelItem menuItem)
        {
            // Searches the sub-items of every main menu group and takes the first one keyed
            // "ProjectForms".
            var formTypes = ShellViewModel.MainMenu.SelectMany(item => item.Items).FirstOrDefault(item => item.Key == "ProjectForms");

            // Matching is by exact caption text; any caption other than "My Forms" gets the
            // unfiltered "All Forms" behaviour.
            if (menuItem.Caption == "My Forms")
                ShellViewModel.SelectMenuItem(formTypes, new Dictionary<string, string> { { "Owner", App.CurrentUser.Id.ToString() } });
            else
                ShellViewModel.SelectMenuItem(formTypes, new Dictionary<string, string>());
        }
    }
}

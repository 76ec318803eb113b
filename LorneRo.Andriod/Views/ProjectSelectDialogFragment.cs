/*
 * Shows a dialog listing the view model's projects with a search box that filters the list.
 * OnCreateDialog applies the dialog theme and uses the view model's Header as the title.
 * OnCreateView inflates the layout, builds the adapter and wires the search and click handlers,
 * which both read the stored Adapter. Clicking an unsubscribed project subscribes it; clicking a
 * subscribed one selects it and closes the dialog only if the shell's current project then matches
 * it.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using LorneRo.Shared.ViewModel;
using LorneRo.Andriod.Controls;

namespace LorneRo.Andriod.Views
{
    public class ProjectSelectDialogFragment : DialogFragment
    {
        ProjectSelectViewModel ViewModel;
        ProjectAdapter Adapter;

        public ProjectSelectDialogFragment(ProjectSelectViewModel viewModel)
        {
            this.ViewModel = viewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.project_select_dialog, container, false);
            var searchView = view.FindViewById<SearchView>(Resource.Id.projectSelectSearchView);
            searchView.QueryTextChange += SearchView_QueryTextChange;

            var projectAdapter = new ProjectAdapter(Activity, Resource.Layout.project_select_dialog_item, ViewModel.Projects);
            // Both event handlers read this field, so it is assigned before the handlers can fire.
            this.Adapter = projectAdapter;

            var listView = view.FindViewById<ListView>(Resource.Id.projectSelectListView);
            listView.Adapter = projectAdapter;
            listView.ItemClick += ListView_ItemClick;

            return view;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The style is set before base.OnCreateDialog so the dialog is built with DialogTheme.
            SetStyle(DialogFragmentStyle.Normal, Resource.Style.DialogTheme);
            var dialog = base.OnCreateDialog(savedInstanceState);
            dialog.SetTitle(ViewModel.Header);
            return dialog;
        }

        private void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            // Each change to the search text is passed straight to the adapter's filter.
            Adapter.Filter.InvokeFilter(e.NewText);
        }

        private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The clicked position is resolved through the adapter rather than through
            // ViewModel.Projects.
            var selectedItem = Adapter.GetItem(e.Position);
            if (!selectedItem.IsSubscribed)
            {
                // The project is subscribed but not selected, and the dialog stays open.
                ViewModel.SubscribeProject(selectedItem, true);
            }
            else
            {
                ViewModel.SelectProject(selectedItem);
                // The dialog closes only when the selection took effect, meaning the shell's
                // CurrentProject is now this item's container; otherwise it stays open.
                if (ViewModel.ShellViewModel.CurrentProject == selectedItem.ProjectStateContainer)
                {
                    Dismiss();
                }
            }
        }
    }
}

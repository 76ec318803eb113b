/*
 * Specializes the templated register web view for forms by adding an approvals toggle to the
 * options menu and two extra web APIs the page can call. When the view is navigated to, a
 * subscription keeps the toggle's badge in step with the view model's approvals count. Clicking
 * the toggle flips its checked state and colour, then has the page click its approval-filters
 * element through script. The web API list extends the base list with an approvals API wired to
 * the forms register API and the filters API. It also adds a route that answers with approval
 * totals as JSON once the view model has updated its items.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using LorneRo.Andriod.Controls;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using AndroidX.AppCompat.App;

namespace LorneRo.Andriod.Views
{
    public class ProjectFormsWebView : ProjectRegisterTemplatedWebViewBase<Form, ProjectFormViewModel, FormStatus>
    {
        protected ProjectFormsViewModel FormsViewModel => ViewModel as ProjectFormsViewModel;
        /// <summary>
        /// Kept so the count subscription can refresh the badge later; the null-conditional call
        /// means a count change before CreateOptionsMenu has run is ignored.
        /// </summary>
        private IMenuItem _approvalsItem;

        public ProjectFormsWebView(ViewModelBase viewModel) : base("forms", viewModel)
        {
            
        }

        public override void OnNavigatedTo(AppCompatActivity activity)
        {
            base.OnNavigatedTo(activity);

            // Each change of ApprovalsToActionCount re-reads the count into the badge; DisposeWith
            // ties the subscription's lifetime to the view model rather than to this view.
            ViewModel.ObserveProperty("ApprovalsToActionCount").Subscribe(args => { _approvalsItem?.SetBadge((ViewModel as ProjectFormsViewModel).ApprovalsToActionCount); }).DisposeWith(ViewModel);
        }

        protected override void CreateOptionsMenu(IMenu menu)
        {
            // The item starts checked and highlighted when the view model is already in approvals
            // mode, so a rebuilt menu matches the current state; if Add returns null the chain
            // stops and _approvalsItem stays null.
            _approvalsItem = menu.Add(ViewModel.Commands, "Approvals", FormsViewModel.ApprovalsMode ? ApeAndriodApp.SelectedColor : ApeAndriodApp.SecondaryButtonColor)?
                .SetBadge((ViewModel as ProjectFormsViewModel).ApprovalsToActionCount)?
                .SetChecked(FormsViewModel.ApprovalsMode)?
                .SetOnMenuItemClickListener(new OnClickListenerDelegate<IMenuItem>(item =>
                {
                    // Only the item's checked state and colour change here; the filtering itself
                    // is left to the page, through the simulated click on its approval-filters
                    // element.
                    var isChecked = !item.IsChecked;

                    item.SetChecked(isChecked);
                    item.SetBackgroundColor(isChecked ? ApeAndriodApp.SelectedColor : ApeAndriodApp.SecondaryButtonColor);

                    AssignedWebView.EvaluateJavascript("document.getElementById('approval-filters').click();", null);
                }));
            // Shown in the toolbar with its title when there is room, otherwise moved to the
            // overflow menu.
            _approvalsItem?.SetShowAsAction(ShowAsAction.IfRoom | ShowAsAction.WithText);

            base.CreateOptionsMenu(menu);
        }

        protected override RegisterWebApiBase<Form, ProjectFormViewModel> CreateRegisterWebApi(ProjectItemsViewModelBase<Form, ProjectFormViewModel> viewModel)
        {
            return new RegisterFormsWebApi(viewModel);
        }

        protected override System.Collections.Generic.List<WebApiBase> InitializeWebApis()
        {
            var webApis = base.InitializeWebApis();

            // FirstOrDefault yields null when the base list holds no matching filters API, and
            // that null is passed straight to the approvals API.
            var filterWebApi = webApis.OfType<FiltersWebApi<Form, ProjectFormViewModel, FormStatus>>().FirstOrDefault();

            // Union drops duplicates by default equality; the two new instances are fresh, so they
            // end up after the base APIs.
            return webApis.Union(new WebApiBase[]
            {
                new RegisterFormsApprovalsWebApi(ViewModel as ProjectFormsViewModel, RegisterWebApi as RegisterFormsWebApi, filterWebApi),
                new DelegateRouteWebApi("/forms/approvals_totals.json", GetApprovalsTotalsResponse)
            }).ToList();
        }

        /// <summary>
        /// The response is set only inside the UpdateItems callback, so the totals are read after
        /// the items refresh; this route sets no result any other way.
        /// </summary>
        protected void GetApprovalsTotalsResponse(WebApiRequest request, TaskCompletionSource<WebApiResponse> tcsResponse)
        {
            ViewModel.UpdateItems(() =>
            {
                tcsResponse.SetResult(new WebApiResponse
                {
                    Body = new
                    {
                        approvalsToApproveCount = FormsViewModel.ApprovalsToApproveCount,
                        approvalsRejectedCount = FormsViewModel.ApprovalsRejectedCount
                    }.AsJson()
                });
            });
        }
    }
}

/*
 * Base for register (list) web views that keep a page-side register in step with a view model's
 * item collection. When the view is shown, it waits for the items to update, then gathers
 * collection changes in 500 ms windows. Each batch becomes one JavaScript call on
 * window.ApeRegisters, run on the UI thread. Changes to the selected item's HasPdf, HasPunchList
 * or HasDrawing are pushed the same way, as a Replace. The page body embeds the project and
 * current user as hidden JSON. Turning changes into script relies on RegisterWebApi, which
 * InitializeWebApis creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using Container = LorneRo.Shared.ViewModel.Container;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Web;
using Android.Runtime;
using Android.Webkit;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using AndroidX.AppCompat.App;
using Java.Interop;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;

namespace LorneRo.Andriod.Views
{
    public abstract class ProjectRegisterWebViewBase<TEntity, TViewModel> : WebViewBase<ProjectItemsViewModelBase<TEntity, TViewModel>>
        where TEntity : EntityRoot
        where TViewModel : ProjectItemViewModelBase<TEntity>
    {
        protected string Register { get; set; }

        protected abstract RegisterWebApiBase<TEntity, TViewModel> CreateRegisterWebApi(ProjectItemsViewModelBase<TEntity, TViewModel> viewModel);

        protected RegisterWebApiBase<TEntity, TViewModel> RegisterWebApi { get; set; }

        public ProjectRegisterWebViewBase(string register, ViewModelBase viewModel) : base(viewModel)
        {
            Register = register;
            // AutoInit is set to false; this class calls window.ApeInit() itself once the items
            // have been updated in OnNavigatedTo.
            AutoInit = false;
        }

        /// <summary>
        /// For example, the register "actions" gives the base URL /actions.
        /// </summary>
        protected override string GetBaseUrl() => '/' + Register;

        public override void OnNavigatedTo(AppCompatActivity activity)
        {
            base.OnNavigatedTo(activity);

            // Each change of Selected re-wires the watch on the selected item's properties; the
            // subscription is disposed with the view model.
            ViewModel.ObserveProperty("Selected").Subscribe(args => OnSelectedItemChanged()).DisposeWith(ViewModel);

            ViewModel.UpdateItems(() =>
            {
                // The subscription is made inside the UpdateItems callback. Events are gathered
                // into 500 ms buffers, so a burst of adds or removes becomes one script run
                // instead of one run per change.
                Observable.FromEvent<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                    handler => (s, e) => handler(e),
                    handler => ViewModel.Items.CollectionChanged += handler,
                    handler => ViewModel.Items.CollectionChanged -= handler)
                    .Buffer(TimeSpan.FromMilliseconds(500))
                    .Subscribe(args =>
                    {
                        // Buffer also emits empty batches for quiet windows, and these are
                        // skipped.
                        if (args.Count > 0)
                        {
                            Items_CollectionChanged(args);
                        }
                        
                    }).DisposeWith(ViewModel);

                // The page is initialised only after the collection subscription is in place, and
                // on the UI thread, since the WebView must be driven from it.
                Container.Get<IApp>().RunOnUi(() => EvaluateJavascriptWhenReady("window.ApeInit();"));
            });
        }

        protected void OnSelectedItemChanged()
        {
            // With no selection, the subscription held under SelectedItemPropsChanges is disposed.
            // Otherwise SwapAndHoldDisposable stores the new subscription under that same key in
            // place of the previous one.
            if (ViewModel.Selected == null)
            {
                ViewModel.Dispose("SelectedItemPropsChanges");
            }
            else
            {
                ViewModel.Selected.ObserveProperties(new[] { "HasPdf", "HasPunchList", "HasDrawing" })
                    .Subscribe(args => OnSelectedItemPropertyChange()).SwapAndHoldDisposable(ViewModel,
                        "SelectedItemPropsChanges");
            }
        }

        private void OnSelectedItemPropertyChange()
        {
            // The selected item is reported as a Replace with itself as both old and new item, so
            // the page updates that row if it is in the filter.
            var args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, ViewModel.Selected, ViewModel.Selected);
            var list = new List<NotifyCollectionChangedEventArgs>
            {
                args
            };
            Items_CollectionChanged(list);
        }

        private void Items_CollectionChanged(IList<NotifyCollectionChangedEventArgs> args)
        {
            // A Reset anywhere in the batch makes the page reset its whole register, and every
            // other change in that batch is dropped.
            if (args.Any(item => item.Action == NotifyCollectionChangedAction.Reset))
            {
                Container.Get<IApp>()
                        .RunOnUi(() => EvaluateJavascriptWhenReady($"if(window.ApeRegisters) {{ window.ApeRegisters.reset(); }}"));
                return;
            }

            // Each change becomes a statement or an empty string, and they are joined into one
            // guarded script. For example, an add followed by a remove gives
            // window.ApeRegisters.insert({...});window.ApeRegisters.delete(7); inside
            // if(window.ApeRegisters).
            var functionCalls = string.Join("", args.Select(GetJavascriptActionForChange));
            Container.Get<IApp>().RunOnUi(() => EvaluateJavascriptWhenReady($"if(window.ApeRegisters) {{ {functionCalls}}}"));
        }

        private string GetJavascriptActionForChange(NotifyCollectionChangedEventArgs e)
        {
            string action = null;
            string args = null;
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Only the first item of an add is read, and an item outside the current filter is
                // not inserted.
                var item = e.NewItems.OfType<TViewModel>().First();
                if (!ViewModel.IsInFilter(item))
                {
                    return string.Empty;
                }

                action = "insert";
                args = RegisterWebApi.CreateFormListItem(item).AsJson();
            }
            else if (e.Action == NotifyCollectionChangedAction.Move || e.Action == NotifyCollectionChangedAction.Replace)
            {
                // Move and Replace both become an update, but only for an item in the filter; an
                // item outside it gives no call.
                var newItem = e.NewItems.OfType<TViewModel>().First();

                if (ViewModel.IsInFilter(newItem))
                {
                    action = "update";
                    args = RegisterWebApi.CreateFormListItem(newItem).AsJson();
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                action = "delete";
                // Delete is sent with the removed item's id whether or not that item was in the
                // filter.
                args = e.OldItems.OfType<TViewModel>().First().TemplatedItem.Id.ToString();
            }

            // A missing action or blank argument yields an empty string, so that change adds
            // nothing to the script.
            return !string.IsNullOrWhiteSpace(action) && !string.IsNullOrWhiteSpace(args) ? $"window.ApeRegisters.{action}({args});" : string.Empty;
        }

        protected override void GenerateBasePageBody(TextWriter container)
        {
            var projectStateContainer = ViewModel.ProjectStateContainer;
            var coreState = projectStateContainer.CoreStateContainer;
            // The project is looked up again in the core state by id and serialized. The JSON is
            // then HTML-encoded so it can sit inside a hidden textarea without breaking the
            // markup.
            var projectJson = JsonConvert.SerializeObject(coreState.Projects.GetById(projectStateContainer.Project.Id));
            container.AppendFormat("<textarea id=\"project-json\" style=\"display: none\">{0}</textarea>", HttpUtility.HtmlEncode(projectJson));
            container.AppendLine("");

            // The current user is found from the email the server API is connected with.
            var user = coreState.GetUserFromEmail(coreState.ServerApi.ConnectedEmail);
            var userJson = JsonConvert.SerializeObject(user);
            container.AppendFormat("<textarea id=\"current-user-json\" style=\"display: none\">{0}</textarea>", HttpUtility.HtmlEncode(userJson));
            container.AppendLine("");

            // The register name becomes the data-register-type attribute of the page's mount
            // element.
            container.AppendLine($"<div id=\"app_register\" data-register-type=\"{Register}\" style=\"flex: 1\" />");
        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            // RegisterWebApi is kept because turning changes into script uses it to build list
            // items; subclasses append their own APIs to this list.
            RegisterWebApi = CreateRegisterWebApi(ViewModel);
            var list = new List<WebApiBase>
            {
                RegisterWebApi,
                new WbsItemsWebApi(ViewModel.ProjectStateContainer),
                new SessionContextWebApi(ViewModel.ProjectStateContainer),
            };
            return list;
        }
    }

}

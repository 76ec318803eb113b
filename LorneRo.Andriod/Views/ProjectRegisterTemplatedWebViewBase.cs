/*
 * Adds template-aware behaviour to a register web view. The Create action-bar item either runs the
 * view model's Create command directly or, when published templates exist, opens a filterable
 * popup that lists them. The class also supplies the extra web APIs a templated register page
 * uses. The popup and its anchor sit in two fields from when it is shown until it is dismissed.
 * SizePopupWindowToContent reads them whenever the layout, the filter text or the popup content
 * changes. OnNavigatedTo subscribes to template changes so the options menu is rebuilt.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using LorneRo.Andriod.Controls;
using AndroidX.AppCompat.App;
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using System.Reactive.Linq;
using LorneRo.Shared.WebApi;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Andriod.Views
{
    public abstract class ProjectRegisterTemplatedWebViewBase<TEntity, TViewModel, TStatus> :
                              ProjectRegisterWebViewBase<TEntity, TViewModel>
                              where TEntity : EntityRoot, IFormBase, ILazyEntityRoot 
                              where TViewModel : ProjectTemplatedItemViewModelBase<TEntity> 
                              where TStatus : struct
    {
        /// <summary>
        /// Null when ViewModel is not a templated items view model of these type arguments.
        /// </summary>
        protected ProjectTemplatedItemsViewModelBase<TEntity, TViewModel> TemplatedViewModel
        {
            get
            {
                return ViewModel as ProjectTemplatedItemsViewModelBase<TEntity, TViewModel>;
            }
        }

        /// <summary>
        /// Both fields are set when the template popup is shown and cleared on dismiss, so a null
        /// value means no popup is open.
        /// </summary>
        private View _currentPopupWindowAnchor;
        private PopupWindow _currentPopupWindow;

        public ProjectRegisterTemplatedWebViewBase(string register, ViewModelBase viewModel) : base(register, viewModel)
        {

        }

        /// <summary>
        /// A layout size change alters the height available below the anchor, so an open popup is
        /// re-fitted.
        /// </summary>
        public override void OnLayoutSizeChanged(int height)
        {
            base.OnLayoutSizeChanged(height);
            SizePopupWindowToContent();
        }

        /// <summary>
        /// Does nothing unless a popup, its content and its anchor are all present.
        /// </summary>
        protected void SizePopupWindowToContent()
        {
            var popupWindow = _currentPopupWindow;
            var anchor = _currentPopupWindowAnchor;
            if (popupWindow == null || popupWindow.ContentView == null || anchor == null)
            {
                return;
            }

            // The y offset of minus the anchor height matches the offset passed to ShowAsDropDown,
            // so the height is measured from where the popup actually starts.
            var availableHeight = popupWindow.GetMaxAvailableHeight(anchor, anchor.Height * -1, false);
            var scrollView = popupWindow.ContentView.FindViewById<ScrollView>(Resource.Id.sfoSelector_listScroller);
            var filterEditTextHeight = popupWindow.ContentView.FindViewById<EditText>(Resource.Id.sfoSelector_filterText).Height;
            var container = popupWindow.ContentView.FindViewById<LinearLayout>(Resource.Id.sfoSelector_itemsContainer);
            // Measuring with Unspecified gives the list's full natural height, regardless of how
            // tall the scroll view is now.
            container.Measure(View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            var measuredHeight = container.MeasuredHeight;
            // Example: with 800 px available, a 100 px filter box and a 1000 px list, the scroll
            // view gets 700 px. A 400 px list stays at 400 px.
            if (measuredHeight + filterEditTextHeight > availableHeight)
            {
                measuredHeight = availableHeight - filterEditTextHeight;
            }

            var scrollViewLayout = scrollView.LayoutParameters;
            // Layout parameters are reassigned only on a real change. Each assignment requests a
            // new layout, which fires the content's LayoutChange handler and calls this method
            // again.
            if (scrollViewLayout.Height != measuredHeight)
            {
                scrollViewLayout.Height = measuredHeight;
                scrollView.LayoutParameters = scrollViewLayout;
            }
        }
        public override void OnNavigatedTo(AppCompatActivity activity)
        {
            base.OnNavigatedTo(activity);

            // Sample limits menu rebuilds to at most one per second when PublishedTemplates
            // changes in bursts. The rebuild is posted to the UI thread, and the subscription is
            // handed to the view model through HoldDisposable.
            ViewModel.ObserveProperty(nameof(TemplatedViewModel.PublishedTemplates))
                .Sample(TimeSpan.FromSeconds(1))
                .Subscribe(args =>
                {
                    Container.Get<IApp>().RunOnUi(() => MainActivity.Instance.InvalidateOptionsMenu());
                }).HoldDisposable(ViewModel);

            // The notifier is registered on the view model under a fixed key name, so repeated
            // navigation always uses the same key.
            new WebViewTransactionNotifier(this, ViewModel.ProjectStateContainer).SwapAndHoldDisposable(ViewModel, nameof(WebViewTransactionNotifier));
        }

        protected override void CreateOptionsMenu(IMenu menu)
        {
            base.CreateOptionsMenu(menu);

            // The Create item is added only when the view model has a "Create" command and that
            // command can execute with a null parameter.
            if (ViewModel?.Commands?.ContainsKey("Create") == true && ViewModel.Commands["Create"].CanExecute(null))
            {
                var createItem = menu.Add("Create", ApeAndriodApp.PrimaryButtonColor);
                createItem.SetShowAsAction(ShowAsAction.Always | ShowAsAction.WithText);

                var publishedTemplates = TemplatedViewModel?.PublishedTemplates;

                // With no published templates, tapping Create runs the command directly. Otherwise
                // it opens the template picker popup.
                if (publishedTemplates.Count == 0)
                {
                    createItem.SetOnMenuItemClickListener(new OnClickListenerDelegate<IMenuItem>(() => ViewModel.Commands["Create"].Execute(null)));
                }
                else
                {
                    createItem.SetOnMenuItemClickListener(new OnClickListenerDelegate<IMenuItem>(() =>
                    {
                        // The popup is anchored to the action-bar view that shows the Create item,
                        // found by its item id.
                        var menuItemView = MainActivity.Instance.FindViewById(createItem.ItemId);
                        var popupWindow = new PopupWindow(Activity);
                        popupWindow.Focusable = true;
                        // The popup is 220 dp wide. Each row takes that width and allows up to 100
                        // lines, so long template names wrap instead of widening the popup.
                        popupWindow.Width = new DisplayPixels(220).ToPixels();
                        popupWindow.Height = WindowManagerLayoutParams.WrapContent;
                        popupWindow.SetBackgroundDrawable(Activity.GetDrawable(Resource.Drawable.spinner_dropdown));
                        popupWindow.Elevation = 20;

                        var popupWindowContent = Activity.LayoutInflater.Inflate(Resource.Layout.ape_sfo_selector, null) as LinearLayout;
                        var selectorItemsContainer = popupWindowContent.FindViewById<LinearLayout>(Resource.Id.sfoSelector_itemsContainer);


                        // Maps each template to its row so the filter handler can show or hide
                        // rows without searching the container.
                        var lookup = new Dictionary<SectionFieldOption, TextView>();

                        publishedTemplates.ForEach(item =>
                        {
                            var textView = new TextView(Activity);
                            textView.LayoutParameters = new LinearLayout.LayoutParams(popupWindow.Width, ViewGroup.LayoutParams.WrapContent);
                            var padding = new DisplayPixels(10).ToPixels();
                            textView.SetPadding(padding, padding, padding, padding);
                            textView.SetTextColor(Color.Argb(255, 32, 32, 32));
                            textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                            textView.SetMaxLines(100);
                            textView.Text = item.Text?.Trim() ?? string.Empty;
                            textView.Click += (s, e) =>
                            {
                                // Picking a row only sets IsSelected on that template and closes
                                // the popup. The Create command is not run here.
                                item.IsSelected = true;
                                popupWindow.Dismiss();
                            };

                            selectorItemsContainer.AddView(textView);
                            lookup[item] = textView;
                        });
                        var filterEditText = popupWindowContent.FindViewById<EditText>(Resource.Id.sfoSelector_filterText);
                        filterEditText.SetTextColor(Color.Argb(255, 32, 32, 32));
                        // On every edit, each row is shown when its template text contains the
                        // filter text ignoring case and hidden otherwise. The list is then
                        // re-fitted, because hiding rows changes its height.
                        filterEditText.TextChanged += (s, e) =>
                        {
                            var filterText = e.Text.ToString();
                            lookup.ToList().ForEach(item =>
                            {
                                item.Value.Visibility = item.Key.Text.ContainsIgnoreCase(filterText) ? ViewStates.Visible : ViewStates.Gone;
                            });
                            SizePopupWindowToContent();
                        };

                        popupWindow.ContentView = popupWindowContent;
                        // A y offset of minus the item's height puts the popup's top level with
                        // the top of the Create item.
                        popupWindow.ShowAsDropDown(menuItemView, 0, menuItemView.Height * -1, GravityFlags.CenterHorizontal);
                        _currentPopupWindow = popupWindow;
                        _currentPopupWindowAnchor = menuItemView;
                        // Clearing the fields on dismiss makes later size and layout events leave
                        // the closed popup alone.
                        popupWindow.DismissEvent += (s, e) => { _currentPopupWindow = null; _currentPopupWindowAnchor = null; };
                        // Re-fits the list on each content layout change, including the first
                        // layout after showing, when the rows get their real heights.
                        popupWindowContent.LayoutChange += (s, e) => SizePopupWindowToContent();

                    }));
                }
            }
        }

        /// <summary>
        /// Wires the template, WBS, owner, status, filter, navigation, operation, project and
        /// custom-filter APIs to the templated view model.
        /// </summary>
        protected override List<WebApiBase> InitializeWebApis()
        {
            var baseWebApis = base.InitializeWebApis();
            var webApis = new List<WebApiBase>();
            webApis.Add(new TemplatesInUseWebApi<TEntity, TViewModel>(TemplatedViewModel));
            webApis.Add(new WbsItemsInUseWebApi<TEntity, TViewModel>(TemplatedViewModel));
            webApis.Add(new OwnersWebApi<TEntity, TViewModel>(TemplatedViewModel));
            webApis.Add(new StatusesInUseWebApi<TEntity, TViewModel, TStatus>(TemplatedViewModel));
            webApis.Add(new FiltersWebApi<TEntity, TViewModel, TStatus>(TemplatedViewModel));
            webApis.Add(new RegisterItemNavigateWebApi<TEntity, TViewModel>(TemplatedViewModel));
            webApis.Add(new RegisterItemOperationsWebApi<TEntity, TViewModel>(TemplatedViewModel));
            webApis.Add(new RegisterItemOperationsExecuteWebApi<TEntity, TViewModel>(RegisterWebApi, TemplatedViewModel));
            webApis.Add(new ProjectStandardProjectsWebApi(TemplatedViewModel.ProjectStateContainer.CoreStateContainer, isOnRegister: true));
            webApis.Add(new ProjectCurrentProjectWebApi(TemplatedViewModel.ProjectStateContainer));
            webApis.Add(new CustomFilterValuesInUseWebApi<TEntity, TViewModel>(TemplatedViewModel));
            // Union keeps the base APIs first and drops any entry that compares equal to one
            // already present under WebApiBase equality.
            return baseWebApis.Union(webApis).ToList();
        }
    }
}

/*
 * Builds the app's main shell screen on Android. It connects the navigation drawer menu to the
 * view model's menu tree, a pull-up site assistant panel and status and lockout text.
 * OnNavigatedTo wires every event handler, preloads web views and sets up the assistant panel, and
 * Dispose later detaches those handlers. BindMenu matches drawer items to model items by the text
 * of their resource id names. It runs again whenever the menu, the current item or a command's
 * executability changes. Selections from the drawer or the header go through
 * ModelMenuItemSelected, which opens a dialog, runs a command or selects the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Fragment.App;
using VelteVik.Common;
using LorneRo.Shared.ViewModel;
using Google.Android.Material.Navigation;
using Microsoft.AppCenter.Analytics;
using Android.Runtime;
using System.ComponentModel;
using Container = LorneRo.Shared.ViewModel.Container;
using Android.Views.Accessibility;
using Android.Webkit;
using Microsoft.AppCenter.Crashes;
using MenuItem = LorneRo.Shared.ViewModel.MenuItem;

namespace LorneRo.Andriod.Views
{
    public class ShellView : ViewBase<ShellViewModel>
    {
        /// <summary>
        /// Set on every OnNavigatedTo, so it refers to the shell that was navigated to most
        /// recently.
        /// </summary>
        public static ShellView Current { get; private set; }

        /// <summary>
        /// Kept so Dispose can detach the same delegate; a null value is what lets
        /// InitSiteAssistantContainer attach a new one.
        /// </summary>
        private EventHandler<View.TouchEventArgs> _siteAssistantButtonHandler;
        /// <summary>
        /// Start of the current 2.5-second window for counting taps on the version text, in
        /// DateTime ticks.
        /// </summary>
        private long _backExitFirstPressTicks;
        private long _versionClickCount;

        public override int ResourceId => Resource.Layout.LayoutShell;

        private bool SiteAssistantVisible { get; set; } = true;

        public ShellView(ViewModelBase viewModel) : base(viewModel)
        {
        }

        public override void OnNavigatedTo(AppCompatActivity activity)
        {
            base.OnNavigatedTo(activity);

            // The header is hidden but keeps its layout space, while the navigation stub is shown.
            Current = this;

            (Activity as Activity).FindViewById(Resource.Id.shellHeaderView).Visibility = ViewStates.Invisible;
            (Activity as Activity).FindViewById(Resource.Id.viewStubNavigation).Visibility = ViewStates.Visible;

            ViewModel.MenuChanged += OnViewModelMenuChanged;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Handlers are subscribed before the first bind, so later menu or property changes
            // rebind the drawer.
            BindMenu();

            if (ApeConstants.ManageNavigationInForm)
            {
                Container.Get<IApp>().EnableNavigation();
            }

            var drawerLayout = (Activity as Activity).FindViewById<DrawerLayout>(Resource.Id.drawerLayout);
            drawerLayout.DrawerOpened += DrawerLayout_DrawerOpened;
            drawerLayout.DrawerSlide += DrawerLayout_DrawerSlide;

            var toolbar = (Activity as Activity).FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            var headerView = (Activity as Activity).FindViewById<LinearLayout>(Resource.Id.navigationHeaderViewContainer);
            // Matches the drawer header's height to the toolbar's current height, as measured at
            // this moment.
            headerView.LayoutParameters.Height = toolbar.Height;

            var navigationView = (Activity as Activity).FindViewById<NavigationView>(Resource.Id.navigationView);
            navigationView.NavigationItemSelected += NavigationView_NavigationItemSelected;

            // Two web views load at once; the other two are staggered to 3 s and 6 s, and RunOnUi
            // brings those loads back onto the UI thread. The app is resolved before the delays
            // start.
            PreloadWebView(Resource.Id.imageViewCardImage);
            PreloadWebView(Resource.Id.webViewContents);
            var app = Container.Get<IApp>();
            Task.Delay(3000).ContinueWith(task => app.RunOnUi(() =>
                PreloadWebView(Resource.Id.webViewProposalSecuring)));
            Task.Delay(6000).ContinueWith(task => app.RunOnUi(() =>
                PreloadWebView(Resource.Id.webViewHelp)));
            
            InitSiteAssistantContainer();

            if (ViewModel.CurrentProject == null)
            {
                // With no project selected, the project selection dialog opens straight away
                // through the same path as a header tap.
                HeaderClick();
            }
        }

        /// <summary>
        /// Positions the assistant panel and wires a gesture detector to the assistant button, so
        /// gestures on the button show or hide the panel.
        /// </summary>
        public void InitSiteAssistantContainer()
        {
            var siteAssistantContainer = (Activity as Activity).FindViewById<View>(Resource.Id.siteAssistantContainer);
            var siteAssistantButton = (Activity as Activity).FindViewById<Button>(Resource.Id.siteAssistantButtonView);

            var rootLayout = (Activity as Activity).FindViewById<View>(Resource.Id.viewStubNavigation);
            (Activity as Activity).FindViewById<View>(Resource.Id.viewStubNavigation).LayoutChange += ShellView_LayoutChange;

            // ShouldShow narrows the panel to the converted 900 width and centres it when the root
            // is wider. It then asks the view model to load the assistant and animates the panel
            // to its layout position (translation 0).
            var detector = new GestureDetector(Application.Context, new SiteAssistantGestureListener()
            {
                ShouldShow = () =>
                {
                    // attempt to fix a glitch with increasing size of site assistant on tablets at startup time
                    var maxWidth = DisplayPixels.DisplayPxToPx(900);
                    if (rootLayout.Width > maxWidth)
                    {
                        var sparams = new RelativeLayout.LayoutParams(siteAssistantContainer.LayoutParameters);
                        sparams.AddRule(LayoutRules.CenterInParent);
                        sparams.Width = maxWidth;
                        siteAssistantContainer.LayoutParameters = sparams;
                    }

                    ViewModel.LoadSiteAssistant();
                    siteAssistantContainer.Animate().TranslationY(0f);
                },
                ShouldHide = () => { HideSiteAssistant(); }
            });

            // Only the first call attaches a touch handler, and that handler keeps its own
            // detector. A detector made by a later call stays unused until Dispose clears the
            // field.
            if (_siteAssistantButtonHandler == null)
            {
                _siteAssistantButtonHandler = (s, e) => { detector.OnTouchEvent(e.Event); };
                siteAssistantButton.Touch += _siteAssistantButtonHandler;
            }

            (Container.Get<IApp>() as ApeAndriodApp).SetSiteButtonAssistantVisibility();

            // Setting the site assistant to the full width of the screen now that we are using an overlay. The placemnet within the layout is suspect.
            siteAssistantContainer.LayoutParameters = new RelativeLayout.LayoutParams(siteAssistantContainer.LayoutParameters)
            {
                Width = ViewGroup.LayoutParams.MatchParent
            };


            // The panel is pushed down only while its current y is under 255, so only a strip the
            // button's height stays visible. For example, root height 1200, button height 80 and y
            // 300 give a translation of 820.
            if (siteAssistantContainer.GetY() < 255)
            {
                siteAssistantContainer.TranslationY = rootLayout.Height - siteAssistantButton.Height - siteAssistantContainer.GetY();
            }
        }

        /// <summary>
        /// Animates the panel down to its collapsed position. After the animation it resets the
        /// width to full, hides the soft keyboard, and then re-checks the position.
        /// </summary>
        public void HideSiteAssistant()
        {
            var siteAssistantButton = (Activity as Activity).FindViewById<Button>(Resource.Id.siteAssistantButtonView);
            var siteAssistantContainer = (Activity as Activity).FindViewById<View>(Resource.Id.siteAssistantContainer);
            var rootLayout = (Activity as Activity).FindViewById<View>(Resource.Id.viewStubNavigation);

            siteAssistantContainer.Animate()
                .TranslationY(
                    rootLayout.Height - siteAssistantButton.Height - siteAssistantContainer.GetY())
                .WithEndAction(new RunnableAction(() =>
                {
                    // attempting to restore site assistant size to correct size after a glitch when the soft keyboard size animation completes on tablets
                    siteAssistantContainer.LayoutParameters = new RelativeLayout.LayoutParams(siteAssistantContainer.LayoutParameters)
                    {
                        Width = ViewGroup.LayoutParams.MatchParent
                    };
                    Container.Get<ApeAndriodApp>()?.HideSoftKeyboard();
                    PositionSiteAssistant();
                }));
        }

        /// <summary>
        /// Re-collapses the panel after a layout change, unless a view animation is still attached.
        /// </summary>
        private void PositionSiteAssistant()
        {
            var siteAssistantContainer = (Activity as Activity).FindViewById<View>(Resource.Id.siteAssistantContainer);

            // if animating in/out, try again soon
            if (siteAssistantContainer.Animation != null)
            {
                // Polls again every 112 ms until no view animation is attached to the container.
                Task.Delay(112)
                    .ContinueOnUi(t => PositionSiteAssistant());
                return;
            }

            // if site assistant has been sent off-screen at the bottom for dismiss, abort; if it was sent off-screen at the top due to a resize
            // in order to display the soft keyboard, restore its original position. Android's soft keyboard animates independently of screen
            // resize events, so we need a way to abort *here* so we don't fight with the soft keyboard animation.
            if (siteAssistantContainer.Animation == null && siteAssistantContainer.TranslationY != 0f)
            {
                var siteAssistantButton = (Activity as Activity).FindViewById<Button>(Resource.Id.siteAssistantButtonView);
                var rootLayout = (Activity as Activity).FindViewById<View>(Resource.Id.viewStubNavigation);

                /* WebView site assistant window getting stuck under keyboard fix: acquire the current translation amount of zero
                 * then set it back to the default position and then subtract the returned translation amount later to force an
                 * animation event. WebView doesn't notify that it has changed within a bounding box like native control even set to
                 * 100% width/height of parent view, and native button doesn't animate to ensure the correct order of animations. */
                siteAssistantContainer.TranslationY = 0;
                // Because TranslationY was just set to 0, GetY now returns the untranslated top.
                // The new translation therefore leaves the panel's top edge the button's height
                // above the root's bottom. For example, height 1000, button height 60 and top 200
                // give 740.
                siteAssistantContainer.TranslationY = rootLayout.Height - siteAssistantButton.Height - siteAssistantContainer.GetY() - siteAssistantContainer.TranslationY;
            }
        }

        /// <summary>
        /// Layout callbacks that don't move any edge are ignored, so only real resizes, such as a
        /// soft keyboard appearing, reposition the panel.
        /// </summary>
        private void ShellView_LayoutChange(object sender, View.LayoutChangeEventArgs e)
        {
            if (e.HasChanged())
            {
                PositionSiteAssistant();
            }
        }

        public void PreloadWebView(int resourceId)
        {
            PreloadWebView((Activity as Activity).FindViewById<WebView>(resourceId));
        }

        public void PreloadWebView(WebView webView)
        {
            // A new PreloadWebView is created for each call, bound to this shell's view model, and
            // generates content for the given web view.
            new PreloadWebView(ViewModel) { AssignedWebView = webView}.GenerateWebViewContent();
        }

        /// <summary>
        /// Either property of a pair refreshes both the text and the visibility of its label.
        /// Invisible hides the label but keeps its space.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.CurrentMenuItem):
                    // A change of the current item rebinds the whole menu, so the checked state
                    // moves to the new item.
                    BindMenu();
                    break;

                case nameof(ViewModel.StatusMessage):
                case nameof(ViewModel.ShouldShowStatusMessage):
                    {
                        var txtStatus = (Activity as Activity).FindViewById<TextView>(Resource.Id.txtStatus);
                        txtStatus.Text = ViewModel.StatusMessage;
                        txtStatus.Visibility = ViewModel.ShouldShowStatusMessage ? ViewStates.Visible : ViewStates.Invisible;
                    }
                    break;

                case nameof(ViewModel.LockoutMessage):
                case nameof(ViewModel.HasLockoutMessage):
                    {
                        var txtLockout = (Activity as Activity).FindViewById<TextView>(Resource.Id.txtLockout);
                        txtLockout.Text = ViewModel.LockoutMessage;
                        txtLockout.Visibility = ViewModel.HasLockoutMessage ? ViewStates.Visible : ViewStates.Invisible;
                    }
                    break;

                    // no default
            }
        }

        /// <summary>
        /// Brings the navigation view to the front on every slide step, so the drawer header is
        /// drawn above the other content while the drawer moves.
        /// </summary>
        private void DrawerLayout_DrawerSlide(object sender, DrawerLayout.DrawerSlideEventArgs e)
        {
            var headerView = (Activity as Activity).FindViewById<NavigationView>(Resource.Id.navigationView);
            //update the headerview in navigation view on the fly
            headerView?.BringToFront();
        }

        private void DrawerLayout_DrawerOpened(object sender, DrawerLayout.DrawerOpenedEventArgs e)
        {
            var headerView = (Activity as Activity).FindViewById<NavigationView>(Resource.Id.navigationView);
            //update the headerview in navigation view when drawer is opened
            //otherwise left action/swipe clicking on navigation item will hide the header view.
            headerView?.BringToFront();
        }

        private void OnViewModelMenuChanged(object sender, EventArgs e)
        {
            BindMenu();
        }

        /// <summary>
        /// Walks every drawer item and matches it to a model item by the part of its resource id
        /// name before the first underscore. For example, "Help_1" gives key "Help" and caption
        /// part 1. The model captions are first flattened into a key lookup.
        /// </summary>
        private void BindMenu()
        {
            var navigationView = (Activity as Activity).FindViewById<NavigationView>(Resource.Id.navigationView);

            var viewMenuItems = GetMenuItems(navigationView.Menu);

            // Flattens top-level items and their direct children into one dictionary. A key that
            // appears on two different items makes ToDictionary throw before any item is bound.
            var modelMenuItems = ViewModel.MainMenu.SelectMany(item => ((MenuItem[])new[] { item }).Union(item.Items)).ToDictionary(item => item.Key);

            foreach (var viewMenuItem in viewMenuItems)
            {
                // Any exception, such as a suffix that isn't a number or a caption part that is
                // out of range, is swallowed. That drawer item then keeps whatever state it
                // already had.
                try
                {
                    var resourceId = Resource.ReverseIdLookup(viewMenuItem.ItemId);
                    if (resourceId == null)
                        continue;

                    var keyDelimIndex = resourceId.IndexOf("_");
                    if (keyDelimIndex < 0)
                        keyDelimIndex = resourceId.Length;

                    var key = resourceId.Substring(0, keyDelimIndex);
                    // Ids whose key ends with "Menu" are left as they are here; their visibility
                    // is set by the submenu pass at the end.
                    if (key.EndsWith("Menu"))
                        continue;

                    int? captionIndex = keyDelimIndex == resourceId.Length ? null : (int?)int.Parse(resourceId.Substring(keyDelimIndex + 1));

                    if (!modelMenuItems.ContainsKey(key))
                    {
                        // A drawer item with no matching model key is hidden.
                        viewMenuItem.SetVisible(false);
                        continue;
                    }

                    var modelItem = modelMenuItems[key];

                    var caption = modelItem.Caption;
                    if (captionIndex != null)
                    {
                        // The caption is split on '|' and the indexed part is taken, with its
                        // first letter capitalised. For example, "open|close" with index 1 gives
                        // "Close".
                        caption = caption.Split('|')[(int)captionIndex];
                        if (char.IsLower(caption[0]))
                            caption = char.ToUpperInvariant(caption[0]) + caption.Substring(1);
                    }
                    viewMenuItem.SetTitle(caption.Trim());

                    viewMenuItem.Icon?.SetTint((int)Color.Black);

                    if (modelItem is MenuItemCommand)
                    {
                        var commandMenuItem = modelItem as MenuItemCommand;
                        // Removing the handler before adding it again keeps one subscription per
                        // command across repeated rebinds.
                        commandMenuItem.Command.CanExecuteChanged -= Command_CanExecuteChanged;
                        commandMenuItem.Command.CanExecuteChanged += Command_CanExecuteChanged;
                        // Command items are shown only while their command can execute (null
                        // parameter) and are never checkable. A missing command hides the item.
                        viewMenuItem.SetVisible(((MenuItem) modelItem as MenuItemCommand)?.Command?.CanExecute(null) ?? false);
                        viewMenuItem.SetChecked(false);
                        viewMenuItem.SetCheckable(false);
                    }
                    else
                    {
                        viewMenuItem.SetVisible(modelItem.IsVisible);
                        // Only the item equal to the view model's CurrentMenuItem is checked.
                        viewMenuItem.SetChecked(modelItem == ViewModel.CurrentMenuItem);
                    }
                }
                catch
                {
                }
            }

            // After the items are bound, a parent with a submenu is shown only if at least one of
            // its direct sub-items is visible.
            viewMenuItems.Where(item => item.HasSubMenu).ToList().ForEach(item =>
                item.SetVisible(GetMenuItems(item.SubMenu).Any(subItem => subItem.IsVisible))
            );
        }

        /// <summary>
        /// Logs an analytics event, then opens the first menu item, at the top level or one level
        /// down, whose dialog is a project selection view model. If there is none, nothing opens.
        /// </summary>
        public void HeaderClick()
        {
            Analytics.TrackEvent("HeaderClick", new Dictionary<string, string> {
                    { "last_ui_action", "drawer_menu-header_clicked" },
            });

            var modelMenuItem = ViewModel.MainMenu.SelectMany(item => ((MenuItem[])new[] { item }).Union(item.Items)).FirstOrDefault(item =>
            {
                return item.Dialog is ProjectSelectViewModel;
            });

            ModelMenuItemSelected(modelMenuItem);
        }

        /// <summary>
        /// Any change in a command's executability rebinds the whole menu, which updates that
        /// item's visibility.
        /// </summary>
        private void Command_CanExecuteChanged(object sender, EventArgs e)
        {
            BindMenu();
        }

        /// <summary>
        /// Lazily yields each top-level item followed by its direct sub-items, one level deep. Each
        /// enumeration reads the menu again.
        /// </summary>
        public IEnumerable<IMenuItem> GetMenuItems(IMenu menu)
        {
            for (int itemIndex = 0; itemIndex < menu.Size(); ++itemIndex)
            {
                var menuItem = menu.GetItem(itemIndex);
                yield return menuItem;

                if (menuItem.HasSubMenu)
                {
                    var subMenu = menuItem.SubMenu;
                    for (int subItemIndex = 0; subItemIndex < subMenu.Size(); ++subItemIndex)
                    {
                        yield return subMenu.GetItem(subItemIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same key parsing as BindMenu but ignores the caption suffix, so "Help_0" and
        /// "Help_1" select the same model item. An unknown key passes null, and
        /// ModelMenuItemSelected then does nothing.
        /// </summary>
        private void NavigationView_NavigationItemSelected(object sender, NavigationView.NavigationItemSelectedEventArgs e)
        {
            var resourceId = Resource.ReverseIdLookup(e.MenuItem.ItemId);
            if (resourceId == null)
                return;

            var keyDelimIndex = resourceId.IndexOf("_");
            if (keyDelimIndex < 0)
                keyDelimIndex = resourceId.Length;

            var itemKey = resourceId.Substring(0, keyDelimIndex);

            var modelMenuItem = ViewModel.MainMenu.SelectMany(item => ((MenuItem[])new[] { item }).Union(item.Items)).FirstOrDefault(item =>
            {
                return item.Key == itemKey;
            });

            ModelMenuItemSelected(modelMenuItem);
        }

        /// <summary>
        /// Runs as async void, so any exception, including one from an awaited dialog, is caught
        /// here and reported through Crashes.TrackError rather than passed to the caller.
        /// </summary>
        protected async void ModelMenuItemSelected(MenuItem modelMenuItem)
        {
            try
            {
                // Developer/Diagnostics feature; an undisclosed command where tapping version text 5 times in a span of 2.5 seconds 
                // in the menu drawer will show the application diagnostics.
                if (modelMenuItem is MenuItemText)
                {
                    var currentTime = DateTime.Now;
                    // A tap more than 2500 ms after the window start opens a new window with the
                    // count at zero. For example, taps at 0, 0.5, 1, 1.5 and 2 s reach a count of
                    // 5 inside the window and trigger the prompt.
                    if (TimeSpan.FromTicks(currentTime.Ticks - _backExitFirstPressTicks) > TimeSpan.FromMilliseconds(2500))
                    {
                        _backExitFirstPressTicks = DateTime.Now.Ticks;
                        _versionClickCount = 0;
                    }

                    _versionClickCount++;
                    if (TimeSpan.FromTicks(
                            currentTime.Ticks - _backExitFirstPressTicks) <=
                        TimeSpan.FromMilliseconds(2500) && _versionClickCount >= 5)
                    {
                        // The count resets before the prompt, so the next five taps are needed to
                        // show it again.
                        _versionClickCount = 0;
                        var result = await Container.Get<IApp>().ShowMessage(new AppMessage
                        {
                            Title = "App Diagnostics",
                            Text = "Show app diagnostics?",
                            Commands = AppMessage.OkCancelCommands
                        });

                        // Only the OK command opens the log view model as a drill-down in the
                        // shell frame.
                        if (ReferenceEquals(result, AppMessage.OkCommand))
                        {

                            Container.Get<IApp>().NavigateShellFrameDrillDown(new LogViewModel(ViewModel));

                        }
                    }

                    (Activity as Activity).FindViewById<DrawerLayout>(Resource.Id.drawerLayout)?.CloseDrawers();
                }

                // Text items stop after the tap counting and drawer close; every other non-null
                // item takes one of three paths: dialog, command or selection.
                if (modelMenuItem != null && !(modelMenuItem is MenuItemText))
                {
                    if (modelMenuItem.HasDialog)
                    {
                        if (modelMenuItem.Dialog is ProjectSelectViewModel)
                        {
                            var fm = (Activity as Activity).FragmentManager;
                            var prev = fm.FindFragmentByTag("projectSelectDialog");
                            // If a project selection dialog is already showing, the method returns
                            // without opening another one and without closing the drawer.
                            if (prev != null)
                                return;
                            var projectSelectViewModel = modelMenuItem.Dialog as ProjectSelectViewModel;
                            // Called with true before the fragment is created and shown.
                            projectSelectViewModel.NavigatingTo(true);
                            var dialog = new ProjectSelectDialogFragment(projectSelectViewModel);
                            dialog.Show(fm, "projectSelectDialog");
                        }
                        else
                        {
                            // Any other dialog is shown as a modal through the app, and the drawer
                            // stays open.
                            Container.Get<IApp>().ShowModal(modelMenuItem.Dialog);
                        }
                    }
                    else if (modelMenuItem is MenuItemCommand)
                    {
                        // an async command waits for its task when AllowAsync is off: off the UI thread, as its dialogs need it
                        var command = (modelMenuItem as MenuItemCommand)?.Command as DelegateCommand;
                        if (command != null && command.IsAsync && !DelegateCommand.AllowAsync)
                        {
                            Task.Run(() => command.Execute(null));
                        }
                        else
                        {
                            (modelMenuItem as MenuItemCommand)?.Command?.Execute(null);
                        }
                        (Activity as Activity).FindViewById<DrawerLayout>(Resource.Id.drawerLayout)?.CloseDrawers();
                    }
                    else
                    {
                        // Plain items are selected in the view model with a null second argument.
                        // Checked states then update through the CurrentMenuItem property change.
                        ViewModel.SelectMenuItem(modelMenuItem, null);
                        (Activity as Activity).FindViewById<DrawerLayout>(Resource.Id.drawerLayout)?.CloseDrawers();
                    }
                }
            }
            catch (Exception exc)
            {
                Crashes.TrackError(exc);
            }
        }

        /// <summary>
        /// Undoes the subscriptions made in OnNavigatedTo and InitSiteAssistantContainer. Clearing
        /// the touch handler field lets a later InitSiteAssistantContainer attach a fresh one.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            // The view model can outlive this view, so its events are detached to stop callbacks
            // reaching the disposed shell.
            ViewModel.MenuChanged -= OnViewModelMenuChanged;
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;

            var drawerLayout = (Activity as Activity).FindViewById<DrawerLayout>(Resource.Id.drawerLayout);
            drawerLayout.IfDefined(() =>
            {
                drawerLayout.DrawerOpened -= DrawerLayout_DrawerOpened;
            });
            drawerLayout.IfDefined(() =>
            {
                drawerLayout.DrawerSlide -= DrawerLayout_DrawerSlide;
            });
            
            var navigationView = (Activity as Activity).FindViewById<NavigationView>(Resource.Id.navigationView);
            navigationView.IfDefined(() =>
            {
                navigationView.NavigationItemSelected -= NavigationView_NavigationItemSelected;
            });

            var siteAssistantButton = (Activity as Activity).FindViewById<Button>(Resource.Id.siteAssistantButtonView);
            siteAssistantButton.Touch -= _siteAssistantButtonHandler;
            _siteAssistantButtonHandler = null;

            (Activity as Activity).FindViewById<View>(Resource.Id.viewStubNavigation).LayoutChange -= ShellView_LayoutChange;
        }
    }

    /// <summary>
    /// Wraps a managed Action as a Java runnable, so it can be passed to WithEndAction on an
    /// Android view animator.
    /// </summary>
    class RunnableAction : Java.Lang.Object, Java.Lang.IRunnable
    {
        private readonly Action _action;

        public RunnableAction(Action action)
        {
            _action = action;
        }

        public void Run()
        {
            _action();
        }
    }

    public static class ViewExtensions
    {
        /// <summary>
        /// True when any of the four edges differs from its previous value; a layout pass that
        /// changes nothing returns false.
        /// </summary>
        public static bool HasChanged(this View.LayoutChangeEventArgs e) =>
            e.Left != e.OldLeft ||
            e.Right != e.OldRight ||
            e.Top != e.OldTop ||
            e.Bottom != e.OldBottom;
    }
}

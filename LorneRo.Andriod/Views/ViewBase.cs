/*
 * Gives each screen a typed view model, the layout resource to inflate and lifecycle hooks.
 * Navigation stores the activity and awaits the view model's NavigatingTo. OnShowing then sets the
 * action bar title from IHasHeader and installs the options-menu callback on MainActivity. Later
 * Header changes keep the title current, and Dispose disposes the view model.
 */
using Android.Views;
using AndroidX.AppCompat.App;
using System;
using System.Threading.Tasks;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Andriod.Views
{
    public abstract class ViewBase<T> : IViewBase where T: ViewModelBase
    {
        public abstract int ResourceId { get; }

        protected AppCompatActivity Activity { get; set; }

        public T ViewModel { get; protected set; }
        public ViewModelBase ViewModelBase => ViewModel;

        public ViewBase(ViewModelBase viewModel)
        {
            ViewModel = viewModel as T;
            // Removing the handler before adding it keeps this instance's handler attached only
            // once.
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only Header changes are handled; the title falls back to "LorneRo" when the view
            // model has no header or the header is null.
            if (e.PropertyName == "Header")
            {
                if (MainActivity.Instance.SupportActionBar != null)
                {
                    MainActivity.Instance.SupportActionBar.Title = ((ViewModel as IHasHeader)?.Header ?? "LorneRo");
                }
            }
        }

        public virtual async Task OnNavigatedToAsync(AppCompatActivity activity)
        {
            Activity = activity;

            await ViewModel.NavigatingTo(false);
            OnShowing();
        }

        public virtual async void OnNavigatedTo(AppCompatActivity activity)
        {
            Activity = activity;
            await ViewModel.NavigatingTo(false);
            OnShowing();
        }

        public virtual void OnShowing()
        {
            // OnShowing always targets MainActivity.Instance and replaces the activity passed in
            // during navigation.
            Activity = MainActivity.Instance;
            if (MainActivity.Instance.SupportActionBar != null)
            {
                MainActivity.Instance.SupportActionBar.Title = ((ViewModel as IHasHeader)?.Header ?? "LorneRo");
            }
            // The callback clears the menu, then builds it if the view is ready. If not, it
            // invalidates the menu again after 50 ms on the UI thread, which reruns this callback
            // until CanCreateOptionsMenu returns true.
            MainActivity.Instance.CreateOptionsMenu = (menu) =>
            {
                menu.Clear();
                if (CanCreateOptionsMenu(menu))
                {
                    CreateOptionsMenu(menu);
                    return;
                }

                Task.Delay(50).ContinueWith((task) =>
                {
                    Container.Get<IApp>().RunOnUi(() => MainActivity.Instance.InvalidateOptionsMenu());

                });

            };
            MainActivity.Instance.InvalidateOptionsMenu();
        }

        protected virtual bool CanCreateOptionsMenu(IMenu menu) => true;

        protected virtual void CreateOptionsMenu(IMenu menu)
        {
        }

        public virtual void OnLayoutSizeChanged(int height)
        {

        }

        public virtual void Dispose()
        {
            // Disposing a view also disposes its view model.
            ViewModel.Dispose();
        }
    }
}

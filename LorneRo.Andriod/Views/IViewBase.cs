/*
 * Defines what the navigation layer needs from a screen: its layout, view model, lifecycle
 * callbacks and disposal.
 */
using System;
using AndroidX.AppCompat.App;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Andriod.Views
{
    public interface IViewBase: IDisposable
    {
        int ResourceId { get; }
        ViewModelBase ViewModelBase { get; }
        void OnNavigatedTo(AppCompatActivity activity);
        void OnShowing();
        void OnLayoutSizeChanged(int height);
    }
}


namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// View model for interaction lock view (Previously, PopupPanelView)
    /// </summary>
    public class InteractionLockViewModel : ViewModelBase
    {
        private IApp _app;

        /// <summary>
        /// Holds only the app reference. It has no behaviour beyond ViewModelBase.
        /// </summary>
        public InteractionLockViewModel(IApp app)
        {
            _app = app;
        }
    }
}

/*
 * Start screen view model whose header is always an empty string.
 */
namespace LorneRo.Shared.ViewModel {
    public class StartViewModel : ViewModelBase, IHasHeader {
        public string Header {
            get {
                return "";
            }
        }
    }
}

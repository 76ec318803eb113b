/*
 * Shows a state container's accepted, non-delete transactions as a news feed, with the highest id
 * first. NavigatingTo starts watching the container's Transactions property and schedules one
 * initial load. Both paths run UpdateTransactions on the app's synchronization context.
 * UpdateTransactions filters on a worker thread, merges the result into Items by transaction id,
 * and then raises ItemsUpdated.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.DbModel;

namespace LorneRo.Shared.ViewModel {
    public class NewsFeedItemViewModel {
        #region Properties
        public int Id { get; set; }
        public string Message { get; set; }
        public string Date { get; set; }
        #endregion
        public NewsFeedItemViewModel(DbTransaction transaction)
        {
            Id = transaction.Id;
            Message = transaction.Message;
            var date = transaction.Created.ToLocalTime();
            // Gives the abbreviated day name, the short date and the long time of the local time,
            // all in the current culture's formats.
            Date = date.ToString("ddd") + " " + date.ToString("d") + " " + date.ToString("T");
        }
    }

    public class NewsFeedViewModel : ViewModelBase, IHasHeader
    {
        #region Fields
        private readonly IApp _app;
        public readonly StateContainerBase StateContainerBase;
        private string _header;
        /// <summary>
        /// Sorted by Id in descending order, so higher transaction ids appear first.
        /// </summary>
        private SortedObservableCollection<NewsFeedItemViewModel> _items = new SortedObservableCollection<NewsFeedItemViewModel>().SortByDesc(item => item.Id);
        #endregion
        #region Properties
        public string Header {
            get {
                return _header;
            }
            set {
                if(value == _header) {
                    return;
                }
                _header = value;
                OnPropertyChanged();
            }
        }
        
        public SortedObservableCollection<NewsFeedItemViewModel> Items {
            get {
                return _items;
            }
        }
        #endregion
        #region Constructors
        public NewsFeedViewModel(IApp app, StateContainerBase stateContainerBase)
        {
            _app = app;
            StateContainerBase = stateContainerBase;
        }
        #endregion
        #region Methods
        public override async Task NavigatingTo(bool isInModal) {
            await base.NavigatingTo(isInModal);
            // Sample emits at most once per 500 ms, and only if a change arrived in that window,
            // so a burst of changes causes one reload.
            StateContainerBase.ObserveProperty(nameof(StateContainerBase.Transactions)).Sample(TimeSpan.FromMilliseconds(500)).ObserveOn(_app.SynchronizationContext).Subscribe(async args => {
                await UpdateTransactions();
                return;
            }).SwapAndHoldDisposable(this, "StateContainerBase.Transactions");
            // Sample never fires without a change, so this posted load fills the list when it is
            // first shown. It runs on the synchronization context after a 10 ms delay.
            Task.Delay(10).ContinueWith(task => {
                _app.SynchronizationContext.Post(async state => {
                    await UpdateTransactions();
                    return;
                }, null);
            });
        }
        protected async Task UpdateTransactions()
        {
            Log.Debug().Submit(new { StateContainerBase.LogNamespace }, null);
            // Only ACCEPTED transactions whose type is not Delete are kept.
            var StateContainerBaseTransactions = await Task.Run(() => StateContainerBase.GetTransactions().Where(item => item.Status == TransactionStatus.ACCEPTED && item.Type != TransactionType.Delete).ToList());
            // Both key selectors use the transaction Id, so each item is matched to its source
            // transaction by that number.
            await Items.SyncToList(StateContainerBaseTransactions, i => i.Id, transaction => transaction.Id, transaction => new NewsFeedItemViewModel(transaction));
            // Raised after the merge has finished, so listeners see the updated Items.
            ItemsUpdated?.Invoke(this, EventArgs.Empty);
        }
        public event EventHandler ItemsUpdated;
        #endregion
    }
}

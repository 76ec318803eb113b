/*
 * Keeps an observable collection ordered by a chain of key comparers, and every insert
 * binary-searches the backing list for its place. SortBy or SortByDesc resets the chain and ThenBy
 * or ThenByDesc append keys, so keys should be set before items arrive. SyncToList compares the
 * collection with a source list and converts missing items on a worker task. It then removes and
 * adds under a lock, raising either one event per item or a single reset for large changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace VelteVik.Common
{
    public class SortedObservableCollection<TItem> : ObservableCollection<TItem> where TItem : class
    {
        #region Private Fields

        /// <summary>
        /// Shared by every insert, and replacing its keys does not reorder items already held.
        /// </summary>
        private ChainedComparer _chainedComparer = new ChainedComparer();

        #endregion

        #region Public Methods and Operators

        public SortedObservableCollection<TItem> SortBy<TValue>(Func<TItem, TValue> sortBy, IComparer<TValue> comparer = null)
        {
            _chainedComparer.Comparers.Clear();
            return ThenBy(sortBy, comparer);
        }

        public SortedObservableCollection<TItem> SortByDesc<TValue>(Func<TItem, TValue> sortBy, IComparer<TValue> comparer = null)
        {
            _chainedComparer.Comparers.Clear();
            return ThenByDesc(sortBy, comparer);
        }

        public SortedObservableCollection<TItem> ThenBy<TValue>(Func<TItem, TValue> sortBy, IComparer<TValue> comparer = null)
        {
            comparer = comparer ?? Comparer<TValue>.Default;
            _chainedComparer.Comparers.Add((item1, item2) => comparer.Compare(sortBy(item1), sortBy(item2)));
            return this;
        }

        public SortedObservableCollection<TItem> ThenByDesc<TValue>(Func<TItem, TValue> sortBy, IComparer<TValue> comparer = null)
        {
            comparer = comparer ?? Comparer<TValue>.Default;
            // Swapping the arguments reverses the order for this key only.
            _chainedComparer.Comparers.Add((item1, item2) => comparer.Compare(sortBy(item2), sortBy(item1)));
            return this;
        }
        
        protected override void InsertItem(int index, TItem item)
        {
            // The index requested by the caller is ignored. For example, with keys [1, 3, 5] a new
            // key 4 makes BinarySearch return -3, and its complement 2 places the item between 3
            // and 5. When an equal key is found, its index is returned and the new item goes
            // before that match.
            int insertAt = ((List<TItem>)Items).BinarySearch(item, _chainedComparer);
            base.InsertItem(insertAt < 0 ? ~insertAt : insertAt, item);
        }

        protected void RemoveQuiet(TItem item)
        {
            // Changes the backing list without raising CollectionChanged or PropertyChanged, so
            // the caller must send a reset afterwards, as UpdateList does.
            Items.Remove(item);
        }

        protected void AddQuiet(TItem item)
        {
            int insertAt = ((List<TItem>)Items).BinarySearch(item, _chainedComparer);
            Items.Insert(insertAt < 0 ? ~insertAt : insertAt, item);
        }


        public async Task<List<TItem>> SyncToList<TListItem>(List<TListItem> list, Func<TListItem, TItem, bool> equals, Func<TListItem, TItem> converter = null)
        {
            converter = converter ?? (listItem => listItem as TItem);

            // A list item is added when equals matches no current item, and a current item is
            // removed when it matches no list item. Each check scans the other side, so cost grows
            // with the product of both sizes.
            List<TListItem> addItems = list.Where(item => Count == 0 || this.All(item2 => !equals(item, item2))).ToList();
            List<TItem> removeItems = this.Where(item => list.All(item2 => !equals(item2, item))).ToList();

            return await UpdateList(addItems, removeItems, converter);
        }

        public async Task<List<TItem>> SyncToList<TListItem, TValue>(List<TListItem> list, Func<TItem, TValue> itemId, Func<TListItem, TValue> listItemId, Func<TListItem, TItem> converter = null)
        {                

            converter = converter ?? (listItem => listItem as TItem);
            var thisLookup = this.ToLookup(item => itemId(item));
            var listLookup = list.ToLookup(item => listItemId(item));

            // Lookups keyed by id replace the pairwise scan, and any item sharing an id with an
            // item on the other side is kept.
            List<TListItem> addItems = list.Where(item => Count == 0 || !thisLookup[listItemId(item)].Any()).ToList();
            List<TItem> removeItems = this.Where((item) => !listLookup[itemId(item)].Any()).ToList();

            return await UpdateList(addItems, removeItems, converter);
        }

        protected async Task<List<TItem>> UpdateList<TListItem>(List<TListItem> newItems, List<TItem> removeItems, Func<TListItem, TItem> converter = null)
        {
            // Conversion runs on a pool thread, and the collection is changed after the await
            // under a lock on this instance.
            List<TItem> newItemList = await Task.Run(() => newItems.Select(converter).ToList());

            lock (this)
            {
                // Above the threshold, items change quietly and a single Count, Item[] and Reset
                // notification replaces one event per item.
                if (removeItems.Count + newItemList.Count > ApeConstants.ResetListWhenItemsChangedGreaterThan)
                {
                    removeItems.ForEach(RemoveQuiet);
                    newItemList.ForEach(AddQuiet);
                    OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                    OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                    OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
                }
                else
                {
                    // Remove drops the first Equals match, and Add goes through InsertItem, so it
                    // lands in sorted position.
                    removeItems.ForEach(items => Remove(items));
                    newItemList.ForEach(item => Add(item));
                }

                // dispose old items
                removeItems.OfType<IDisposable>().ToList().ForEach(item => item.Dispose());

                // Returns the converted instances that were just added.
                return newItemList;
            }
        }

        public void NotifyReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }

        public void ForEach(Action<TItem> action)
        {
            ((List<TItem>)Items).ForEach(action);
        }
        #endregion

        private class ChainedComparer : IComparer<TItem>
        {
            public List<Func<TItem, TItem, int>> Comparers { set; get; } = new List<Func<TItem, TItem, int>>();

            public int Compare(TItem x, TItem y)
            {
                // Returns the first nonzero key result, or 0 when every key ties or the chain is
                // empty.
                return Comparers.Select(comparer => comparer(x, y)).FirstOrDefault(comparerResult => comparerResult != 0);
            }
        }
    }
}

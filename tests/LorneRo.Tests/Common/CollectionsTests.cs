/*
 * Checks SortedObservableCollection: sort keys chained with SortByDesc and ThenBy place each item
 * as it is added, and SyncToList makes the collection match a list and returns the items it added.
 */
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Common;
using Xunit;

namespace LorneRo.Tests.Common
{
    public class CollectionsTests
    {
        private class Item
        {
            public string Name;
            public int Rank;
        }

        [Fact]
        public void SortedObservableCollectionKeepsItsOrderOnAdd()
        {
            // Rank descending, then Name ascending: d (3), c (2), then a and b tie on rank 1 and
            // are ordered by name, giving "dcab".
            var collection = new SortedObservableCollection<Item>().SortByDesc(item => item.Rank).ThenBy(item => item.Name);
            collection.Add(new Item { Name = "b", Rank = 1 });
            collection.Add(new Item { Name = "c", Rank = 2 });
            collection.Add(new Item { Name = "a", Rank = 1 });
            collection.Add(new Item { Name = "d", Rank = 3 });

            Assert.Equal("dcab", string.Concat(collection.Select(item => item.Name)));
        }

        [Theory]
        [InlineData(3)]     // item by item
        [InlineData(30)]    // more changes than ResetListWhenItemsChangedGreaterThan: quiet changes and one reset
        public async Task SortedObservableCollectionSyncToListAddsAndRemovesInOrder(int count)
        {
            var collection = new SortedObservableCollection<Item>().SortBy(item => item.Rank);
            collection.Add(new Item { Name = "old", Rank = -1 });
            // The list is built in descending rank, so the ascending result has to come from the
            // collection's own sort.
            var list = Enumerable.Range(0, count).Reverse().Select(rank => new Item { Name = "n" + rank, Rank = rank }).ToList();

            // Items are matched by Name. "old" is not in the list, so it is removed, and every
            // list item is new, so all of them are in added.
            var added = await collection.SyncToList(list, item => item.Name, item => item.Name);

            Assert.Equal(count, added.Count);
            Assert.Equal(Enumerable.Range(0, count), collection.Select(item => item.Rank));
        }
    }
}

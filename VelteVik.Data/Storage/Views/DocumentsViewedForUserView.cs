/*
 * Answers which drawings a user has viewed, as the sorted distinct drawing ids from that user's
 * drawing events. The map for all users is built on the first request and discarded by a new
 * drawing event, so the next call rebuilds it from every event.
 */
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace VelteVik.Data.Storage.Views
{
    public class DocumentsViewedForUserView : StateContainerBaseView
    {
        private ConcurrentDictionary<int, SortedSet<int>> _drawingsViewedForUsers;
        /// <summary>
        /// Returned for users with no events, so every such caller receives this same shared
        /// instance rather than null.
        /// </summary>
        private SortedSet<int> _emptySet = new SortedSet<int>();

        public DocumentsViewedForUserView(StateContainerBase stateContainer) : base(stateContainer)
        {
        }

        protected override TransactionType[] ShouldResetForTransactionTypes()
        {
            return new[] { TransactionType.NEW_USER_DRAWING_EVENT };
        }

        public override object GetValue(params object[] args)
        {
            User user = args.Length == 1 ? args[0] as User : null;
            if (user == null)
            {
                return null;
            }

            if (_drawingsViewedForUsers == null)
            {
                var dict = StateContainer.GetUserDrawingEvents()
                    .GroupBy(item => item.UserId)
                    .Select(group => new KeyValuePair<int, SortedSet<int>>(group.Key, new SortedSet<int>(group.Select(item => item.DrawingId).Distinct())));

                // One pass over all events fills every user's entry, and later calls only look up.
                _drawingsViewedForUsers = new ConcurrentDictionary<int, SortedSet<int>>(dict);
            }

            SortedSet<int> set;
            _drawingsViewedForUsers.TryGetValue(user.Id, out set);

            return set ?? _emptySet;
        }

        protected override void ResetInternal()
        {
            _drawingsViewedForUsers = null;
        }
    }
}

/*
 * Lists the active users who belong to a given project, paired with their membership records and
 * sorted by user name. Results are cached per project id. The whole cache is dropped when a user
 * or project member transaction of the listed kinds runs, so the next request rebuilds from the
 * state container.
 */
namespace VelteVik.Data.Storage.Views
{
    using Api;
    using Model;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;

    public class ProjectMembersForProjectView : StateContainerBaseView
    {
        private ConcurrentDictionary<int, List<Tuple<ProjectMember, User>>> _projectMembersForProjectCache =
            new ConcurrentDictionary<int, List<Tuple<ProjectMember, User>>>();

        public ProjectMembersForProjectView(StateContainerBase stateContainer)
            : base(stateContainer)
        {
        }

        protected override TransactionType[] ShouldResetForTransactionTypes()
        {
            return new[]
            {
                TransactionType.NEW_USER, TransactionType.UPDATE_USER,
                TransactionType.NEW_PROJECT_MEMBER, TransactionType.UPDATE_PROJECT_MEMBER, TransactionType.DELETE_PROJECT_MEMBER
            };
        }

        public override object GetValue(params object[] args)
        {
            // Expects exactly one boxed int argument; any other count or type returns null rather
            // than throwing.
            var id = args.Length == 1 ? args[0] as int? : default(int?);
            if (id == null)
            {
                return null;
            }

            List<Tuple<ProjectMember, User>> cachedValue;
            // A cache hit returns the same list instance each time, so callers share it.
            if (_projectMembersForProjectCache.TryGetValue(id.Value, out cachedValue))
            {
                return cachedValue;
            }

            // Memberships whose user is missing or inactive are dropped before sorting, so the
            // list only holds members with a live user.
            var res = StateContainer.GetProjectMembers()
                .Where(item => item.ProjectId == id.Value)
                .Select(item => Tuple.Create(item, StateContainer.Users.GetById(item.UserId)))
                .Where(item => item.Item2 != null && item.Item2.Active)
                .OrderBy(item => item.Item2.Name).ToList();
            _projectMembersForProjectCache[id.Value] = res;
            return res;
        }

        protected override void ResetInternal()
        {
            // Swaps in a fresh dictionary instead of clearing, and skips the allocation when
            // nothing is cached.
            if (_projectMembersForProjectCache.Count > 0)
            {
                _projectMembersForProjectCache = new ConcurrentDictionary<int, List<Tuple<ProjectMember, User>>>();
            }
        }
    }
}

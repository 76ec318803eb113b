/*
 * Gives a user's permission level in the current project, and None when there is no project or no
 * user. The uncapped level is cached per user id from the project member record. Without such a
 * record it defaults to ReadOnly for users who can manage all projects and to None otherwise. The
 * lockout cap is applied on each call, and user and membership transactions drop the cache.
 */
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using System.Collections.Concurrent;
using System.Linq;

namespace VelteVik.Data.Storage.Views
{
    public class PermissionLevelForUserView : ProjectStateContainerBaseView
    {
        private ConcurrentDictionary<int, PermissionLevel> _permissionLevelCache = new ConcurrentDictionary<int, PermissionLevel>();

        public PermissionLevelForUserView(ProjectStateContainer projectStateContainer) : base(projectStateContainer)
        {
        }

        protected override TransactionType[] ShouldResetForTransactionTypes()
        {
            return new[] { TransactionType.NEW_USER, TransactionType.UPDATE_USER, TransactionType.NEW_PROJECT_MEMBER, TransactionType.UPDATE_PROJECT_MEMBER, TransactionType.DELETE_PROJECT_MEMBER };
        }

        public override object GetValue(params object[] args)
        {
            int? projectId = ProjectStateContainer.Project?.Id;
            User user = args.Length == 1 ? args[0] as User : null;
            if (projectId == null || user == null)
            {
                return PermissionLevel.None;
            }

            PermissionLevel permissionLevel;
            if (!_permissionLevelCache.TryGetValue(user.Id, out permissionLevel))
            {
                PermissionLevel defaultPermissionLevel = user.CanManageAllProjects ? PermissionLevel.ReadOnly : PermissionLevel.None;

                // Only the first member record that matches both the user and the project is used.
                _permissionLevelCache[user.Id] = permissionLevel =
                    CoreStateContainer.GetProjectMembers()
                    .FirstOrDefault(item => item.UserId == user.Id && item.ProjectId == projectId.Value)?
                    .PermissionLevel ?? defaultPermissionLevel;
            }

            // The cap is applied after the cache, so a change in lockout takes effect on the next
            // call without a reset; any level numerically above ReadOnly drops to ReadOnly.
            if (StateContainer.ServerApi.IsLockedOut && permissionLevel > PermissionLevel.ReadOnly)
            {
                permissionLevel = PermissionLevel.ReadOnly;
            }

            return permissionLevel;
        }

        protected override void ResetInternal()
        {
            if (_permissionLevelCache.Count > 0)
            {
                _permissionLevelCache = new ConcurrentDictionary<int, PermissionLevel>();
            }
        }
    }
}

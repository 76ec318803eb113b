/*
 * CanAccess is true only when the user's level is above None; a missing container gives false.
 */
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.ViewModel
{
    public partial class ProjectSelectItem
    {
        public bool CanAccess
        {
            get { return _projectStateContainer?.GetPermissionLevelForUser(_app.CurrentUser) > PermissionLevel.None; }
        }
    }
}

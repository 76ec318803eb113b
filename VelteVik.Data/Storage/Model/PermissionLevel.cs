/*
 * Lists project permission levels numbered from None at -1 up to EditProject at 4, each with a
 * Display label.
 */
using VelteVik.Common;

namespace VelteVik.Data.Storage.Model
{
    public enum PermissionLevel
    {
        [Display("None")] None     = -1,
        [Display("Read Only")] ReadOnly = 0,

        /// <summary>
        /// From this level up, each label describes its rights as the level below plus further
        /// rights.
        /// </summary>
        [Display("Read + Create Records + Upload Drawings & Docs")]
        CreateRecords = 1,

        [Display("Communicate Records Internally")]
        CommunicateRecordsInternally = 2,

        [Display("Read / Create / Upload + Communicate Records")]
        CommunicateRecordsExternally = 3,

        [Display("Read / Create / Upload / Communicate + Edit Project")]
        EditProject                  = 4,
    }
}

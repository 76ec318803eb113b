/*
 * Three status enums: action progress, approval state and closed reason.
 */
using VelteVik.Common;

namespace VelteVik.Data.Storage.Model
{
    public enum ApeActionStatus
    {
        Draft,
        Open,
        [Display("Ready for Inspection")]
        ReadyForInspection,
        Disputed,
        Deferred,
        Completed,
        Cancelled,
    }

    public enum ApprovalStatuses {

        [Display("Not Submitted", Description = "Not Submitted for Approval")]
        NOT_SUBMITTED,
        [Display("Waiting", Description = "Submitted for Approval")]
        SUBMITTED,
        [Display("Approved", Description = "Approved")]
        APPROVED,
        [Display("Rejected", Description = "Rejected")]
        REJECTED,
        /// <summary>
        /// None has no explicit value, so it becomes 4, and default(ApprovalStatuses) is
        /// NOT_SUBMITTED.
        /// </summary>
        None,
    }


    public enum ClosedReason
    {
        /// <summary>
        /// Numbering starts at 1, so a zero default matches no member; ClosedByUser and UserForced
        /// follow as 5 and 6.
        /// </summary>
        NotClosed = 1,
        Resolved = 2,
        Other = 3,
        MovedToDefect = 4,
        ClosedByUser,
        UserForced,
    }
}

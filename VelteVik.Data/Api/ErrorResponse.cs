/*
 * Lists the outcomes a submission of document changes can report; Display attributes give some of
 * them a title and a description of the recovery options.
 */
using VelteVik.Common;

namespace VelteVik.Data.Api
{
    public enum ErrorResponse
    {
        [Display("None", Description = "")]
        None,

        /// <summary>
        /// The Overwrite, Duplicate and Discard options in these descriptions match the names of
        /// the HandleSyncConflictWith methods on IStateContainerBase.
        /// </summary>
        [Display("Unknown", Description = "Your changes to this document could not be submitted for an Unknown reason. Your options are:\n\nRetry your changes if the problem persists please contact support.\nDuplicate your changes into a new draft.\nDiscard your changes and use the server version.")]
        Unknown,

        [Display("Conflict", Description = "It looks like somebody edited this document before you. Your options are:\n\nOverwrite their changes on the server.\nDuplicate your changes into a new draft.\nDiscard your changes and use the server version.")]
        Conflict,

        [Display("Not Permitted", Description = "It looks like you no longer have permissions to edit this document. Your options are:\n\nOverwrite changes on the server and try again.\nDuplicate your changes into a new draft.\nDiscard your changes and use the server version.")]
        NotPermitted,

        /// <summary>
        /// The {0} placeholder needs a detail string formatted in before display, and the title
        /// matches NotPermitted, so titles alone cannot tell the two apart.
        /// </summary>
        [Display("Not Permitted", Description = "{0}.\n\nClick 'Discard' to cancel the delete operation, or unlink the document and 'Retry'.")]
        ActiveReferences,

        [Display("Deleted", Description = "It looks like this document has been deleted from the server. Your options are:\n\nDuplicate your changes into a new draft.\nDiscard your changes and delete the document.")]
        DeletedFromServer,

        /// <summary>
        /// This member has a title but no Description, and the four members after it carry no
        /// Display attribute.
        /// </summary>
        [Display("Nothing to Update")]
        NothingToUpdate,
        ErrorsExist,
        TimestampsChanged,
        UnsubmittedTransactionExists,
        UserNoLongerValid,
    }
}

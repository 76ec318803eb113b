/*
 * Lists response states for a memo request for information; only the first three real states carry
 * Display labels.
 */
using VelteVik.Common;

namespace VelteVik.Data.Storage.Model
{
    public enum MemoRequestForInformationResponseStatus
    {
        Unknown = 0,
        [Display("Not Yet Sent")]      RfiNotSent = 1,
        [Display("Awaiting Response")] AwaitingResponse = 2,
        [Display("Response Received")] ResponseReceived = 3,
        /// <summary>
        /// Late takes the implicit value 4, the next value after ResponseReceived.
        /// </summary>
        Late,
    }
}

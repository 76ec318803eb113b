/*
 * Three transaction states: submitted, accepted or rejected.
 */
namespace VelteVik.Data.Api
{
    public enum TransactionStatus
    {
        SUBMITTED,
        ACCEPTED,
        REJECTED
    }
}

/*
 * Lists memo lifecycle states; SentToComplete takes the implicit value 5, the next value after
 * Closed.
 */
namespace VelteVik.Data.Storage.Model
{
    public enum MemoStatus
    {
        Draft            = 0,
        Open             = 1,
        NotUsed1         = 2,
        Sent             = 3,
        Closed           = 4,
        SentToComplete,
    }
}

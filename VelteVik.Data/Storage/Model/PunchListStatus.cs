/*
 * Lists punch list states; Created, Pending and VarianceAccepted take the implicit values 4, 5 and
 * 6.
 */
namespace VelteVik.Data.Storage.Model
{
    public enum PunchListStatus
    {
        Draft            = 0,
        Open             = 1,
        Sent             = 2,
        Closed           = 3,
        Created,
        Pending,
        VarianceAccepted,
    }
}

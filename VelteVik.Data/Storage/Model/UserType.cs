/*
 * Lists user categories; Superintendent, Site and User take the implicit values 3, 4 and 5.
 */
namespace VelteVik.Data.Storage.Model
{
    public enum UserType
    {
        Standard   = 0,
        Operator   = 1,
        External   = 2,
        Superintendent,
        Site,
        User,
    }
}

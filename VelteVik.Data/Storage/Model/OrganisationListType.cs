/*
 * Lists kinds of organisation list, numbered 0 to 5: user-defined lists, drawing and document
 * types, statuses and disciplines, lookup tables and people.
 */
namespace VelteVik.Data.Storage.Model
{
    public enum OrganisationListType
    {
        UserDefined                   = 0,
        DrawingsAndDocsTypes          = 1,
        DrawingsAndDocsStatuses       = 2,
        DrawingsAndDocsDisciplines    = 3,
        UserDefinedLookupTable        = 4,
        People                        = 5,
    }
}

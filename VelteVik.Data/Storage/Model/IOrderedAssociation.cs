/*
 * Describes an association identified by Id, with an integer Position for ordering.
 */
namespace VelteVik.Data.Storage.Model
{
    public interface IOrderedAssociation
    {
        int Id { get; set; }
        int Position { get; set; }
    }
}

/*
 * Describes an entity that exposes a settable integer Order.
 */
namespace VelteVik.Data.Storage.Model
{
    public interface IOrderedEntity
    {
        int Order { get; set; }
    }
}

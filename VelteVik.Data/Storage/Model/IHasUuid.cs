/*
 * Marks an object that carries a settable string Uuid.
 */
namespace VelteVik.Data.Storage.Model
{
    public interface IHasUuid
    {
        string Uuid { get; set; }
    }
}

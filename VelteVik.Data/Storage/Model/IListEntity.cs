/*
 * Defines a list entity whose named items are Entity objects held in an EntityContainer.
 */
namespace VelteVik.Data.Storage.Model
{
    public interface IListEntityItem
    {
        string Name { get; set; }
    }

    public interface IListEntity<TListItem> where TListItem : Entity, IListEntityItem
    {
        EntityContainer<TListItem> Items { get; set; }
    }
}

/*
 * Gives a new ordered entity the next order number before the base container adds it.
 */
using System.Linq;

namespace VelteVik.Data.Storage.Model
{
    public class OrderedEntityContainer<T> : EntityContainer<T> where T : Entity, IOrderedEntity
    {
        protected override void InternalAdd(T entity)
        {
            // An entity whose Id and Order are both 0 gets the highest Order plus one: orders 1
            // and 3 give 4, and an empty container gives 1.
            if (entity.Id == 0 && entity.Order == 0)
            {
                IOrderedEntity raw = entity;
                raw.Order = this.Values.Max(item => (int?)item.Order).GetValueOrDefault() + 1;
            }
            base.InternalAdd(entity);
        }
    }
}

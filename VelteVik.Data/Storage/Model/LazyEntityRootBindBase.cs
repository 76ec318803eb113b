/*
 * Declares the two binding steps LazyEntityRoot uses: from another entity, and from a DbEntity.
 */
namespace VelteVik.Data.Storage.Model
{
  public abstract class LazyEntityRootBindBase<TEntity, TDbEntity>
  {
    public abstract void BindToSelf(TEntity target, TEntity source);
    public abstract void BindToDbEntity(TEntity target, TDbEntity source);
  }
}

/*
 * Lets an entity root switch between holding its data in its own fields and handing that data to a
 * DbEntity that stores it, under one lock per instance. Dematerialize builds a TDbEntity from the
 * live fields, binds the object to a blank entity and then to that DbEntity. Materialize reverses
 * this: it rebuilds an entity from the DbEntity, binds it back and clears DbEntity. While DbEntity
 * is set, SerializeAndCompress returns its stored compressed JSON and MaterializeClone rebuilds a
 * copy from it. Otherwise both go through a JSON serializer cached per runtime type.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using VelteVik.Common;
using VelteVik.Data.Storage.DbModel;

namespace VelteVik.Data.Storage.Model
{
  public abstract class LazyEntityRoot<TEntity, TDbEntity> : EntityRoot, ILazyEntityRoot
    where TEntity : EntityRoot, new()
    where TDbEntity : DbEntity<TEntity>, new()
  {
    static readonly Dictionary<Type, BaseJsonSerializer<TEntity>>
      JsonSerializers = new Dictionary<Type, BaseJsonSerializer<TEntity>>();
    protected abstract LazyEntityRootBindBase<TEntity, TDbEntity>
      GetLazyEntityRootBinder();
    /// <summary>
    /// Held by BindToDbEntity, Dematerialize, Materialize, SerializeAndCompress and
    /// MaterializeClone while they read or switch DbEntity.
    /// </summary>
    object _materializeLock = new object();
    [ServerManaged, JsonProperty("dotnet_guid")]
    public override Guid Guid
    {
      get { return base.Guid; }
      set
      {
        base.Guid = value;
        CoreExtensions.IfDefined(DbEntity, () =>
        {
          DbEntity.Guid = value;
        });
      }
    }
    [JsonIgnore]
    public TDbEntity DbEntity { get; protected set; }
    public void BindToDbEntity(TDbEntity dbEntity)
    {
      lock (_materializeLock)
      {
        DbEntity = dbEntity;
        GetLazyEntityRootBinder().BindToDbEntity(
          this as TEntity, dbEntity);
      }
    }
    public void Dematerialize()
    {
      lock (_materializeLock)
      {
        if (DbEntity == null)
        {
          var dbEntity = new TDbEntity();
          dbEntity.InitFromEntity(this as TEntity);
          // The blank entity carries only ApplyVersion and Guid from this object, and every other
          // field handed to BindToSelf is left at its default.
          var emptyEntity = new TEntity
            { ApplyVersion = ApplyVersion, Guid = Guid };
          GetLazyEntityRootBinder().BindToSelf(this as TEntity, emptyEntity);
          // C# locks are re-entrant, so this call can take the same lock again while Dematerialize
          // already holds it.
          BindToDbEntity(dbEntity);
        }
      }
    }
    public byte[] SerializeAndCompress()
    {
      lock (_materializeLock)
      {
        return DbEntity == null ?
          GetSerialzer().SerializeAndCompress(this as TEntity) :
          DbEntity.CompressedJson;
      }
    }
    public void Materialize(Action<EntityRoot> action = null)
    {
      lock (_materializeLock)
      {
        if (DbEntity != null)
        {
          var entity = DbEntity.GetEntity();
          entity.ApplyVersion = ApplyVersion;
          entity.Guid = Guid;
          GetLazyEntityRootBinder().BindToSelf(this as TEntity, entity);
          // Clearing DbEntity after binding makes later calls treat the object as materialized.
          // Guid and ApplyVersion were taken from this object, not from the stored copy.
          DbEntity = default(TDbEntity);
        }
        action?.Invoke(this);
      }
    }
    public object MaterializeClone()
    {
      lock (_materializeLock)
      {
        if (DbEntity != null)
        {
          var clone = DbEntity.GetEntity();
          clone.Guid = Guid;
          return clone;
        }
        return GetSerialzer().Clone(this as TEntity);
      }
    }
    protected BaseJsonSerializer<TEntity> GetSerialzer()
    {
      var type = GetType();
      BaseJsonSerializer<TEntity> serializer;
      if (!JsonSerializers.TryGetValue(type, out serializer))
        JsonSerializers[type] = serializer =
          new TDbEntity().GetSerializer();
      return serializer;
    }
  }
}

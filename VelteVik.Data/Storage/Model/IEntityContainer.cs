/*
 * A non-generic view of an entity container that can count, add, remove and find entities by
 * predicate or nullable id without knowing their type, which GetEntityType reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;

namespace VelteVik.Data.Storage.Model
{
    public interface IEntityContainer
    {
        int Count { get; }

        IList<Entity> EntityValues { get; }

        void Add(Entity entity);

        void Remove(Entity entity);

        Entity Find(Func<Entity, bool> predicate);

        Entity FindEntityById(int? id);

        void ReKey();

        Type GetEntityType();
    }
}

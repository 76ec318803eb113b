/*
 * Wraps an EntityRoot that can be compressed to bytes, materialized with an optional callback,
 * dematerialized or cloned.
 */
using System;

namespace VelteVik.Data.Storage.Model
{
    public interface ILazyEntityRoot
    {
        byte[] SerializeAndCompress();

        void Materialize(Action<EntityRoot> action = null);

        void Dematerialize();

        object MaterializeClone();
    }
}

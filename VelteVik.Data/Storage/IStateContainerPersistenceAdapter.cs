/*
 * Defines the storage side of a state container: it links back to the container and maps entity
 * containers to and from database entity types. It also persists and restores transactions, stores
 * binary blobs under lists of string references and keeps string metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;

namespace VelteVik.Data.Storage
{
    public interface IStateContainerPersistenceAdapter
    {
        ISettingsProvider App { get; }

        IServerApi ServerApi { get; }

        IStateContainerBase StateContainerBase { get; }

        bool CheckBlobReference(List<string> references);

        Task DropPersistedEntities();

        void Drop();

        /// <summary>
        /// canGetFromServer is a delegate, so it runs only when the implementation calls it;
        /// getFromServer receives the server API and returns a Task, although this method returns
        /// bytes directly.
        /// </summary>
        byte[] GetBlobReference(List<string> references, Func<bool> canGetFromServer, Func<IServerApi, Task<StoredFile>> getFromServer);

        List<DbTransactionPayload> GetDbTransactionPayloads(List<DbTransaction> transactions);

        void PersistEntityToDbEntity<TEntity, TDbEntity>(EntityContainer<TEntity> container, Func<TEntity, TDbEntity> create)
            where TEntity : EntityRoot, new()
            where TDbEntity : DbEntity<TEntity>, new();

        void PersistTransactions(List<Transaction> transactions);
        
        Task RemoveBlobReference(List<string> references);

        void ResetInternal(IServerApi serverApi);

        /// <summary>
        /// Takes transactions grouped by int in an ILookup, whereas RestoreTransactions returns a
        /// flat list.
        /// </summary>
        void RestoreDbEntityToEntity<TEntity, TDbEntity>(ILookup<int, DbTransaction> restoredTransactions, EntityContainer<TEntity> container)
            where TEntity : EntityRoot, new()
            where TDbEntity : DbEntity<TEntity>, new();

        List<DbTransaction> RestoreTransactions();

        Task<bool> SaveBlobReference(List<string> references, byte[] data);

        // Core State Metadata management
        string GetMetadata(string key);
        void SetMetadata(string key, string value);
    }
}

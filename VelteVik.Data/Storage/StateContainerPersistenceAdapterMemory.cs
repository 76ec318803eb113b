/*
 * Keeps a state container's persistence in memory: transactions in a list, blobs in a dictionary
 * keyed by reference string, and metadata in a string dictionary. Transactions passed to the
 * constructor seed the list. PersistTransactions appends only transactions whose ids are not yet
 * stored, and RestoreTransactions and GetDbTransactionPayloads read back from that list. The
 * entity persist, restore and drop methods do nothing, so only transactions, blobs and metadata
 * are held. GetBlobReference serves a cached blob first, otherwise fetches it from the server and
 * caches it through SaveBlobReference.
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
    public class StateContainerPersistenceAdapterMemory : IStateContainerPersistenceAdapter
    {
        public ISettingsProvider App => StateContainerBase.App;

        public IServerApi ServerApi => StateContainerBase.ServerApi;

        public IStateContainerBase StateContainerBase { get; private set; }

        public List<Api.Transaction> Transactions { get; private set; }
        private Dictionary<string, byte[]> _knownBlobs = new Dictionary<string, byte[]>();
        protected Dictionary<string, string> Metadata = new Dictionary<string, string>();
        public StateContainerPersistenceAdapterMemory(IStateContainerBase stateContainerBase, List<Api.Transaction> transactions)
        {
            StateContainerBase = stateContainerBase;
            // A null list becomes an empty one, so the later AddRange, Where and Select calls have
            // a list to work on.
            Transactions = transactions ?? new List<Api.Transaction>();
        }

        public bool CheckBlobReference(List<string> references)
        {
            // True if any one of the references is cached; an empty list gives false.
            return references.Any(item => _knownBlobs.ContainsKey(item));
        }

        public Task DropPersistedEntities()
        {
            return Task.Delay(1);
        }

        public void Drop()
        {
        }

        public byte[] GetBlobReference(List<string> references, Func<bool> canGetFromServer,
            Func<IServerApi, Task<StoredFile>> getFromServer)
        {
            // The first cached reference wins. SaveBlobReference stores one array under every
            // reference, so references saved together return the same data.
            var existingReference = references.FirstOrDefault(item => _knownBlobs.ContainsKey(item));
            if (!String.IsNullOrWhiteSpace(existingReference))
                return _knownBlobs[existingReference];

            var ret = new byte[] { };

            // Both the caller's check and a live connection are required; otherwise the empty
            // array is returned.
            if (canGetFromServer() && ServerApi.IsConnected)
            {
                // Blocks until the server task completes.
                ret = getFromServer(ServerApi).Result.Data;
                // Empty results are not cached, so a later call tries the server again.
                if (ret.Length > 0)
                {
                    SaveBlobReference(references, ret).Wait();
                }
            }

            return ret;
        }

        public List<DbTransactionPayload> GetDbTransactionPayloads(List<DbTransaction> transactions)
        {
            var transactionIds = transactions.Select(item => item.Id).ToList();
            // Matches by id against the stored list; requested ids with no stored transaction
            // yield no payload.
            return Transactions.Where(item => transactionIds.Contains(item.Id)).Select(item => new DbTransactionPayload(item)).ToList();
        }

        public void PersistEntityToDbEntity<TEntity, TDbEntity>(EntityContainer<TEntity> container, Func<TEntity, TDbEntity> create) where TEntity : EntityRoot, new() where TDbEntity : DbEntity<TEntity>, new()
        {
        }

        public void PersistTransactions(List<Api.Transaction> transactions)
        {
            var existingTransactionIds =
                this.Transactions.Select(item => item.Id)
                    .ToList();
            // For example, with ids 1 and 2 stored and incoming ids 2 and 3, only 3 is added.
            var transactionsToPersist =
                transactions.Where(item => !existingTransactionIds.Contains(item.Id)).ToList();
            this.Transactions.AddRange(transactionsToPersist);
        }

        public Task RemoveBlobReference(List<string> references)
        {
            return Task.Run(() => references.ForEach(item => _knownBlobs.Remove(item)));
        }

        public void ResetInternal(IServerApi serverApi)
        {
            // Clears only the blobs; stored transactions and metadata are kept.
            _knownBlobs = new Dictionary<string, byte[]>();
        }

        public void RestoreDbEntityToEntity<TEntity, TDbEntity>(
            ILookup<int, DbTransaction> restoredTransactions,
            EntityContainer<TEntity> container)
            where TEntity : EntityRoot, new()
            where TDbEntity : DbEntity<TEntity>, new()
        {
        }

        public List<DbTransaction> RestoreTransactions()
        {
            return this.Transactions.Select(item => new DbTransaction(item)).ToList();
        }

        public Task<bool> SaveBlobReference(List<string> references, byte[] data)
        {
            // Each reference points at the same array, replacing any earlier entry for that
            // reference.
            references.ForEach(item => _knownBlobs[item] = data);
            return Task.FromResult(true);
        }

        public string GetMetadata(string key)
        {
            if (Metadata.ContainsKey(key))
                return Metadata[key];
            return null;
        }

        public void SetMetadata(string key, string value)
        {
            // A null, empty or whitespace value removes the key, so GetMetadata then returns null.
            if (String.IsNullOrWhiteSpace(value))
            {
                Metadata.Remove(key);
            }
            else
            {
                Metadata[key] = value;
            }
        }
    }
}

/*
 * Keeps a container's transaction history in a list in memory instead of on disk or a server. The
 * constructor wraps the given list in a memory persistence adapter, and each applied transaction
 * that is not an UnsubmittedTransaction is appended to that adapter's list. Requests for
 * transactions from the server are answered from the same list by id. Unsubmitted transactions are
 * neither restored nor persisted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Storage.Views;
using VelteVik.Common;

namespace VelteVik.Data.Storage
{
    public class MemoryStateContainer : StateContainerBase
    {
        private StateContainerPersistenceAdapterMemory _stateContainerPersistenceAdapterMemory;
        protected List<Transaction> InternalTransactions { get; set; }
        public override string DataStoreKey { get { return null; } }

        public MemoryStateContainer(ISettingsProvider app, IServerApi serverApi, List<Transaction> transactions) : base(app, serverApi)
        {
            InternalTransactions = transactions ?? new List<Transaction>();
            _stateContainerPersistenceAdapterMemory = new StateContainerPersistenceAdapterMemory(this, transactions);
            StateContainerPersistenceAdapter = _stateContainerPersistenceAdapterMemory;
        }
        protected override List<EntityRoot> ApplyTransaction(Transaction transaction, bool force = false)
        {
            // Unsubmitted transactions stay out of the list, so GetTransactionsFromServerApi only
            // ever returns transactions that were applied as submitted.
            if (!(transaction is UnsubmittedTransaction))
                _stateContainerPersistenceAdapterMemory.Transactions.Add(transaction);
            return base.ApplyTransaction(transaction, force);
        }
        protected override Dictionary<int, UnsubmittedTransaction> RestoreUnsubmittedTransactions()
        {
            return new Dictionary<int, UnsubmittedTransaction>();
        }
        protected override void PersistUnsubmittedTransactions()
        {
            // Do nothing
        }
        /// <summary>
        /// Filters the adapter's list by id, e.g. ids 1, 2 and 3 with after = 2 yield only the
        /// transaction with id 3.
        /// </summary>
        protected override Task<Transactions> GetTransactionsFromServerApi(int after)
        {
            return Task.FromResult(new Transactions() { All = _stateContainerPersistenceAdapterMemory.Transactions.Where(item => item.Id > after).ToList() });
        }

        protected override string GetPersistTransactionsFileName(PersistType type)
        {
            // There is no file used by this implementation.
            throw new NotSupportedException();
        }
    }
}

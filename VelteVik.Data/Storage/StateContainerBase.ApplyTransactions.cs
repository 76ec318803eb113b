/*
 * Applies a batch of transactions to in-memory state while they are persisted on a background
 * task, and rolls back entities affected by removed unsubmitted transactions. A rolled-back entity
 * is rebuilt from its submitted transactions, and then its surviving unsubmitted transactions are
 * replayed. ApplyTransactions updates Progress and StatusMessage as it goes, and it returns only
 * after persistence finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Extensions;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;

namespace VelteVik.Data.Storage
{
    public abstract partial class StateContainerBase : INotifyPropertyChanged, IStateContainerBase
    {
        protected void ApplyTransactions(List<Transaction> transactions, int current, int? total)
        {
            using (Log.Debug(nameof(ApplyTransactions)).Time(new { transactions.Count }))
            {
                // Persistence starts before the loop so it runs alongside the in-memory work. The
                // Wait at the end surfaces any persistence failure as an AggregateException.
                var @asyncRun = Task.Run(() => StateContainerPersistenceAdapter.PersistTransactions(transactions));

                var entities = new List<Entity>();
                foreach (var transaction in transactions)
                {
                    if (total != null)
                    {
                        // The current value continues from earlier batches, and integer division
                        // truncates: with current 50 and total 200, Progress becomes 25.
                        Progress = 100 * current / total ?? 0;
                    }
                    StatusMessage = $"Applying transaction {transaction.Id}";
                    // The second argument is true only for UnsubmittedTransaction instances.
                    var applyTransaction = ApplyTransaction(transaction, transaction is UnsubmittedTransaction);
                    entities.AddRange(applyTransaction);
                    current++;
                }

                StatusMessage = "Saving transactions";

                // Lazy roots are dematerialized only after the whole batch has been applied.
                var disposableEntities = entities.OfType<ILazyEntityRoot>().ToList();
                foreach (var entity in disposableEntities)
                {
                    entity.Dematerialize();
                }

                asyncRun.Wait();
            }
        }

        protected void RollbackEntities<TEntity, TDbEntity>(List<UnsubmittedTransaction> removedUnsubmittedTransactions,
            EntityContainer<TEntity> container)
            where TEntity : EntityRoot, new()
            where TDbEntity : DbEntity<TEntity>, new()
        {
            var removedUnsubmittedTransactionsIds =
                removedUnsubmittedTransactions.Select(item => item.SubmitterTransactionId).ToList();
            var rolledbackItems = container.GetItems()
                .Where(item => item.UnsubmittedTransactionIds.Any(item2 => removedUnsubmittedTransactionsIds.Contains(item2))).ToList();

            foreach (var entity in rolledbackItems)
            {
                // The removed IDs are stripped first, so the replay below picks up only the
                // surviving unsubmitted transactions.
                entity.UnsubmittedTransactionIds.RemoveAll(item => removedUnsubmittedTransactionsIds.Contains(item));
                container.Remove(entity);
                // An entity with no submitted transactions stays removed.
                if (entity.TransactionIds.Count > 0)
                {
                    var entityRoot1 = GetEntityRootAtVersion(entity.TransactionIds) as TEntity;
                    container.Add(entityRoot1);

                    // Clones are remapped and replayed, so the stored unsubmitted transactions
                    // stay unchanged.
                    UnsubmittedTransactions.Values.Where(item => entity.UnsubmittedTransactionIds.Contains(item.SubmitterTransactionId))
                        .Select(item => item.Clone()).ToList().ForEach(item =>
                        {
                            RemapUnsubmittedTransaction(item);
                            ApplyTransaction(item, true);
                        });
                }
            }
        }
    }
}

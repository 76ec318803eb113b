/*
 * Restores persisted state once per instance and then repeatedly synchronizes with the server. On
 * the first run InternalSynchronize loads stored transactions, rebuilds the entity collections
 * from them, resets the views and replays accepted but unprocessed transactions in batches. It
 * then reloads locally queued unsubmitted transactions, skips those already persisted, replays the
 * rest and writes everything back. The server loop relies on SynchronizeServerTransactions and
 * stops when the connection drops, nothing is submittable or IsDropped is set by Drop.
 * PersistUnsubmittedTransactions is called under _entityLock and writes only when its cached
 * snapshot differs from the live dictionary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Storage.Views;
using System.Runtime.CompilerServices;
using VelteVik.Data.Storage.DbModel;

namespace VelteVik.Data.Storage
{
    public abstract partial class StateContainerBase : INotifyPropertyChanged, IStateContainerBase
    {
        protected void InternalSynchronize()
        {
            Log.Verbose().Submit(new { LogNamespace });
            // _persistedDataRestored is set only after every restore step below has finished, so
            // this block runs on the first call and again on later calls until it is reached.
            if (!_persistedDataRestored)
            {
                Progress = 0;
                StatusMessage = "";
                IsRestoring = true;
                // Entities are rebuilt from persisted database rows keyed by these transactions,
                // and views are reset after that so they reflect the rebuilt collections before
                // replay starts.
                var persistedTransactions = RestoreTransactions();
                RestoreEntitiesFromTransactions(persistedTransactions);

                Views.Values.ToList().ForEach(item => item.Reset());

                // Only transactions that are ACCEPTED and not yet Processed are replayed; every
                // other persisted transaction is only registered in Transactions further down.
                var unprocessedTransactions = persistedTransactions.Where(item => !item.Processed && item.Status == TransactionStatus.ACCEPTED).ToList();
                var count = 0;
                var unprocessedCount = unprocessedTransactions.Count;
                // Payloads are loaded 500 transactions at a time; for example, 1200 unprocessed
                // transactions give batches of 500, 500 and 200, with ApplyTransactions receiving
                // offsets 0, 500 and 1000 and a total of 1200.
                foreach (
                    var batch in
                        unprocessedTransactions.Batch(500))
                {
                    var transactions =
                        GetDbTransactionPayloads(batch.ToList())
                            .Select(item => item.GetTransaction())
                            .ToList();
                    ApplyTransactions(transactions, count, unprocessedCount);
                    // Forces a collection after each batch, so the batch's payload objects can be
                    // reclaimed before the next batch is loaded.
                    GC.Collect();
                    // The offset advances by the number of transactions actually produced from
                    // payloads, not by the batch size.
                    count += transactions.Count;
                }


                // Every persisted transaction is stored by Id, and a later item with the same Id
                // replaces an earlier one; a single change notification follows once all are
                // inserted.
                persistedTransactions.ForEach(item =>
                {
                    Transactions[item.Id] = item;
                });

                OnPropertyChanged(nameof(Transactions));

                // Sorting by SubmitterTransactionId replays queued transactions in the order they
                // were submitted.
                var unsubmittedTransactions = RestoreUnsubmittedTransactions()
                    .Values.OfType<Transaction>()
                    .OrderBy(item => item.SubmitterTransactionId).ToList();


                if (unsubmittedTransactions.Count > 0)
                {


                    // Holds the distinct, non-blank device ids of the queued transactions; the
                    // warning below prints this list as found, before any correction.
                    var deviceIds = unsubmittedTransactions.Select(item => item.SubmittedFromDevice).Where(item => !string.IsNullOrWhiteSpace(item)).Distinct().ToArray();
                    // The lookup returns an empty sequence for a missing key, so the Any() check
                    // below needs no existence test.
                    var persistedTransactionsLookup =
                        Transactions.Where(item => deviceIds.Contains(item.Value.SubmittedFromDevice))
                            .ToLookup(item => item.Value.SubmitterTransactionId);


                    var currentDeviceId = App.GetSetting<string>(AppSetting.DeviceId);

                    var hasCorrectedSubmitedFromDevice = false;

                    // ToList copies the filtered items, so removing them from
                    // unsubmittedTransactions inside the loop does not change the sequence being
                    // enumerated. Only items with ErrorResponse.None are examined.
                    foreach (var unsubmittedTransaction in unsubmittedTransactions.OfType<UnsubmittedTransaction>().Where(item => item.ErrorResponse == ErrorResponse.None).ToList())
                    {
                        // A queued transaction whose submitter id is already among the persisted
                        // transactions from these devices is dropped from the replay list only; it
                        // stays in the UnsubmittedTransactions dictionary.
                        if (persistedTransactionsLookup[unsubmittedTransaction.SubmitterTransactionId].Any())
                        {
                            unsubmittedTransactions.Remove(unsubmittedTransaction);
                        }
                        //Clean up

                        if ((unsubmittedTransaction.ServerTransactionId ?? 0) <= 0)
                        {
                            // A null or non-positive server id becomes 0; for example, null or -3
                            // both end up as 0. This also runs for items just removed from the
                            // replay list.
                            unsubmittedTransaction.ServerTransactionId = 0;
                            // Only transactions without a positive server id are reassigned to the
                            // current device; those that already have one keep their original
                            // device.
                            if (unsubmittedTransaction.SubmittedFromDevice != currentDeviceId)
                            {
                                hasCorrectedSubmitedFromDevice = true;
                                unsubmittedTransaction.SubmittedFromDevice = currentDeviceId;
                            }
                        }
                    }

                    if (hasCorrectedSubmitedFromDevice)
                    {
                        Log.Warning().Submit($"MultipleDeviceIdsDetected, local={currentDeviceId}, all{string.Join(",", deviceIds)}");
                    }
                }




                // Replays the remaining queued transactions with offset 0 and no total.
                ApplyTransactions(unsubmittedTransactions, 0, null);

                lock (_entityLock)
                {
                    PersistUnsubmittedTransactions();
                }

                // Writes the restored and replayed entity collections back to storage before the
                // restore flags are set.
                PersistEntities();
                _persistedDataRestored = true;
                IsRestoring = false;
                IsRestored = true;
            }
            CleanupTransactionObservers();
            // The first pass runs at once and later passes wait CommittingRefreshRate, blocking
            // the calling thread. Looping continues while the server is connected, a submittable
            // transaction exists and the container is not dropped.
            var loopCount = 0;
            while (true)
            {
                if (loopCount > 0)
                {
                    Task.Delay(ApeConstants.CommittingRefreshRate).Wait();
                }
                SynchronizeServerTransactions();
                var submittableTransaction = CreateTransactionsWithServerApiGetSubmittableTransaction();
                loopCount++;
                if (!ServerApi.IsConnected || submittableTransaction == null || IsDropped)
                {
                    break;
                }
            }

        }

        protected virtual List<DbTransaction> RestoreTransactions()
        {
            return StateContainerPersistenceAdapter.RestoreTransactions();
        }

        public virtual List<DbTransactionPayload> GetDbTransactionPayloads(List<DbTransaction> transactions)
        {
            return StateContainerPersistenceAdapter.GetDbTransactionPayloads(transactions);
        }

        /// <summary>
        /// Runs on a pool thread. IsDropped is set first, so the sync loop and
        /// SynchronizeServerTransactions stop starting new work. The task then polls IsSyncing
        /// every 50 ms and calls DropInternal once syncing has ended.
        /// </summary>
        public Task Drop()
        {


            return Task.Run(() =>
            {
                IsDropped = true;
                while (IsSyncing)
                {
                    Task.Delay(50).Wait();
                }
                DropInternal();
            });
        }

        /// <summary>
        /// Empty hook, called by Drop after syncing has stopped.
        /// </summary>
        protected virtual void DropInternal()
        {

        }

        public Task DropPersistedEntities()
        {
            return StateContainerPersistenceAdapter.DropPersistedEntities();
        }

        /// <summary>
        /// Each entity collection is filled from its database counterpart, using a lookup of the
        /// given transactions by Id.
        /// </summary>
        protected void RestoreEntitiesFromTransactions(List<DbTransaction> transactions)
        {
            //Get indexed transactions
            var transactionLookup = transactions.ToLookup(item => item.Id);



            StateContainerPersistenceAdapter.RestoreDbEntityToEntity<Form, DbModel.DbForm>(transactionLookup, Forms);
            StateContainerPersistenceAdapter.RestoreDbEntityToEntity<ApeAction, DbModel.DbAction>(transactionLookup, Actions);
            StateContainerPersistenceAdapter.RestoreDbEntityToEntity<Memo, DbModel.DbMemo>(transactionLookup, Memos);
            StateContainerPersistenceAdapter.RestoreDbEntityToEntity<Template, DbModel.DbTemplate>(transactionLookup, Templates);
            StateContainerPersistenceAdapter.RestoreDbEntityToEntity<OrganisationList, DbModel.DbOrganisationList>(transactionLookup, OrganisationLists);
            StateContainerPersistenceAdapter.RestoreDbEntityToEntity<ProjectList, DbModel.DbProjectList>(transactionLookup, ProjectLists);
            StateContainerPersistenceAdapter.RestoreDbEntityToEntity<User, DbModel.DbUser>(transactionLookup, Users);
            StateContainerPersistenceAdapter.RestoreDbEntityToEntity<PunchList, DbModel.DbPunchList>(transactionLookup, PunchLists);
            StateContainerPersistenceAdapter.RestoreDbEntityToEntity<Drawing, DbModel.DbDrawing>(transactionLookup, Drawings);
            StateContainerPersistenceAdapter.RestoreDbEntityToEntity<UserDrawingEvent, DbModel.DbUserDrawingEvent>(transactionLookup, UserDrawingEvents);
            StateContainerPersistenceAdapter.RestoreDbEntityToEntity<DrawingAnnotation, DbModel.DbDrawingAnnotation>(transactionLookup, DrawingAnnotations);
            StateContainerPersistenceAdapter.RestoreDbEntityToEntity<Company, DbModel.DbCompany>(transactionLookup, Companies);
        }

        /// <summary>
        /// Each collection is saved through a factory that wraps every entity in the matching
        /// database model.
        /// </summary>
        protected void PersistEntities()
        {

            StateContainerPersistenceAdapter.PersistEntityToDbEntity<OrganisationList, DbModel.DbOrganisationList>(OrganisationLists,
                organisationList => new DbModel.DbOrganisationList(organisationList));
            StateContainerPersistenceAdapter.PersistEntityToDbEntity<ProjectList, DbModel.DbProjectList>(ProjectLists,
                projectList => new DbModel.DbProjectList(projectList));
            StateContainerPersistenceAdapter.PersistEntityToDbEntity<User, DbModel.DbUser>(Users,
                user => new DbModel.DbUser(user));
            StateContainerPersistenceAdapter.PersistEntityToDbEntity<Template, DbModel.DbTemplate>(Templates,
                template => new DbModel.DbTemplate(template));
            StateContainerPersistenceAdapter.PersistEntityToDbEntity<Form, DbModel.DbForm>(Forms,
                form => new DbModel.DbForm(form));
            StateContainerPersistenceAdapter.PersistEntityToDbEntity<ApeAction, DbModel.DbAction>(Actions,
                action => new DbModel.DbAction(action));
            StateContainerPersistenceAdapter.PersistEntityToDbEntity<Memo, DbModel.DbMemo>(Memos,
                memo => new DbModel.DbMemo(memo));
            StateContainerPersistenceAdapter.PersistEntityToDbEntity<PunchList, DbModel.DbPunchList>(PunchLists,
                punchList => new DbModel.DbPunchList(punchList));
            StateContainerPersistenceAdapter.PersistEntityToDbEntity<Drawing, DbModel.DbDrawing>(Drawings,
                drawing => new DbModel.DbDrawing(drawing));
            StateContainerPersistenceAdapter.PersistEntityToDbEntity<UserDrawingEvent, DbModel.DbUserDrawingEvent>(UserDrawingEvents,
                userDrawingEvent => new DbModel.DbUserDrawingEvent(userDrawingEvent));
            StateContainerPersistenceAdapter.PersistEntityToDbEntity<DrawingAnnotation, DbModel.DbDrawingAnnotation>(DrawingAnnotations,
                drawingAnnotation => new DbModel.DbDrawingAnnotation(drawingAnnotation));
            StateContainerPersistenceAdapter.PersistEntityToDbEntity<Company, DbModel.DbCompany>(Companies,
                company => new DbModel.DbCompany(company));
        }

        /// <summary>
        /// The dictionary is keyed by SubmitterTransactionId, the same key used by
        /// RemoveUnsubmittedTransactions and by the snapshot built in
        /// PersistUnsubmittedTransactions.
        /// </summary>
        protected virtual Dictionary<int, UnsubmittedTransaction> RestoreUnsubmittedTransactions()
        {
            return RestoreData<Dictionary<int, UnsubmittedTransaction>>(PersistType.UnsubmittedTransactions);
        }

        protected virtual void PersistUnsubmittedTransactions()
        {
            // With no snapshot yet, the first call always writes. Afterwards the checks compare
            // the count, then missing keys, then ErrorResponse and then ServerTransactionId. The
            // short-circuit order matters: the indexers on the last two checks run only once every
            // snapshot key is known to exist. For example, a snapshot {5: (None, 0)} against entry
            // 5 with ServerTransactionId 42 passes the first three checks and triggers a write.
            var hasChanges = true;
            if (_persistedUnsubmittedTransactionsState != null)
            {
                hasChanges = _persistedUnsubmittedTransactionsState.Count != UnsubmittedTransactions.Count;
                hasChanges = hasChanges || _persistedUnsubmittedTransactionsState.Any(item => !UnsubmittedTransactions.ContainsKey(item.Key));
                hasChanges = hasChanges || _persistedUnsubmittedTransactionsState.Any(item => UnsubmittedTransactions[item.Key].ErrorResponse != item.Value.Item1);
                hasChanges = hasChanges || _persistedUnsubmittedTransactionsState.Any(item => UnsubmittedTransactions[item.Key].ServerTransactionId != item.Value.Item2);


            }
            if (hasChanges)
            {
                PersistData(PersistType.UnsubmittedTransactions, UnsubmittedTransactions);
                // The snapshot is taken right after writing, so the next call detects only changes
                // made since then.
                _persistedUnsubmittedTransactionsState =
                    UnsubmittedTransactions.Values.ToDictionary(item => item.SubmitterTransactionId, item => Tuple.Create(item.ErrorResponse, item.ServerTransactionId));
            }
        }

        /// <summary>
        /// Entries missing from the dictionary are ignored. Persistence runs once after all
        /// removals, followed by one Transactions notification.
        /// </summary>
        public void RemoveUnsubmittedTransactions(List<UnsubmittedTransaction> unsubmittedTransactions)
        {
            UnsubmittedTransaction removed;
            unsubmittedTransactions.ForEach(item =>
            {
                UnsubmittedTransactions.TryRemove(item.SubmitterTransactionId, out removed);
            });

            PersistUnsubmittedTransactions();

            OnPropertyChanged(nameof(Transactions));
        }

        protected void SynchronizeServerTransactions()
        {
            // An offline session is first moved back online when internet is available; an Invalid
            // connect result ends this pass without syncing.
            if (ServerApi.IsOfflineConnected && App.IsInternetAvailable)
            {
                if (AttemptTransitionToOnline().ConnectResult == ConnectResult.Invalid)
                {
                    return;
                }
            }
            if (ServerApi.IsConnected && !IsDropped)
            {
                using (Log.Verbose().Time())
                {
                    CreateTransactionsWithServerApi();


                    // The latest transaction id is read before and after fetching, so entities are
                    // saved only when new server transactions arrived.
                    var latestTransactionId = GetLatestTransactionId();
                    GetTransactionsRecursive(latestTransactionId);

                    if (GetLatestTransactionId() > latestTransactionId)
                    {
                        // If no save is running, a new one starts; otherwise the save is chained
                        // after the running task. TryPersistEntities clears
                        // RunningPersistEntitiesTask when it finishes.
                        if (RunningPersistEntitiesTask == null)
                        {
                            RunningPersistEntitiesTask = LongRunningTask.Run(() => { TryPersistEntities(); });
                        }
                        else
                        {
                            RunningPersistEntitiesTask.ContinueWith((task) =>
                                                                                       {
                                TryPersistEntities();
                            });
                        }
                    }



                    lock (_entityLock)
                    {
                        PersistUnsubmittedTransactions();
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Exceptions from saving are logged and not rethrown, and the running-task field is always
        /// cleared so the next sync can start a fresh save.
        /// </summary>
        protected void TryPersistEntities()
        {
            try
            {
                PersistEntities();
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
            finally
            {
                RunningPersistEntitiesTask = null;
            }
        }

        protected UserConnectResult AttemptTransitionToOnline()
        {
            Log.Debug().Submit();
            var server = ServerApi.ConnectedServer;
            var email = ServerApi.ConnectedEmail;
            // Uses the stored auth token when present and password-less Connect otherwise,
            // blocking on the result. An Offline result falls back to an offline connection but is
            // still returned unchanged.
            var connectResult = (string.IsNullOrEmpty(ServerApi.ConnectedAuthToken) ? ServerApi.Connect(server, email, null) : ServerApi.ConnectAuthToken(server, email, null)).Result;
            if (connectResult.ConnectResult == ConnectResult.Offline)
            {
                ServerApi.OfflineConnect(server, email, null);
            }
            return connectResult;
        }
    }
}

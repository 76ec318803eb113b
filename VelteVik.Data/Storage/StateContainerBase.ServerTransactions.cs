/*
 * Submits locally queued transactions to the server one at a time, pulls transaction pages from
 * the server and keeps state in JSON files. Submission picks, under the entity lock, the oldest
 * queued transaction whose predecessors are not pending and whose references all resolve. It
 * rewrites client-side references into server ids, sends its attachments, calls the server and
 * records the outcome on the transaction object. Rewriting replays the transactions an entity was
 * built from in an in-memory container, so the submitted and committed JSON can be regenerated
 * when ids change. Fetching loops over pages keyed by the highest id received so far and tunes a
 * page size factor by how long each round took.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VelteVik.Data.Storage
{
    public abstract partial class StateContainerBase : INotifyPropertyChanged, IStateContainerBase
    {
        #region Transaction Submission methods.

        /// <summary>
        /// Handles at most one transaction per call, so callers repeat it to drain the queue. Every
        /// server task is blocked on with Wait or Result, which makes the whole call synchronous on
        /// the calling thread.
        /// </summary>
        protected void CreateTransactionsWithServerApi()
        {
            UnsubmittedTransaction unsubmittedTransaction = CreateTransactionsWithServerApiGetSubmittableTransaction();
           
            if (unsubmittedTransaction != null)
            {
                // The flag is set before remapping, uploading or calling the server, so it stays
                // set whatever the server later answers.
                unsubmittedTransaction.Commiting = true;
                // References to entities created by earlier local transactions must become server
                // ids before the payload is sent.
                RemapUnsubmittedTransaction(unsubmittedTransaction);

                // Attachments that carry an MD5 are uploaded separately under that hash, and each
                // upload finishes before the next starts.
                var uploadableAttachments = unsubmittedTransaction.Attachments?.Where(item => !string.IsNullOrWhiteSpace(item.DataMD5)).ToList();
                if (uploadableAttachments?.Count > 0)
                    uploadableAttachments.ForEach(item => ServerApi.Upload(item.DataMD5, GetAttachment(new Model.File
                    {
                        DataMD5 = item.DataMD5,
                        ClientReference = item.AttachmentName
                    })).Wait());

                // Attachments without an MD5 get their bytes loaded into Data, so they go inside
                // the transaction payload itself.
                var notUploadableAttachments = unsubmittedTransaction.Attachments?.Where(item => string.IsNullOrWhiteSpace(item.DataMD5)).ToList();
                if (notUploadableAttachments?.Count > 0)
                    notUploadableAttachments.ForEach(
                        item => item.Data = GetAttachment(new Model.File {ClientReference = item.AttachmentName}));

                // The timing scope covers the create call and the status handling below it.
                using (Log.Debug().Time(new
                {
                    unsubmittedTransaction.SubmitterTransactionId,
                    notUploadableAttachmentsCount = notUploadableAttachments?.Count
                }))
                {
                    TransactionCreateResult response = ServerApi.TransactionCreate(unsubmittedTransaction).Result;

                    Log.Debug().Submit(new
                    {
                        transactionSubmitterId = unsubmittedTransaction.SubmitterTransactionId,
                        responseStatus = response.Status
                    });
                    // A DUPLICATE answer stores -1 as the server id. The selection step treats any
                    // non-zero id as pending, so this transaction is not picked again.
                    if (response.Status == "DUPLICATE")
                    {
                        unsubmittedTransaction.ServerTransactionId = -1;
                        unsubmittedTransaction.TransactionResult = response;
                    }
                    else if (response.Status == "ERROR")
                    {
                        // On ERROR only the result is kept and the server id stays unset; a
                        // debugger, if attached, stops here.
                        unsubmittedTransaction.TransactionResult = response;
                        if (Debugger.IsAttached)
                            Debugger.Break();
                    }
                    else
                    {
                        // Success records the server id and waits half a second before returning.
                        unsubmittedTransaction.ServerTransactionId = response.Id;
                        Task.Delay(500).Wait();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the oldest submittable transaction, or null. A transaction is skipped when it
        /// already has a server id or an error response, when any of its
        /// PreviousUnsubmittedTransactionIds is such a pending one, or when its Submitted JSON
        /// holds a reference that cannot be mapped yet. Example: queued ids 3, 5 and 7, where 3 has
        /// server id 12 and 7 lists 3 as a predecessor; 3 and 7 drop out and 5 is returned.
        /// </summary>
        protected UnsubmittedTransaction CreateTransactionsWithServerApiGetSubmittableTransaction()
        {
            lock (_entityLock)
            {
                if (UnsubmittedTransactions.Count > 0)
                {
                    // Ordering by SubmitterTransactionId makes First() below return the oldest
                    // eligible transaction.
                    var all = UnsubmittedTransactions.Values.OrderBy(item => item.SubmitterTransactionId).ToList();

                    List<int> pendingSubmittedTransactionIds = all
                        .Where(
                            item =>
                                item.ServerTransactionId.GetValueOrDefault() != 0 ||
                                item.ErrorResponse != default(ErrorResponse)).Select(
                                    item => item.SubmitterTransactionId).ToList();
                    List<UnsubmittedTransaction> unsubmittedTransactions =
                        all.Where(
                            item =>
                                !pendingSubmittedTransactionIds.Contains(item.SubmitterTransactionId))
                            .Where(
                                item =>
                                    !pendingSubmittedTransactionIds.ContainsAny(item.PreviousUnsubmittedTransactionIds))
                            .Where(CanRemapEntityReferences)
                            .ToList();

                    // Counts are logged only when the oldest queued id changes, so repeated
                    // polling with the same queue head does not log each time.
                    if (App.OldestSubmitterTransactionId !=
                        (all.FirstOrDefault()?.SubmitterTransactionId ?? -1))
                    {
                        App.OldestSubmitterTransactionId = all.FirstOrDefault()?.SubmitterTransactionId ?? -1;
                        Log.Debug().Submit(new {foundUnsubmittedTransactions = all.Count, foundSubmittableUnsubmittedTransactions = unsubmittedTransactions.Count});
                    }

                    if (unsubmittedTransactions.Count > 0)
                        return unsubmittedTransactions.First();
                }
            }

            return null;
        }

        /// <summary>
        /// Rewrites both JSON payloads with mapped ids, then rebuilds the entity from the
        /// transactions it was based on. The committed id is replaced and the submitted/committed
        /// pair is regenerated through CreateTransaction when the committed id differs from the
        /// rebuilt entity's id, or when the committed JSON still matches CheckForNegativeIdsRegex.
        /// </summary>
        protected void RemapUnsubmittedTransaction(UnsubmittedTransaction unsubmittedTransaction)
        {
            Log.Verbose().Submit(new
            {
                unsubmittedTransaction.SubmitterTransactionId
            });

            bool useless;
            // The unmappable-reference flag is ignored here, because unresolved references have
            // already been removed from the JSON by the remap.
            RemapEntityReferences(() => unsubmittedTransaction.Submitted,
                (json) => unsubmittedTransaction.Submitted = json, out useless);

            // The parsed committed token is kept so its id and lock_version can be edited below.
            var result = RemapEntityReferences(() => unsubmittedTransaction.Committed,
                (json) => unsubmittedTransaction.Committed = json, out useless);

            // Base transactions are those whose server Id is listed, plus those from the same
            // device whose SubmitterTransactionId appears in the previous-unsubmitted list.
            List<DbTransaction> previousTransactions =
                Transactions.Values.Where(
                    item =>
                        unsubmittedTransaction.PreviousTransactionIds.Contains(item.Id) ||
                        ((item.SubmittedFromDevice == unsubmittedTransaction.SubmittedFromDevice) && unsubmittedTransaction.PreviousUnsubmittedTransactionIds.Contains(item.SubmitterTransactionId))).ToList();
            MemoryStateContainer memory = new MemoryStateContainer(App, ServerApi, null);
            // The same memory container is reused below, so the current transaction is applied on
            // top of this replayed state.
            EntityRoot root = GetEntityRootAtVersion(previousTransactions, memory);
            // When no base transaction yields an entity, the remapped payloads are left as they
            // are.
            if (root == null)
                return;

            /*
             * Update the output object's id.
             */
            var commitedProperty = result.Children<JProperty>().FirstOrDefault(item => item.Name == "id");
            if (commitedProperty != null)
            {
                int target = commitedProperty.Value.Value<int>();
                if (target != root.Id || CheckForNegativeIdsRegex.IsMatch(unsubmittedTransaction.Committed))
                {

                    Log.Verbose().Submit(new
                    {
                        clientGeneratedId = target,
                        newObjectId = root.Id
                    });

                    commitedProperty.Value = JToken.FromObject(root.Id);

                    var lock_version = result.Children<JProperty>().FirstOrDefault(item => item.Name == "lock_version");
                    if (lock_version != null)
                        lock_version.Value = JToken.FromObject(Math.Max(0, lock_version.Value.Value<int>() - 1));

                    unsubmittedTransaction.Committed = result.ToString();

                    // A JSON round trip through the type's registered deserializer gives a
                    // separate copy of the entity, which serves as the before side for
                    // CreateTransaction.
                    var clonedRoot = PropertyAccessors.Deserializers[@root.GetType()](JsonConvert.SerializeObject(root)) as EntityRoot;
                    // Applies the edited transaction to the replayed state. If no entity comes
                    // back, the unchanged root is used as the after side.
                    var newRoot = memory.ApplyTransaction(unsubmittedTransaction).FirstOrDefault() ?? root;
                    var transaction = CreateTransaction(
                        unsubmittedTransaction.TransactionType,
                        clonedRoot,
                        newRoot);

                    unsubmittedTransaction.Submitted = transaction.Submitted;
                    unsubmittedTransaction.Committed = transaction.Committed;
                }
            }
        }

        /// <summary>
        /// Resolves two kinds of marker anywhere in the parsed JSON.
        /// entityReferenceSubmitterTransactionId names a transaction from this device and maps to
        /// the id in its committed JSON once that transaction is ACCEPTED.
        /// entityReferenceUnsubmittedId maps through an entity's UnsubmittedId, or through the
        /// already_exists id of an unsubmitted transaction with error 1001. The enclosing property
        /// takes the mapped id; if none is found, it is removed and the out flag is set. setJson
        /// may be null.
        /// </summary>
        protected JToken RemapEntityReferences(Func<string> getJson, Action<string> setJson, out bool hasUnmappableReference)
        {
            Log.Verbose().Submit();

            hasUnmappableReference = false;
            JToken result = JToken.Parse(getJson());
            var referencesEntities =
                result.SelectTokens(
                    "$..entityReferenceSubmitterTransactionId").ToList();
            if (referencesEntities.Count > 0)
            {
                Log.Debug().Submit(new { referencesEntities = referencesEntities.Count()});

                foreach (var referencesEntity in referencesEntities)
                {
                    // A marker sits in an object that is a property's value, and
                    // Parent.Parent.Parent climbs from the marker's value to that outer property,
                    // which is then replaced or removed. Example: {"form":
                    // {"entityReferenceSubmitterTransactionId": 4}} becomes {"form": 812} when
                    // transaction 4 committed with id 812.
                    bool wasMapped = false;
                    int entityReferenceSubmitterTransactionId = referencesEntity.Value<int>();
                    // LastOrDefault takes the latest stored transaction when several share this
                    // device and submitter id.
                    DbTransaction mappedTransaction =
                        GetTransactions()
                            .LastOrDefault(
                                item =>
                                    item.SubmittedFromDevice == DeviceId &&
                                    item.SubmitterTransactionId == entityReferenceSubmitterTransactionId);
                    if (mappedTransaction != null)
                    {
                        Api.Transaction transaction =
                            GetDbTransactionPayloads(new List<DbTransaction> {mappedTransaction})
                                .FirstOrDefault()
                                ?.GetTransaction();
                        // Only an ACCEPTED transaction's committed id is used; any other status
                        // leaves the reference unmapped.
                        if (transaction?.Status == TransactionStatus.ACCEPTED)
                        {
                            var transactionCommitted = JToken.Parse(transaction.Committed);
                            var commitedProperty =
                                transactionCommitted.Children<JProperty>().FirstOrDefault(item => item.Name == "id");
                            var mapped = commitedProperty?.Value?.Value<int>();
                            if (mapped != null)
                            {
                                (referencesEntity.Parent.Parent.Parent as JProperty).Value = mapped.Value;
                                wasMapped = true;
                            }
                        }
                    }
                    if (!wasMapped)
                    {
                        hasUnmappableReference = true;
                        referencesEntity.Parent.Parent.Parent.Remove();
                    }
                }
            }

            var referencesUnsubmittedTransactions =
                result.SelectTokens("$..entityReferenceUnsubmittedId").ToList();
            if (referencesUnsubmittedTransactions.Count > 0)
            {
                Log.Debug().Submit(new {referencesUnsubmittedTransactions = referencesUnsubmittedTransactions.Count()});

                foreach (var referencesUnsubmittedTransaction in referencesUnsubmittedTransactions)
                {
                    bool wasMapped = false;
                    var entityReferenceUnsubmittedId = referencesUnsubmittedTransaction.Value<int>();
                    
                    var mappedEntity = GetEntityReferencableEntities().LastOrDefault(item => item.UnsubmittedId == entityReferenceUnsubmittedId);
                    if (mappedEntity != null)
                    {
                        (referencesUnsubmittedTransaction.Parent.Parent.Parent as JProperty).Value = mappedEntity.Id;
                        wasMapped = true;
                    }

                    // The marker value is also looked up as an entity Id. If that entity is still
                    // unsynced and one of its unsubmitted transactions failed with error code
                    // 1001, the id at already_exists.id in that transaction's ErrorInfo is used.
                    var entity = GetEntityReferencableEntities().LastOrDefault(item => item.Id == entityReferenceUnsubmittedId);
                    if (entity != null && entity.IsNotSynced)
                    {
                        var transactions = GetUnsubmittedTransactions(entity.UnsubmittedTransactionIds);
                        var transaction = transactions?.FirstOrDefault(item => item.ErrorCode == 1001);
                        if (transaction != null)
                        {
                            var errorInfo = JToken.Parse(transaction.ErrorInfo).SelectToken("$.already_exists.id");
                            var errorInfoValue = errorInfo as JValue;
                            if (errorInfoValue != null && errorInfoValue.Value != null)
                            {
                                (referencesUnsubmittedTransaction.Parent.Parent.Parent as JProperty).Value =
                                    Convert.ToInt32(errorInfoValue.Value.ToString());
                                wasMapped = true;
                            }
                        }
                    }

                    if (!wasMapped)
                    {
                        hasUnmappableReference = true;
                        referencesUnsubmittedTransaction.Parent.Parent.Parent.Remove();
                    }
                }
            }

            // Writing back only when markers were present leaves JSON without markers untouched.
            if (referencesEntities.Count > 0 || referencesUnsubmittedTransactions.Count > 0)
                setJson?.Invoke(result.ToString());
            return result;
        }

        /// <summary>
        /// Actions, forms and memos are the entity sets searched when mapping references; derived
        /// containers can override this.
        /// </summary>
        protected virtual IEnumerable<EntityRoot> GetEntityReferencableEntities()
        {
            List<EntityRoot> items = new List<EntityRoot>();
            items.AddRange(Actions.Values);
            items.AddRange(Forms.Values);
            items.AddRange(Memos.Values);
            return items;
        }

        /// <summary>
        /// Dry run of the remap on the Submitted JSON. With a null setter nothing is stored, and
        /// only the unmappable flag counts.
        /// </summary>
        protected bool CanRemapEntityReferences(UnsubmittedTransaction unsubmittedTransaction)
        {
            Log.Verbose().Submit();

            bool useless;
            RemapEntityReferences(() => unsubmittedTransaction.Submitted, null, out useless);
            return !useless;
        }

        #endregion

        #region Helpers.

        // Notes: This is only used for single entity operations, thus we can have a lot of applied transactions, but we only need
        // to recalculate the result based on older transactions.
        protected EntityRoot GetEntityRootAtVersion(List<int> transactionIds, MemoryStateContainer memoryStateContainer = null)
        {
            // The resulting order follows Transactions.Values, not the order of transactionIds.
            return GetEntityRootAtVersion(Transactions.Values.Where(item => transactionIds.Contains(item.Id)).ToList(), memoryStateContainer);
        }

        // Notes: This is only used for single entity operations, thus we can have a lot of applied transactions, but we only need
        // to recalculate the result based on older transactions.
        protected EntityRoot GetEntityRootAtVersion(List<DbTransaction> transactions, MemoryStateContainer memoryStateContainer = null)
        {
            return GetEntityRootAtVersion(GetDbTransactionPayloads(transactions).Select(item => item.GetTransaction()).ToList(), memoryStateContainer);
        }

        /// <summary>
        /// Replays transactions in list order. The first entity returned by each step replaces the
        /// running root, and a step that returns none keeps the previous one. An empty list returns
        /// null.
        /// </summary>
        protected EntityRoot GetEntityRootAtVersion(List<Api.Transaction> transactions, MemoryStateContainer memoryStateContainer = null)
        {
            EntityRoot root = null;
            if (transactions.Count > 0)
            {
                // Loop each set of transactions, process, drop into next.
                memoryStateContainer = memoryStateContainer ?? new MemoryStateContainer(App, ServerApi, null);
                foreach (var transaction in transactions)
                {
                    // Each loop iteration will result in a subset of the root objects, which we need
                    // to add to our current snapshot, or set initially if we don't have one yet.
                    root = memoryStateContainer.ApplyTransaction(transaction, true).FirstOrDefault() ?? root;
                }
            }
            return root;
        }

        protected virtual int GetLatestTransactionId()
        {
            lock (_entityLock)
            {
                // Highest stored transaction key, or 0 when nothing is stored.
                return Transactions.Count > 0 ? Transactions.Keys.Max(item => item) : 0;
            }
        }

        #endregion

        #region Local disk persistence

        /// <summary>
        /// A missing file is logged at debug level and any other read or parse error as an
        /// exception. Both, like a file holding JSON null, yield a new empty T.
        /// </summary>
        protected virtual T RestoreData<T>(PersistType type) where T : class, new()
        {
            string persistTransactionsFileName = null;
            try
            {
                persistTransactionsFileName = GetPersistTransactionsFileName(type);
                var transactions =
                    JsonConvert.DeserializeObject<T>(
                        FileIO.ReadText(persistTransactionsFileName));
                return transactions ?? new T();
            }
            catch (FileNotFoundException ex)
            {
                Log.Debug().Submit(ex, new {type, persistTransactionsFileName});
            }
            catch (Exception ex)
            {
                Log.Exception(ex, new {type, persistTransactionsFileName});
            }

            return new T();
        }

        /// <summary>
        /// Overwrites the whole file with the serialized data and does not catch write errors.
        /// </summary>
        protected virtual void PersistData<T>(PersistType type, T data)
        {
            var json = JsonConvert.SerializeObject(data);
            FileIO.WriteText(GetPersistTransactionsFileName(type), json);
        }
        #endregion

        #region Transactions from server gathering.

        /// <summary>
        /// Scales the page size factor by the previous round's duration: over 10 s it is multiplied
        /// by 0.7, under 5 s by 1.2, and otherwise it stays. On the first round the start is
        /// MinValue and the factor stays. Example: 1.0 after a 2 s round becomes 1.2, then 0.84
        /// after a 12 s round.
        /// </summary>
        protected double AdjustLimitFactor(DateTime lastBatchStart, double limitFactor)
        {
            TimeSpan? timeTaken = lastBatchStart > DateTime.MinValue
                ? (DateTime.Now - lastBatchStart)
                : (TimeSpan?) null;

            // Adjust limit factor based on how long the last batch took.
            if (timeTaken?.TotalSeconds > 10)
                limitFactor *= 0.7;
            else if (timeTaken?.TotalSeconds < 5)
                limitFactor *= 1.2;
            return limitFactor;
        }

        protected void GetTransactionsRecursive(int after)
        {
            Progress = 0;
            int todo = 1;
            int? itemCount = null;
            DateTime lastBatchStart = DateTime.MinValue;
            double limitFactor = 1;

            while (true)
            {
                // Attempt to guess the limit factor based on how fast/slow previous responses were.
                limitFactor = AdjustLimitFactor(lastBatchStart, limitFactor);
                lastBatchStart = DateTime.Now;

                StatusMessage = "Getting transactions from server";

                // Core containers pass the adaptive limit factor; the others call the overload
                // without it.
                Transactions transactions = (this is ICoreStateContainer
                    ? (this as CoreStateContainer)?.GetTransactionsFromServerApi(after, limitFactor)
                    : this.GetTransactionsFromServerApi(after)).Result;

                // Grab the count of items, to show progress. Once it is provided, there is no need for
                // more operations as they source the exact same server set.
                itemCount = itemCount ?? transactions?.Meta?.Count;
                if (transactions.All.Count == 0)
                {
                    // An empty page counts as the end of the server set only when the connection
                    // is up, the container is not dropped and meta data is present. Only then is
                    // LastFullSync stamped.
                    var noMoreTransactions = ServerApi.IsConnected && !IsDropped && transactions.Meta != null;
                    NoTransactionsOnServer = noMoreTransactions;
                    if (!noMoreTransactions)
                        break;

                    LastFullSync = DateTimeOffset.Now;
                    break;
                }

                IsServerSyncing = true;

                // Highest transaction id, after which we request the next batch of transactions.
                after = transactions.All.Max(item => item.Id);
                Log.Debug().Submit(new { transactionsReceived = transactions.All.Count });
                // While the container is dropped, pages are still fetched and after still
                // advances, but nothing is applied.
                if (!IsDropped)
                {
                    ApplyTransactions(transactions.All, todo, itemCount);
                    todo += transactions.All.Count;
                }
            }
        }

        #endregion
    }
}

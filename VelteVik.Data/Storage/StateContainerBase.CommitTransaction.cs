/*
 * Turns server JSON into in-memory entities, records local edits as transactions, and settles sync
 * conflicts between local and server copies of an entity. CommitTransaction stamps a transaction
 * with user, device and a fresh id, applies it, and saves the unsubmitted queue. Applying JSON
 * walks the token tree: _deletions properties come first, child containers are resolved through a
 * cached generic method, and nested entities and plain properties are set on the model. Each
 * conflict handler (overwrite, duplicate, discard) rebuilds the client and server versions from
 * transaction history, restores the server copy, and drops the entity's unsubmitted transactions.
 * The overwrite and duplicate handlers then commit a remedial transaction; discard only saves and
 * raises a change notice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Extensions;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ApeDbTransaction = VelteVik.Data.Storage.DbModel.DbTransaction;

namespace VelteVik.Data.Storage
{
    public abstract partial class StateContainerBase : INotifyPropertyChanged, IStateContainerBase
    {
        /// <summary>
        /// Returns null, not an empty list, when no ids are given, and otherwise the queued
        /// transactions whose SubmitterTransactionId is in the list; ids with no queued match are
        /// skipped.
        /// </summary>
        public virtual List<UnsubmittedTransaction> GetUnsubmittedTransactions(List<int> unsubmittedTransactionIds)
        {
            if (unsubmittedTransactionIds == null || unsubmittedTransactionIds.Count == 0)
                return null;

            return UnsubmittedTransactions.Values
                .Where(item => unsubmittedTransactionIds.Contains(item.SubmitterTransactionId))
                .ToList();
        }

        public ErrorResponse GetUnsubmittedTransactionsErrorResponse(List<int> unsubmittedTransactionIds)
        {
            // Returns the first error among the matched transactions. FirstOrDefault yields the
            // enum's default when none has one, and the method returns None when there are no ids.
            var unsubmittedTransactions = GetUnsubmittedTransactions(unsubmittedTransactionIds);
            if (unsubmittedTransactions != null)
            {
                return unsubmittedTransactions
                    .Where(item => item.ErrorResponse != ErrorResponse.None)
                    .Select(item => item.ErrorResponse)
                    .FirstOrDefault();
            }

            return ErrorResponse.None;
        }

        public void HandleSyncConflictWithOverwrite<T>(User user, TransactionType newTransactionType, TransactionType updateTransactionType, EntityContainer<T> entityContainer, T entity) where T : EntityRoot
        {
            lock (_entityLock)
            {
                T clientVersion;
                T serverVersion;
                HandleSyncConflictGetVersions(entity, out clientVersion, out serverVersion);
                {
                    var entityRoot = clientVersion;
                    // The client copy takes the server's LockVersion, or 0 when the server has no
                    // version, so the remedial transaction is built on the server's current lock
                    // version.
                    entityRoot.LockVersion = ((EntityRoot) serverVersion)?.LockVersion ?? 0;
                }

                // Only form-like entities have a draft status to reconcile.
                if (clientVersion is IFormBase)
                    PromoteClientStatusIfNeeded(clientVersion as IFormBase, serverVersion as IFormBase);

                // With no server version the entity is unknown on the server, so the remedial
                // transaction must create it rather than update it.
                var transactionType = serverVersion == null ? newTransactionType : updateTransactionType;
                var remedialTransaction = CreateTransaction(transactionType, serverVersion, clientVersion);
                // HandleSyncConflictCommon drops the entity's queued transactions, so the remedial
                // one starts with no links to them.
                remedialTransaction.PreviousUnsubmittedTransactionIds.Clear();
                HandleSyncConflictCommon(user, entityContainer, entity, serverVersion, remedialTransaction);
            }
        }

        private void PromoteClientStatusIfNeeded(IFormBase clientVersion, IFormBase serverVersion)
        {
            // Acts only when the server already holds a non-draft copy and the local copy is still
            // a draft. It copies the server's status so that writing the client copy keeps the
            // status the server has. Types outside the three cases are left unchanged.
            if (serverVersion != null && clientVersion.IsDraft && !serverVersion.IsDraft)
            {
                switch (clientVersion)
                {
                    case ApeAction _:
                        (clientVersion as ApeAction).Status = (serverVersion as ApeAction).Status;
                        break;
                    case Form _:
                        (clientVersion as Form).Status = (serverVersion as Form).Status;
                        break;
                    case Memo _:
                        (clientVersion as Memo).Status = (serverVersion as Memo).Status;
                        break;
                }
            }
        }

        public void HandleSyncConflictWithDuplicate<T>(User user, TransactionType newTransactionType, EntityContainer<T> entityContainer, T entity) where T : EntityRoot
        {
            lock (_entityLock)
            {
                T clientVersion;
                T serverVersion;
                HandleSyncConflictGetVersions(entity, out clientVersion, out serverVersion);
                {
                    // Deep-copies the client version by serializing it and reading it back with
                    // the deserializer registered for the entity's runtime type, then calls ReKey
                    // on the copy. The local work then goes in as a separate new entity next to
                    // the server's copy.
                    var duplicateClientVersion = PropertyAccessors.Deserializers[entity.GetType()].Invoke(JsonConvert.SerializeObject(clientVersion)) as T;
                    duplicateClientVersion.ReKey();

                    if (duplicateClientVersion is IFormBase)
                    {
                        (duplicateClientVersion as IFormBase).ClientCreatedAt = DateTimeOffset.Now;
                        (duplicateClientVersion as IFormBase).ClientUpdatedAt = DateTimeOffset.Now;
                    }

                    // The duplicate always goes in as a new entity, whatever the server holds,
                    // while the conflicting entity itself reverts to the server version in the
                    // common step.
                    var remedialTransaction = CreateTransaction(newTransactionType, entityContainer, duplicateClientVersion);
                    HandleSyncConflictCommon(user, entityContainer, entity, serverVersion, remedialTransaction);
                }
            }
        }

        public void HandleSyncConflictWithDiscard<T>(User user, IEntityContainer entityContainer, T entity) where T : EntityRoot
        {
            lock (_entityLock)
            {
                T clientVersion;
                T serverVersion;
                HandleSyncConflictGetVersions(entity, out clientVersion, out serverVersion);
                {
                    // Ids below zero, like those GetNextId hands out, belong to entities that
                    // exist only on this device; with no server copy to restore, the local one is
                    // removed.
                    if (clientVersion != null && clientVersion.Id < 0)
                    {
                        entityContainer.Remove(clientVersion);
                    }

                    HandleSyncConflictCommon(user, entityContainer, entity, serverVersion);
                }
            }
        }

        /// <summary>
        /// Shared end of every conflict handler. When a server version exists it replaces the
        /// entity in its container and gets a fresh ApplyVersion so holders of copies see a change.
        /// Then all of the entity's queued transactions are dropped.
        /// </summary>
        protected void HandleSyncConflictCommon<T>(User user, IEntityContainer entityContainer, T entity, T serverVersion, UnsubmittedTransaction remedialTransaction = null) where T : EntityRoot
        {
            if (serverVersion != null)
            {
                entityContainer.Remove(entity);
                entityContainer.Add(serverVersion);

                serverVersion.ApplyVersion = Guid.NewGuid();
            }

            // ToList takes a snapshot of the id list before the removals start.
            foreach (var id in entity.UnsubmittedTransactionIds.ToList())
            {
                UnsubmittedTransaction temp;
                UnsubmittedTransactions.TryRemove(id, out temp);
            }

            // CommitTransaction saves the queue itself, so the save and the change notice are
            // needed only when there is no remedial transaction.
            if (remedialTransaction != null)
                CommitTransaction(user, remedialTransaction);
            else
            {
                PersistUnsubmittedTransactions();
                OnPropertyChanged("Transactions");
            }
        }

        protected void HandleSyncConflictGetVersions<T>(T entity, out T clientVersion, out T serverVersion) where T : EntityRoot
        {
            // C# locks are re-entrant on the same thread, so the handlers that already hold
            // _entityLock can call this method.
            lock (_entityLock)
            {
                var serverTransactionIds = entity.TransactionIds;
                var unsubmittedTransactionIds = entity.UnsubmittedTransactionIds;
                var unsubmittedTransactions = GetUnsubmittedTransactions(unsubmittedTransactionIds);
                // The first queued transaction supplies the server history the local edits were
                // based on; its PreviousTransactionIds pick the stored transactions to replay.
                var unsubmittedTransaction = unsubmittedTransactions.First();

                // get and combine the local and remote histories
                var dbTransactions = this.Transactions.Values
                    .Where(item => unsubmittedTransaction.PreviousTransactionIds.Contains(item.Id))
                    .ToList();
                var clientTransactions = unsubmittedTransactions.OfType<Transaction>();
                if (dbTransactions.Count > 0)
                    clientTransactions = GetDbTransactionPayloads(dbTransactions).Select(item => item.GetTransaction()).ToList().Union(unsubmittedTransactions);
                clientVersion = (T) GetEntityRootAtVersion(clientTransactions.ToList(), null);

                // get the server's version based on its history (unsubmitted transactions not included)
                serverVersion = null;
                // The server version comes only from the entity's server transaction ids and stays
                // null when there are none.
                if (serverTransactionIds?.Count > 0)
                {
                    serverVersion = (T) GetEntityRootAtVersion(serverTransactionIds, null);
                }
            }
        }

        public int GetNextId()
        {
            // Local ids count down from -1073741824. A stored value above that is clamped to it,
            // and the value after the returned one is stored for the next call. Example: stored 0
            // gives -1073741824 and stores -1073741825; stored -1073741830 is returned unchanged
            // and -1073741831 is stored.
            var nextId = App.GetSetting<int>(AppSetting.DeviceNextIdNumber);
            if (nextId > -1073741824)
                nextId = -1073741824;
            App.SetSetting(AppSetting.DeviceNextIdNumber, nextId - 1);
            return nextId;
        }

        public List<EntityRoot> CommitTransaction(User user, UnsubmittedTransaction unsubmittedTransaction)
        {
            // The user, device, platform text and Handled flag are set before the transaction is
            // applied, so ApplyTransaction and the saved queue see them.
            unsubmittedTransaction.UserId = user.Id;
            unsubmittedTransaction.SubmittedFromDevice = DeviceId;
            unsubmittedTransaction.ClientPlatformInfo = $"{App.PlatformInfo} | {App.AppInfo}";
            unsubmittedTransaction.Handled = true;

            // The transaction id is the largest of the stored counter, the current Unix timestamp
            // and 1073741823, and the counter is then stored one higher. Example: counter 10 with
            // timestamp T gives id T and stores T+1, so a second commit in the same second gets
            // T+1. The lock keeps two commits from reading the same counter.
            lock (DeviceNextTransactionIdLock)
            {
                var nextId = App.GetSetting<int>(AppSetting.DeviceNextTransactionIdNumber);
                if (nextId < DateTimeExtensions.ToUnixTimestamp(DateTime.Now))
                    nextId = Convert.ToInt32(DateTimeExtensions.ToUnixTimestamp(DateTime.Now));
                if (nextId < 1073741823)
                    nextId = 1073741823;
                unsubmittedTransaction.SubmitterTransactionId = nextId;
                App.SetSetting(AppSetting.DeviceNextTransactionIdNumber, nextId + 1);
            }

            // The second argument is true here, which marks this as a locally made transaction.
            var entities = ApplyTransaction(unsubmittedTransaction, true);

            // The queue is saved only after the transaction is applied, so it is stored with the
            // stamps and id set above.
            lock (_entityLock)
                PersistUnsubmittedTransactions();

            return entities;
        }

        protected EntityRoot ApplyJsonToModel<T>(Transaction transaction, string json, EntityContainer<T> container, bool isDelete = false, Func<JToken, JToken> preProcess = null) where T : EntityRoot, new()
        {
            // With no preProcess the parsed token passes through unchanged; a preProcess that
            // returns null makes the method skip the JSON and return null.
            if (preProcess == null)
                preProcess = jToken => jToken;

            var jToken = (JToken) JObject.Parse(json);
            jToken = preProcess(jToken);
            if (jToken == null)
                return null;

            return ApplyJObjectToModel(transaction, jToken, container, isDelete) as EntityRoot;
        }

        protected List<EntityRoot> ApplyJsonCollectionToModels<T>(Transaction transaction, string json, string collectionJsonPropertyName, EntityContainer<T> container) where T : EntityRoot, new()
        {
            // Only top-level properties are searched, and a missing collection gives an empty list
            // rather than null.
            var jProperty = ((JToken)JObject.Parse(json))
                .Children<JProperty>()
                .FirstOrDefault(item => item.Name == collectionJsonPropertyName);

            if (jProperty == null)
                return new List<EntityRoot>();

            // Each array element is applied on its own; OfType drops null results and entities
            // that are not roots.
            return jProperty
                .Values()
                .Select(item => ApplyJObjectToModel(transaction, item, container, false))
                .OfType<EntityRoot>()
                .ToList();
        }

        protected virtual int? ApplyJObjectToModelGetId<T>(JToken jToken, EntityContainer<T> container) where T : Entity, new()
        {
            // Only an integer "id" counts; a missing id, or one of another JSON type, gives null,
            // and the caller turns that into 0, which forces a match by content.
            var idProperty = jToken.Children<JProperty>().FirstOrDefault(item => item.Name == "id");
            if (idProperty != null && idProperty.Value.Type == JTokenType.Integer)
                return idProperty.Value.Value<int>();
            return null;
        }

        protected virtual T ApplyJObjectToModelGetEntityFromContainer<T>(EntityContainer<T> container, JToken jToken, int entityId) where T : Entity, new()
        {
            T entity;

            // When the id is 0 or not in the container, the container is searched for an entity
            // that reports a content match with the token. A match is taken out of the container
            // so the caller can add it back after updating it.
            if (entityId == 0 || !container.TryGetValue(entityId, out entity))
            {
                entity = container.Values.OfType<IMatchesJToken>().FirstOrDefault(item => item.MatchesJToken(jToken)) as T;
                if (entity != null)
                    container.Remove(entity);
            }

            return entity;
        }

        protected virtual T ApplyJObjectToModel<T>(Transaction transaction, JToken jToken, EntityContainer<T> container, bool isDelete) where T : Entity, new()
        {
            // The entity is found by id or by content match, and may be null when the token is
            // new.
            var entity = ApplyJObjectToModelGetEntityFromContainer(container, jToken, ApplyJObjectToModelGetId(jToken, container) ?? 0);

            // a deleted child leaves its container; a deleted root stays, marked as deleted
            if (isDelete && !(entity is EntityRoot))
            {
                if (entity != null)
                    container.Remove(entity);
                return entity;
            }

            // New tokens get a fresh T; lazy roots are materialized first so the update lands on a
            // full object.
            entity = entity ?? new T();
            (entity as ILazyEntityRoot)?.Materialize();
            ApplyJObjectToModel(transaction, jToken, entity);
            // a changed entity is a new version for those keeping copies (registers sync their items by it)
            entity.ApplyVersion = Guid.NewGuid();
            // A deleted root gets the new values applied and is flagged IsDeleted, then goes back
            // into the container.
            if (isDelete)
                (entity as EntityRoot).IsDeleted = true;
            container.Add(entity);
            return entity;
        }

        public void ApplyJObjectToModel(Transaction transaction, JToken jToken, object model)
        {
            var modelProperties = GetJsonPropertiesForType(model.GetType());

            // Properties ending in _deletions are ordered before all others, so removals happen
            // before additions or updates in the same token.
            var jProperties = jToken.Children<JProperty>().OrderBy(item => item.Name.EndsWith("_deletions") ? 0 : 1);
            foreach (var jObjectProp in jProperties)
            {
                var isDelete = false;
                var modelPropName = jObjectProp.Name;
                if (jObjectProp.Name.EndsWith("_deletions"))
                {
                    isDelete = true;
                    // Example: "item_deletions" maps to the model property "items", and its
                    // entries are applied as deletions.
                    modelPropName = jObjectProp.Name.Substring(0, jObjectProp.Name.Length - "_deletions".Length) + "s";
                }
                else if (jObjectProp.Name.EndsWith("_attributes"))
                {
                    // Example: "address_attributes" maps to "address"; JSON properties with no
                    // matching model property are ignored.
                    modelPropName = jObjectProp.Name.Substring(0, jObjectProp.Name.Length - "_attributes".Length);
                }

                EntityPropertyInfo modelProp;
                if (modelProperties.TryGetValue(modelPropName, out modelProp))
                {
                    if (modelProp.IsEntityContainer)
                    {
                        var entityContainerType = modelProp.PropertyType;
                        MethodInfo applyJObjectToModelTypedMethod;
                        // The typed method is built once per container type by finding the generic
                        // ApplyJObjectToModel and closing it over the container's entity type;
                        // later calls reuse it from the cache.
                        if (!PropertyToTypedApplyJObjectToModel.TryGetValue(entityContainerType, out applyJObjectToModelTypedMethod))
                        {
                            var entityType = entityContainerType
                                .GetSubclassOfGeneric(typeof(EntityContainer<>))
                                .GenericTypeArguments[0];
                            applyJObjectToModelTypedMethod = typeof(StateContainerBase)
                                .GetRuntimeMethods()
                                .First(item => item.Name == "ApplyJObjectToModel" && item.IsGenericMethod)
                                .MakeGenericMethod(entityType);
                            PropertyToTypedApplyJObjectToModel[entityContainerType] = applyJObjectToModelTypedMethod;
                        }

                        // if property is missing for entity container initialize it with an empty one
                        var modelValue = modelProp.Getter(model);
                        if (modelValue == null)
                        {
                            modelValue = Activators.EntityContainerActivator[modelProp.PropertyType]();
                            modelProp.Setter(model, modelValue);
                        }

                        // An array holds several child entities and an object holds one; other
                        // JSON types for a container property are ignored.
                        if (jObjectProp.Value.Type == JTokenType.Array)
                            ApplyJObjectToModelEntityContainerAsArray(transaction, model, jObjectProp, (IEntityContainer) modelValue, applyJObjectToModelTypedMethod, isDelete);
                        else if (jObjectProp.Value.Type == JTokenType.Object)
                            ApplyJObjectToModelEntityContainerAsObject(transaction, model, jObjectProp, (IEntityContainer) modelValue, applyJObjectToModelTypedMethod, isDelete);
                    }
                    else if (modelProp.IsEntity)
                    {
                        ApplyJObjectToModelSetEntity(transaction, model, modelProp, jObjectProp);
                    }
                    else
                    {
                        ApplyJObjectToModelSetProperty(model, modelProp, jObjectProp);
                    }
                }
            }
        }

        protected virtual void ApplyJObjectToModelSetEntity(Transaction transaction, object model, EntityPropertyInfo prop, JProperty jObjectProp)
        {
            // delete local file first
            // local files only get removed if the property is the SignatureFile and its being overwritten
            if (transaction?.SubmittedFromDevice != DeviceId)
            {
                if (model is FormFieldBase && prop.PropertyType == typeof(File) && prop.PropertyInfo.Name == "SignatureFile")
                {
                    if (prop.Getter(model) is File file)
                    {
                        var locallyReferencedFiles = GetFileReferences(file, nameof(File));

                        if (locallyReferencedFiles?.Count > 0 && StateContainerPersistenceAdapter.CheckBlobReference(locallyReferencedFiles))
                        {
                            // The blob reference is removed only when local references exist, the
                            // adapter confirms them, and no queued transaction lists the file's
                            // ClientReference among its attachments, so a signature still waiting
                            // to upload keeps its blob.
                            if (!UnsubmittedTransactions.Values.SelectMany(item => item.AttachmentNames ?? new List<string>()).ToList().Contains(file.ClientReference))
                            {
                                StateContainerPersistenceAdapter.RemoveBlobReference(locallyReferencedFiles);
                            }
                        }
                    }
                }
            }

            // set the property to the existing entity, or a new empty entity if it hasn't existed before
            var modelValue = prop.Getter(model);
            if (modelValue == null)
            {
                modelValue = Activators.EntityActivator[prop.PropertyType]();
                prop.Setter(model, modelValue);
            }

            // go recursive to apply the values
            ApplyJObjectToModel(transaction, jObjectProp.Value, modelValue);
        }

        protected virtual void ApplyJObjectToModelSetProperty(object model, EntityPropertyInfo prop, JProperty jObjectProp)
        {
            // A JSON date bound for a string property is stored as UTC text, e.g. 14:30 at UTC+2
            // becomes "…T12:30:00Z".
            if (jObjectProp.Value.Type == JTokenType.Date && prop.PropertyType == typeof(string))
            {
                prop.Setter(model, jObjectProp.Value.Value<DateTime>().ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ"));
            }
            else if (prop.JsonConverter != null)
            {
                // RawJsonConverter properties keep the JSON text of the value; other converters
                // get a reader moved onto the first token and the property's current value.
                if (prop.JsonConverter is RawJsonConverter)
                {
                    prop.Setter(model, jObjectProp.Value.ToString());
                }
                else
                {
                    var reader = jObjectProp.Value.CreateReader();
                    reader.Read();
                    var value = prop.JsonConverter.ReadJson(reader, prop.PropertyType, prop.Getter(model), null);
                    reader.Close();
                    prop.Setter(model, value);
                }
            }
            else if (jObjectProp.HasValues && jObjectProp.Value.Type == JTokenType.Object && !jObjectProp.Value.HasValues)
            {
                prop.Setter(model, null);
            }
            else
            {
                try
                {
                    prop.Setter(model, jObjectProp.Value.ToObject(prop.PropertyType));
                }
                catch (Exception)
                {
                    // Only DateTime targets get a second attempt; any other conversion failure is
                    // rethrown. Example: "12345-06-01T00:00:00" becomes "9999-06-01T00:00:00"
                    // before DateTime.Parse.
                    if (prop.PropertyType == typeof(DateTime))
                    {
                        var raw = (jObjectProp.Value ?? (JToken) string.Empty).ToString();
                        raw = Regex.Replace(raw, @"\d{5,}", "9999"); // replace overlong digit runs (e.g. years past 9999) so the date can be parsed
                        prop.Setter(model, DateTime.Parse(raw));
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        protected virtual void ApplyJObjectToModelEntityContainer(Transaction transaction, object model, JToken jObjectPropValue, IEntityContainer modelContainer, MethodInfo applyJObjectToModelTypedMethod, bool isDelete)
        {
            // Inside a _deletions list an item is deleted outright only when its owner is an
            // Entity that does not require a deletion key for this container. Otherwise the item
            // is deleted only when _destroy says so.
            var destroyKey = false;
            if (isDelete)
                destroyKey = (model as Entity)?.RequiresDeletionKeyFor(modelContainer) == false;

            // check for _destroy property
            var destroyProp = jObjectPropValue.Children<JProperty>().FirstOrDefault(item => item.Name == "_destroy");
            if (destroyProp != null)
            {
                if (destroyProp.Value.Type == JTokenType.String)
                {
                    var raw = destroyProp.Value.Value<string>();
                    // String values "1" and "0" become true and false. Other strings go to
                    // Convert.ToBoolean, which takes "true" and "false" in any case and throws on
                    // anything else.
                    raw = raw == "1" ? "true" : raw;
                    raw = raw == "0" ? "false" : raw;
                    destroyKey = Convert.ToBoolean(raw);
                }
                else if (destroyProp.Value.Type == JTokenType.Boolean)
                {
                    destroyKey = destroyProp.Value.Value<bool>();
                }
            }

            // A _destroy of another JSON type leaves the earlier decision in place; the result is
            // passed as isDelete to the typed method.
            applyJObjectToModelTypedMethod.Invoke(this, new object[] { transaction, jObjectPropValue, modelContainer, destroyKey });
        }

        protected void ApplyJObjectToModelEntityContainerAsArray(Transaction transaction, object model, JProperty jObjectProp, IEntityContainer modelContainer, MethodInfo applyJObjectToModelTypedMethod, bool isDelete)
        {
            // Every element of the array is handled as its own container entry with the same
            // deletion setting.
            foreach (var jObjectPropValue in jObjectProp.Values())
                ApplyJObjectToModelEntityContainer(transaction, model, jObjectPropValue, modelContainer, applyJObjectToModelTypedMethod, isDelete);
        }
    }
}

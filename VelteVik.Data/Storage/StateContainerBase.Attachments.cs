/*
 * Works out how an entity's child collection changed and writes that as JSON, reads, saves, checks
 * and removes stored blobs, resolves entity references, and keeps a list of transaction observers.
 * ComparePropsSetEntityContainer pairs each old child with a new one, then calls CompareProps on
 * every new child, buffering each child's JSON separately before writing them all under one
 * property name. The blob methods build string key lists with GetFileReferences or
 * GetEntityRootReferences and hand them to StateContainerPersistenceAdapter; the Get methods also
 * pass an existence test on the server id and a server call. Observers are held as weak references
 * in the shared TransactionObservers list, which is copied under its lock before being walked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JsonWriter = Newtonsoft.Json.JsonWriter;
using File = VelteVik.Data.Storage.Model.File;

namespace VelteVik.Data.Storage
{
    public abstract partial class StateContainerBase : INotifyPropertyChanged, IStateContainerBase
    {
        #region JSON

        /// <summary>
        /// Writes one property that holds a child collection. Removed children and the traces of
        /// changed children go into trace; JSON goes to json, which may be null when only the trace
        /// is wanted. When submitted is true, the output uses the id/_destroy form or the
        /// attribute's converter; when it is false, changed children are emitted and removed
        /// children go into a separate "_deletions" array.
        /// </summary>
        protected virtual void ComparePropsSetEntityContainer<T>(List<ComparePropsTrace> trace,
            T old, T @new, bool submitted, JsonWriter json, PropertyInfo propertyInfo, string jsonPropertyName) where T : Entity
        {
            // Holds one raw JSON fragment per emitted child; removals are added before any changed
            // or created children. deletions is filled only when submitted is false.
            var submittedData = new List<string>();
            var deletions = new List<string>();
            var containerNew = propertyInfo.GetValue(@new) as IEntityContainer;
            var converter = default(IJsonSubmittedTransactionConverter);
            // The converter is optional and is created fresh on each call. If the attribute's type
            // does not implement IJsonSubmittedTransactionConverter, the as cast leaves it null
            // and the default submitted format is used.
            var converterAttribute = propertyInfo.GetCustomAttribute<JsonSubmittedTransactionConverterAttribute>();
            if (converterAttribute != null)
            {
                converter = Activator.CreateInstance(converterAttribute.ConverterType) as IJsonSubmittedTransactionConverter;
            }
            // processing old children
            var itemMappings = new Dictionary<Entity, Entity>(); // newItem vs oldItem
            // With no old entity, an empty container is used, so no pairs are made and every new
            // child is compared against null.
            var containerOld = old == null ? new EntityContainer<Entity>() : propertyInfo.GetValue(old) as IEntityContainer;
            foreach (var oldChild in containerOld.EntityValues)
            {
                // Matching is tried by id through the container lookup first, then by a linear
                // scan that compares Id.
                var newChild = containerNew.FindEntityById(oldChild.Id);
                newChild = newChild ?? containerNew.EntityValues.FirstOrDefault(item => item.Id == oldChild.Id);
                if (newChild == null)
                {
                    // Unable to find new edge by ID, lets try by proxy of field/value stuffages for things like files
                    var matchesJTokenChildren = containerNew.EntityValues.OfType<IMatchesJToken>()
                                                            .ToList();
                    // Fallback matching for children with no usable id: the old child is
                    // serialized to JSON and each new child implementing IMatchesJToken is asked
                    // whether it matches. The first one that answers yes wins.
                    if (matchesJTokenChildren.Count > 0)
                    {
                        var byJTokenOldChild = JToken.Parse(oldChild.AsJson());
                        newChild = matchesJTokenChildren.FirstOrDefault(item => item.MatchesJToken(byJTokenOldChild)) as Entity;
                    }
                }
                // if we found it pair it otherwise remove it
                if (newChild != null)
                {
                    // The map is keyed by the new child so the second loop can find its
                    // counterpart. If two old children match the same new child, the later one
                    // overwrites the earlier.
                    itemMappings[newChild] = oldChild;
                }
                else
                {
                    // single item is being deleted/disassociated by ommission
                    var oldSaveWriter = new StringWriter();
                    var oldSaveJsonTextWriter = CreateJsonTextWriter(oldSaveWriter);
                    // A removal is traced with New set to null.
                    trace.Add(new ComparePropsTrace()
                    {
                        Property = propertyInfo,
                        Old = oldChild,
                        New = null
                    });
                    // In submitted mode the removal is written as a destroy entry; for example,
                    // old child Id 7 without a converter gives {"id":7,"_destroy":"1"}.
                    if (submitted)
                    {
                        if (converter != null)
                        {
                            converter.WriteDeleteJson(oldSaveJsonTextWriter, @new, oldChild);
                        }
                        else
                        {
                            oldSaveJsonTextWriter.WriteStartObject();
                            oldSaveJsonTextWriter.WritePropertyName("id");
                            oldSaveJsonTextWriter.WriteValue(oldChild.Id);
                            oldSaveJsonTextWriter.WritePropertyName("_destroy");
                            oldSaveJsonTextWriter.WriteValue("1");
                            oldSaveJsonTextWriter.WriteEndObject();
                        }
                        oldSaveJsonTextWriter.Flush();
                        oldSaveWriter.Flush();
                        submittedData.Add(oldSaveWriter.ToString());
                    } else {
                        // Outside submitted mode the whole old child is serialized by comparing it
                        // against null with isDelete set, and the result goes to the deletions
                        // list.
                        CompareProps(oldSaveJsonTextWriter, null, oldChild, submitted, true);
                        oldSaveJsonTextWriter.Flush();
                        oldSaveWriter.Flush();
                        deletions.Add(oldSaveWriter.ToString());
                    }
                }
            }

            // Processing New Children
            foreach (var newChild in containerNew.EntityValues)
            {
                var childTrace = new List<ComparePropsTrace>();
                var childWriter = new StringWriter();
                var childJson = CreateJsonTextWriter(childWriter);
                Entity oldChild = null;
                itemMappings.TryGetValue(newChild, out oldChild);
                // When a converter owns the submitted output, CompareProps gets a null writer, so
                // it only computes the trace and the converter writes the child's JSON instead.
                var childCompareJson = submitted && converter != null ? null : childJson;
                childTrace = CompareProps(childCompareJson, oldChild, newChild, submitted, false);
                if (submitted && converter != null)
                {
                    if (oldChild != null)
                    {
                        // An update is written only when CompareProps found differences. A create
                        // is written for every unpaired child.
                        if (childTrace.Count > 0)
                        {
                            converter.WriteUpdateJson(childJson, @new, oldChild, newChild);
                        }
                    }
                    else
                    {
                        converter.WriteCreateJson(childJson, @new, newChild);
                    }
                }
                // A child's fragment is kept only if its trace is non-empty, so converter create
                // JSON for a child with no reported differences is dropped.
                if (childTrace.Count > 0)
                {
                    trace.AddRange(childTrace);
                    childJson.Flush();
                    childWriter.Flush();
                    var submittedDataItem = childWriter.ToString();
                    // An empty or whitespace fragment means nothing was written for this child,
                    // and it is skipped.
                    if (!string.IsNullOrWhiteSpace(submittedDataItem))
                    {
                        submittedData.Add(submittedDataItem);
                    }
                }
            }
            // sending json builder text
            if (submittedData.Count > 0 || propertyInfo.GetCustomAttribute(typeof(JsonAlwaysEmitAttribute)) != null)
            {
                // For a property named "tasks", submitted mode writes "tasks_attributes" unless a
                // converter supplies its own name.
                var normalPropertyName = submitted ? jsonPropertyName + "_attributes" : jsonPropertyName;
                if (submitted && converter != null)
                {
                    normalPropertyName = converter.JsonPropertyName;
                }
                json?.WritePropertyName(normalPropertyName);
                // The default submitted form is an object keyed by position, for example
                // {"0":{...},"1":{...}}. Converter output and change output are plain arrays.
                if (submitted && converter == null)
                {
                    json?.WriteStartObject();
                }
                else
                {
                    json?.WriteStartArray();
                }
                // Keys count fragments in submittedData order, with removals first, so they do not
                // follow the children's positions in the container.
                var index = 0;
                foreach (var item in submittedData)
                {
                    if (submitted && converter == null && json != null)
                    {
                        json.WritePropertyName((index++).ToString()); // if someone changes order or sub forms are different lengths
                                                                      // strange things might happen
                    }
                    json?.WriteRawValue(item);
                }
                if (submitted && converter == null)
                {
                    json?.WriteEndObject();
                }
                else
                {
                    json?.WriteEndArray();
                }
            }

            // The deletions name drops one trailing "s": "files" becomes "file_deletions", while
            // "staff" becomes "staff_deletions".
            if (deletions.Count > 0)
            {
                json?.WritePropertyName(
                    (jsonPropertyName.EndsWith("s")
                        ? jsonPropertyName.Substring(0, jsonPropertyName.Length - 1)
                        : jsonPropertyName) + "_deletions");
                json?.WriteStartArray();
                foreach (var item in deletions)
                {
                    json?.WriteRawValue(item);
                }
                json?.WriteEndArray();
            }
        }

        /// <summary>
        /// Writes a value through the converter named on the property. Nothing is written when json
        /// or value is null, or when the converter refuses the runtime type.
        /// </summary>
        protected virtual void ComparePropsSetValueWithConverter(JsonConverterAttribute converterAttribute,
            JsonWriter json, object value, bool submitted, string jsonPropertyName)
        {
            if (json != null && value != null)
            {
                var customConverter = Activator.CreateInstance(converterAttribute.ConverterType) as JsonConverter;
                if (customConverter.CanConvert(value.GetType()))
                {
                    // In submitted mode the name comes from the converter when
                    // As<JsonSubmittedConverter> yields one with a non-null PropertyName;
                    // otherwise the plain property name is used.
                    json.WritePropertyName(!submitted
                        ? jsonPropertyName
                        : (customConverter.As<JsonSubmittedConverter>()?.PropertyName ?? jsonPropertyName));
                    // The converter is called with a null serializer.
                    customConverter.WriteJson(json, value, null);
                }
            }
        }

        /// <summary>
        /// Writes the new entity's value whether or not it changed; deciding whether to call this
        /// at all is up to the caller.
        /// </summary>
        protected virtual void ComparePropsSetValue<T>(T old, T @new, bool submitted, JsonWriter json,
            PropertyInfo propertyInfo, string jsonPropertyName) where T : Entity
        {
            var value = propertyInfo.GetValue(@new);
            var converterAttribute = propertyInfo.GetCustomAttribute<JsonConverterAttribute>();
            if (converterAttribute != null)
            {
                ComparePropsSetValueWithConverter(converterAttribute, json, value, submitted, jsonPropertyName);
            }
            else if (json != null && (value != null || propertyInfo.GetCustomAttribute<JsonIgnoreNullAttribute>() == null))
            {
                json.WritePropertyName(jsonPropertyName);
                if (value == null)
                {
                    json.WriteNull();
                }
                else
                {
                    // Non-null values go through JToken.FromObject, which uses the default
                    // Json.NET serializer settings.
                    JToken.FromObject(value).WriteTo(json);
                }
            }
        }

        /// <summary>
        /// Hook run after a compare; it does nothing here and can be overridden.
        /// </summary>
        protected virtual void AfterCompareProps<T>(JsonWriter json, T old, T @new, bool submitted, bool isDelete) where T : Entity
        { }

        /// <summary>
        /// With no old entity every property counts as changed, which makes new entities serialize
        /// in full.
        /// </summary>
        protected virtual bool ArePropertyValuesEqual<T>(PropertyInfo propertyInfo, T old, T @new)
        {
            if (old == null)
            {
                return false;
            }
            var oldValue = propertyInfo.GetValue(old);
            var newValue = propertyInfo.GetValue(@new);
            // FormField subclasses that have a Value property need to be treated like strings
            if (propertyInfo.DeclaringType == typeof (FormFieldBase) && propertyInfo.Name == "Value")
            {
                oldValue = oldValue ?? string.Empty;
                newValue = newValue ?? string.Empty;
            }
            // Uses object.Equals, so collections and other reference types are equal only if they
            // are the same instance or override Equals.
            return Equals(oldValue, newValue);
        }
        #endregion

        #region Blob Storage

        /// <summary>
        /// Builds up to three keys for one file, in this order: content hash, server id and client
        /// reference. With prefix "File", DataMD5 "abc" and Id 12, the list is
        /// "File.md5.abc.shared" and "File.Id.12"; an unsaved file with no hash or accepted
        /// reference gives an empty list.
        /// </summary>
        protected List<string> GetFileReferences(File file, string prefix)
        {
            var references = new List<string>();
            if (!String.IsNullOrWhiteSpace(file.DataMD5))
            {
                references.Add($"{prefix}.md5.{file.DataMD5}.shared");
            }
            if (file.Id > 0)
            {
                references.Add($"{prefix}.Id.{file.Id}");
            }
            // The client reference is included only when the ApeConstants entropy check accepts
            // it.
            if (ApeConstants.DoesClientReferenceMeetMinimumEntropyForUseAsId(file.ClientReference))
            {
                references.Add($"{prefix}.ClientReference.{file.ClientReference}");
            }
            return references;
        }
        /// <summary>
        /// Virtual factory so subclasses can supply their own reference type.
        /// </summary>
        public virtual DbAttachmentReference CreateDbAttachmentReference()
        {
            return new DbAttachmentReference();
        }

        /// <summary>
        /// Returns a single key that includes the lock version, so each version is stored
        /// separately. Id 40 at version 3 with prefix "FormPdf" gives "FormPdf.Id.40.3".
        /// </summary>
        protected List<string> GetEntityRootReferences(EntityRoot entityRoot, string prefix)
        {
            var references = new List<string>();
            references.Add($"{prefix}.Id.{entityRoot.Id}.{entityRoot.LockVersion}");
            return references;
        }

        /// <summary>
        /// Passes the file keys, a test that the file has a server id, and the call that downloads
        /// the stored file from the server.
        /// </summary>
        public byte[] GetAttachment(File file)
        {
            return StateContainerPersistenceAdapter.GetBlobReference(
                GetFileReferences(file, "File"),
                () => file.Id > 0,
                serverApi => serverApi.StoredFile(file.Id));
        }

        /// <summary>
        /// Uses the same keys as GetAttachment under the "Thumbnail" prefix, so a thumbnail never
        /// shares a key with its full file.
        /// </summary>
        public byte[] GetThumbnail(File file)
        {
            return StateContainerPersistenceAdapter.GetBlobReference(
                GetFileReferences(file, "Thumbnail"),
                () => file.Id > 0,
                serverApi => serverApi.StoredFileThumbnail(file.Id));
        }

        /// <summary>
        /// Dispatches by runtime type, testing Form, then ApeAction, then Memo. Any other type
        /// raises ArgumentException, and a null form raises NullReferenceException at GetType.
        /// </summary>
        public byte[] GetPdf(IFormBase form)
        {
            if (form is Form)
            {
                return GetFormPdf(form as Form);
            } else if (form is ApeAction)
            {
                return GetActionPdf(form as ApeAction);
            } else if (form is Memo)
            {
                return GetMemoPdf(form as Memo);
            }
            throw new ArgumentException($"Unknown Form type {form.GetType()}", nameof(form));
        }

        public byte[] GetFormPdf(Form form)
        {
            return StateContainerPersistenceAdapter.GetBlobReference(
                GetEntityRootReferences(form, "FormPdf"),
                () => form.Id > 0,
                serverApi => serverApi.BaseFormGetPdf(form.Id));
        }

        /// <summary>
        /// Memos and actions use the same server PDF call as forms, but a different prefix keeps
        /// their stored copies apart.
        /// </summary>
        public byte[] GetMemoPdf(Memo memo)
        {
            return StateContainerPersistenceAdapter.GetBlobReference(
                GetEntityRootReferences(memo, "MemoPdf"),
                () => memo.Id > 0,
                serverApi => serverApi.BaseFormGetPdf(memo.Id));
        }

        public byte[] GetActionPdf(ApeAction action)
        {
            return StateContainerPersistenceAdapter.GetBlobReference(
                GetEntityRootReferences(action, "ActionPdf"),
                () => action.Id > 0,
                serverApi => serverApi.BaseFormGetPdf(action.Id));
        }

        public byte[] GetDrawing(Drawing drawing)
        {
            return StateContainerPersistenceAdapter.GetBlobReference(
                GetEntityRootReferences(drawing, "Drawing"),
                () => drawing.Id > 0,
                serverApi => serverApi.DrawingGetDrawing(drawing.Id));
        }

        public byte[] GetPunchList(PunchList punchList)
        {
            return StateContainerPersistenceAdapter.GetBlobReference(
                GetEntityRootReferences(punchList, "PunchList"),
                () => punchList.Id > 0,
                serverApi => serverApi.PunchListGetPunchList(punchList.Id));
        }

        /// <summary>
        /// Saves under exactly the key list GetAttachment reads, so a change to GetFileReferences
        /// affects reads and writes alike.
        /// </summary>
        public Task<bool> SaveAttachment(File file, byte[] data)
        {
            return StateContainerPersistenceAdapter.SaveBlobReference(
                GetFileReferences(file, "File"),
                data);
        }
        
        public Task SaveThumbnail(File file, byte[] data)
        {
            return StateContainerPersistenceAdapter.SaveBlobReference(
                GetFileReferences(file, "Thumbnail"),
                data);
        }

        public Task SaveFormPdf(Form form, byte[] data)
        {
            return StateContainerPersistenceAdapter.SaveBlobReference(
                GetEntityRootReferences(form, "FormPdf"),
                data);
        }

        public Task SaveMemoPdf(Memo memo, byte[] data)
        {
            return StateContainerPersistenceAdapter.SaveBlobReference(
                GetEntityRootReferences(memo, "MemoPdf"),
                data);
        }

        public Task SaveDrawing(Drawing drawing, byte[] data)
        {
            return StateContainerPersistenceAdapter.SaveBlobReference(
                GetEntityRootReferences(drawing, "Drawing"),
                data);
        }

        /// <summary>
        /// Check methods pass the same key lists as their Get and Save counterparts.
        /// </summary>
        public bool CheckAttachment(File file)
        {
            return StateContainerPersistenceAdapter.CheckBlobReference(GetFileReferences(file, "File"));
        }

        public bool CheckThumbnail(File file)
        {
            return StateContainerPersistenceAdapter.CheckBlobReference(GetFileReferences(file, "Thumbnail"));
        }

        /// <summary>
        /// Dispatches like GetPdf but tests Form, Memo, then ApeAction. Unknown types throw
        /// ArgumentException.
        /// </summary>
        public bool CheckBaseFormPdf(IFormBase formBase)
        {
            if (formBase is Form)
            {
                return CheckFormPdf(formBase as Form);
            }
            else if (formBase is Memo)
            {
                return CheckMemoPdf(formBase as Memo);
            }
            else if (formBase is ApeAction)
            {
                return CheckActionPdf(formBase as ApeAction);
            }
            throw new ArgumentException("Unknown Form Type for IFormBase");
        }

        public bool CheckFormPdf(Form form)
        {
	        return StateContainerPersistenceAdapter.CheckBlobReference(GetEntityRootReferences(form, "FormPdf"));
        }

        public bool CheckMemoPdf(Memo memo)
        {
            return StateContainerPersistenceAdapter.CheckBlobReference(GetEntityRootReferences(memo, "MemoPdf"));
        }

        public bool CheckActionPdf(ApeAction action)
        {
            return StateContainerPersistenceAdapter.CheckBlobReference(GetEntityRootReferences(action, "ActionPdf"));
        }

        public bool CheckDrawing(Drawing drawing)
        {
            return StateContainerPersistenceAdapter.CheckBlobReference(GetEntityRootReferences(drawing, "Drawing"));
        }

        /// <summary>
        /// Because the key includes LockVersion, only the copy stored for the entity's current
        /// version is targeted.
        /// </summary>
        public Task RemoveFormPdf(Form form)
        {
            return StateContainerPersistenceAdapter.RemoveBlobReference(
                GetEntityRootReferences(form, "FormPdf"));
        }

        public Task RemoveDrawing(Drawing drawing)
        {
	        return StateContainerPersistenceAdapter.RemoveBlobReference(
				GetEntityRootReferences(drawing, "Drawing"));
		}

        public Task RemovePunchList(PunchList punchList)
        {
	        return StateContainerPersistenceAdapter.RemoveBlobReference(
				GetEntityRootReferences(punchList, "PunchList"));
		}

        public bool CheckPunchList(PunchList punchList)
        {
	        return StateContainerPersistenceAdapter.CheckBlobReference(
				GetEntityRootReferences(punchList, "PunchList"));
		}

        #endregion

        /// <summary>
        /// Resolves a reference by trying the server Id, then the submitter transaction id, then
        /// the unsubmitted id, all under _entityLock. A null reference returns null before the lock
        /// is taken.
        /// </summary>
        public T FindEntityForEntityReference<T>(EntityContainer<T> container, EntityReference entityReference)
            where T : EntityRoot
        {
	        if (entityReference == null)
	        {
		        return null;
	        }
            lock (_entityLock)
            {
                T entity;
                if (entityReference.Id != null)
                {
                    if (container.TryGetValue(entityReference.Id.Value, out entity))
                    {
                        return entity;
                    }
                }
                // Once a submitter transaction id is present, the method returns from this branch,
                // so UnsubmittedId is never consulted for such references.
                if (entityReference.SubmitterTransactionId != null)
                {
                    var deviceId = DeviceId;
                    var submitterTransactionId = entityReference.SubmitterTransactionId.Value;
                    // Looks for a transaction sent from this device that carries the same
                    // submitter transaction id.
                    var transaction = Transactions.Where(item => item.Value.SubmittedFromDevice == deviceId && item.Value.SubmitterTransactionId == submitterTransactionId)
                                                  .Select(item => item.Value)
                                                  .FirstOrDefault();

                    if (transaction != null)
                    {
                        // When the transaction is known, the entity is found by the transaction
                        // ids it records; otherwise its list of unsubmitted transaction ids is
                        // searched.
                        var pair = container.FirstOrDefault(item => item.Value.TransactionIds.Contains(transaction.Id));
                        return pair.Value;
                    }
                    else
                    {
                        var pair = container.FirstOrDefault(item => item.Value.UnsubmittedTransactionIds.Contains(submitterTransactionId));
                        return pair.Value;
                    }
                }
                if (entityReference.UnsubmittedId != null)
                {
                    if (container.TryGetValue(entityReference.UnsubmittedId.Value, out entity))
                    {
                        return entity;
                    }
                }
                return default(T);
            }
        }

        /// <summary>
        /// Wraps the ApplyingTransaction event as an observable. Subscribing attaches a handler,
        /// disposing the subscription detaches it, and the event sender is dropped.
        /// </summary>
        public IObservable<Transaction> CreateApplyingTransactionObservable()
        {
            return Observable.FromEvent<EventHandler<Transaction>, Transaction>(
                handler => { return (s, e) => handler(e); },
                handler => { ApplyingTransaction += handler; },
                handler => { ApplyingTransaction -= handler; }
            );
        }

        #region Transaction Observation

        /// <summary>
        /// Adds an observer held only by a weak reference, so registration does not keep it alive.
        /// An observer whose live target is already listed is not added twice.
        /// </summary>
        public void RegisterTransactionObserver(ITransactionObserver transactionObserver)
        {
            // The list is copied under its lock so it can be walked without holding the lock.
            var currentTransactionObservers = TransactionObservers.Lock(() => TransactionObservers.ToList());
            foreach (var transactionObserverWeakReference in currentTransactionObservers)
            {
                ITransactionObserver target;
                if (transactionObserverWeakReference.TryGetTarget(out target) && target == transactionObserver)
                {
                    return;
                }
            }
            lock (TransactionObservers)
            {
                TransactionObservers.Add(new WeakReference<ITransactionObserver>(transactionObserver));
            }
        }

        /// <summary>
        /// Skips all work when no observers are registered. Otherwise it prunes dead or disposed
        /// entries, then calls each observer that is still alive with this container, the
        /// transaction and its entities.
        /// </summary>
        protected virtual void NotifyTransactionObservers(Transaction transaction, List<EntityRoot> associatedEntities)
        {
            if (TransactionObservers.Count == 0)
            {
                return;
            }
            var currentTransactionObservers = TransactionObservers.Lock(() => TransactionObservers.ToList());

            // Pruning removes entries from this copy and from the shared list, so the loop below
            // never calls a disposed observer.
            CleanupTransactionObservers(currentTransactionObservers);

            foreach (var transactionObserverWeakReference in currentTransactionObservers)
            {
                ITransactionObserver target;
                if (transactionObserverWeakReference.TryGetTarget(out target))
                {
                    target.HandleTransactionApplied(this, transaction, associatedEntities);
                }
            }
        }

        /// <summary>
        /// With no list given, a fresh copy of the shared list is pruned.
        /// </summary>
        protected virtual void CleanupTransactionObservers(List<WeakReference<ITransactionObserver>> transactionObserverWeakReferences = null)
        {
            transactionObserverWeakReferences = transactionObserverWeakReferences ?? TransactionObservers.Lock(() => TransactionObservers.ToList());
            if (transactionObserverWeakReferences.Count == 0)
            {
                return;
            }
            transactionObserverWeakReferences.RemoveAll(CleanupTransactionObserversDoesntHaveTarget);
        }

        /// <summary>
        /// Predicate with a side effect: besides returning true for a collected or disposed
        /// observer, it removes that entry from the shared list under its lock.
        /// </summary>
        protected virtual bool CleanupTransactionObserversDoesntHaveTarget(WeakReference<ITransactionObserver> transactionObserverWeakReference)
        {
            ITransactionObserver target;
            if (!transactionObserverWeakReference.TryGetTarget(out target) || (target as IDisposableWithDisposed)?.IsDisposed == true)
            {
                TransactionObservers.Lock(() => TransactionObservers.Remove(transactionObserverWeakReference));
                return true;
            }
            return false;
        }
        #endregion
    }
}

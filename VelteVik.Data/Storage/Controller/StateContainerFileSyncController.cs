/*
 * Downloads the files that entities refer to (signatures, image thumbnails, auto-push drawings,
 * diagram and inline-image blobs) and announces each download on an observable stream. A timer or
 * a direct call starts a background run, guarded by a busy flag. The run walks every ready state
 * container and compares each entity's newest transaction id with a map saved per server. Only
 * entities whose id changed have their files fetched, at most 50 per container per run. The map is
 * replaced, and written to disk, only when every container was fully processed.
 */
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace VelteVik.Data.Storage.Controller
{
    public class StateContainerFileSyncController : IDisposable
    {
        /// <summary>
        /// Supplies the connection state and the server name used to build the checked-map file
        /// name.
        /// </summary>
        private IServerApi _serverApi;
        /// <summary>
        /// Queried on every call, and again for each entity, so a container removed mid-run is
        /// noticed and its processing stops.
        /// </summary>
        private Func<List<StateContainerBase>> _currentStateContainers;
        
        /// <summary>
        /// Busy flag: true while a run is in progress. Overlapping calls return at once instead of
        /// running a second sync.
        /// </summary>
        private bool _syncFiles;
        private readonly object _syncFilesLock = new object();
        private IDisposable _syncFilesInterval;
        /// <summary>
        /// The last committed map: entity type code to entity Id to the highest transaction id
        /// seen. It is loaded lazily from disk and compared against during a run.
        /// </summary>
        private Dictionary<EntityRootTypeCode, Dictionary<int, int>> _syncFilesEntitiesChecked;

        #region SignatureSynced
        private Subject<File> _signatureSynced = new Subject<File>();
        /// <summary>
        /// Each download stream recreates its subject if the field is null. Events are raised from
        /// inside the background sync run.
        /// </summary>
        public IObservable<File> SignatureSynced
        {
            get
            {
                return (_signatureSynced ?? (_signatureSynced = new Subject<File>())).AsObservable();
            }
        }
        #endregion
        #region ThumbnailSynced
        private Subject<File> _thumbnailSynced = new Subject<File>();
        public IObservable<File> ThumbnailSynced
        {
            get
            {
                return (_thumbnailSynced ?? (_thumbnailSynced = new Subject<File>())).AsObservable();
            }
        }
        #endregion
        #region DrawingSynced
        private Subject<Drawing> _drawingSynced = new Subject<Drawing>();
        public IObservable<Drawing> DrawingSynced
        {
            get
            {
                return (_drawingSynced ?? (_drawingSynced = new Subject<Drawing>())).AsObservable();
            }
        }
        #endregion
        #region BlobSynced
        private Subject<Tuple<Entity, File>> _blobSynced = new Subject<Tuple<Entity, File>>();
        public IObservable<Tuple<Entity, File>> BlobSynced
        {
            get
            {
                return (_blobSynced ?? (_blobSynced = new Subject<Tuple<Entity, File>>())).AsObservable();
            }
        }
        #endregion

        public StateContainerFileSyncController(IServerApi serverApi, Func<List<StateContainerBase>> currentStateContainers)
        {
            _serverApi = serverApi;
            _currentStateContainers = currentStateContainers;
		}

        /// <summary>
        /// Replaces any earlier timer, so only one interval subscription is active at a time.
        /// </summary>
        public void SyncFilesOnInterval(TimeSpan syncInterval) {
            _syncFilesInterval?.Dispose();
            // Ticks may arrive while a run is still going. The busy flag turns those ticks into
            // no-ops, and exceptions are logged as warnings so the timer keeps going.
            _syncFilesInterval = Observable.Interval(syncInterval).Subscribe(async item => {
                try
                {
                    await SyncFiles().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Log.Warning().Submit(ex);
                }
            });
        }

        public Task SyncFiles() {
            return SyncFiles(_currentStateContainers());
        }

        public Task SyncFiles(List<StateContainerBase> stateContainers)
        {
            // This cheap check outside the lock skips starting a background task when a run is
            // already busy. The locked check below settles any race.
            if (_syncFiles)
            {
                return Task.Delay(1);
            }

            return LongRunningTask.Run(() =>
            {
                lock (_syncFilesLock)
                {
                    if(_syncFiles)
                    {
                        return;
                    }
                    _syncFiles = true;
                }
                try
                {

                    // Returns without touching the map when offline. The finally block still
                    // clears the busy flag.
                    if (!_serverApi.IsConnected)
                    {
                        return;
                    }

                    // The map file is named per connected server, so switching servers does not
                    // reuse another server's checked ids.
                    var syncFilesEntitiesCheckedPath = $"{_serverApi.FileNameSafeConnectedServer}.latestTransactions.json";
                    if (_syncFilesEntitiesChecked == null)
                    {
                        try
                        {
                            // A missing or unreadable file falls back to an empty map, which makes
                            // every entity look unchecked on this run.
                            _syncFilesEntitiesChecked = JsonConvert.DeserializeObject<Dictionary<EntityRootTypeCode, Dictionary<int, int>>>(FileIO.ReadText(syncFilesEntitiesCheckedPath));
                        }
                        catch (Exception)
                        {
                            _syncFilesEntitiesChecked = new Dictionary<EntityRootTypeCode, Dictionary<int, int>>();
                        }
                    }

                    var checkedItems = false;
                    var syncAll = true;
                    // Built fresh each run and only swapped in if every container finishes. A
                    // partial run therefore never drops entries that were skipped.
                    var entitiesChecked = new Dictionary<EntityRootTypeCode, Dictionary<int, int>>();
                    foreach (var stateContainer in stateContainers)
                    {
                        // A container that is syncing, dropped or not yet restored is skipped. It
                        // also clears syncAll, so the old map stays in force.
                        if (!stateContainer.IsSyncing && !stateContainer.IsDropped && stateContainer.IsRestored)
                        {
                            // Containers that are not project containers use 0 as their project
                            // id.
                            var stateContainerProjectId = stateContainer.As<ProjectStateContainer>()?.Project?.Id;
                            // Each entity kind is sorted newest Id first and the lists are
                            // interleaved. This spreads the 50-entity budget across forms, memos,
                            // actions, drawings and templates.
                            var entities = (
                                from item in
                                        stateContainer.GetForms().OfType<EntityRoot>().OrderByDescending(item => item.Id)
                                        .Interleave(
                                            stateContainer.GetMemos().OfType<EntityRoot>().OrderByDescending(item => item.Id),
                                            stateContainer.GetActions().OfType<EntityRoot>().OrderByDescending(item => item.Id),
                                            stateContainer.GetDrawings().OfType<EntityRoot>().OrderByDescending(item => item.Id),
                                            stateContainer.GetTemplates().OfType<EntityRoot>().OrderByDescending(item => item.Id)
                                        )
                                select item
                            ).ToList();

                            // The result is null when processing aborted, true when at least one
                            // entity needed checking, and false when all entities matched the map.
                            var o = SyncFilesProcessEntities(stateContainer, entitiesChecked, stateContainerProjectId ?? 0, entities);
                            if (!o.HasValue)
                            {
                                syncAll = false;
                            }
                            checkedItems = checkedItems || (o ?? false);
                        }
                        else
                        {
                            syncAll = false;
                        }
                    }

                    if (syncAll)
                    {
                        // Entities cut off by the 50 limit are absent from the new map. They look
                        // unchecked next run and get their turn then.
                        _syncFilesEntitiesChecked = entitiesChecked;
                        if(checkedItems)
                        {
                            // The file is written only when something changed. An all-false run
                            // keeps the same content and skips the disk write.
                            FileIO.WriteText(syncFilesEntitiesCheckedPath, _syncFilesEntitiesChecked.AsJson());
                        }
                    }

                }
                finally
                {
                    // The flag is cleared in finally, so an exception or an early return does not
                    // block future runs.
                    _syncFiles = false;
                }
            });
        }

        /// <summary>
        /// Returns null for null arguments, or when the run must stop because the connection
        /// dropped or the container was dropped or removed.
        /// </summary>
        protected bool? SyncFilesProcessEntities(StateContainerBase stateContainer, Dictionary<EntityRootTypeCode, Dictionary<int, int>> entitiesChecked, int stateContainerProjectId, List<EntityRoot> entities)
        {
            if(stateContainer == null)
            {
                Log.Warning().Submit(new ArgumentNullException("stateContainer in SyncFilesProcessEntities"));
                return null;
            }
            if(entitiesChecked == null)
            {
                Log.Warning().Submit(new ArgumentNullException("entitiesChecked in SyncFilesProcessEntities"));
                return null;
            }
            if (entities == null)
            {
                Log.Warning().Submit(new ArgumentNullException("entities in SyncFilesProcessEntities"));
                return null;
            }

            var rv = false;
            
            var count = 0;
            foreach (var entity in entities)
            {
                try
                {
                    if (entity == null) {
                        Log.Warning().Submit(null, "Null entity in SyncFilesProcessEntities");
                        continue;
                    }

                    // These checks repeat for every entity, because downloads can take time and
                    // the state may change between entities.
                    if (!_serverApi.IsConnected || stateContainer.IsDropped)
                    {
                        return null;
                    }
                    if (!_currentStateContainers().Contains(stateContainer))
                    {
                        return null;
                    }

                    var entityRootTypeCode = entity.GetTypeCode();
                    // Uses the highest transaction id, or -1 when the entity has none. Example:
                    // ids {3, 7} give 7.
                    var entityRootTransactionId = entity.TransactionIds?.Count > 0 ? entity.TransactionIds.Max() : -1;
                    Dictionary<int, int> checkedEntitiesOfTypeCode = null;
                    _syncFilesEntitiesChecked?.TryGetValue(entityRootTypeCode, out checkedEntitiesOfTypeCode);
                    // An entity missing from the old map reads as 0 because TryGetValue outputs
                    // the default. A new entity with no transactions (-1) is therefore checked
                    // once, then recorded as -1 and skipped after that.
                    var checkedEntityTransactionId = 0;
                    checkedEntitiesOfTypeCode?.TryGetValue(entity.Id, out checkedEntityTransactionId);

                    // The same variable is reused here, now for this run's new map rather than the
                    // old one.
                    if (!entitiesChecked.TryGetValue(entityRootTypeCode, out checkedEntitiesOfTypeCode))
                    {
                        entitiesChecked[entityRootTypeCode] = checkedEntitiesOfTypeCode = new Dictionary<int, int>();
                    }

                    // Recorded before the comparison, so unchanged entities also carry over into
                    // the new map.
                    checkedEntitiesOfTypeCode[entity.Id] = entityRootTransactionId;

                    // Example: old value 7 and current 7 skip; old value 5 and current 7 fetch
                    // files.
                    if (entityRootTransactionId == checkedEntityTransactionId)
                    {
                        //we've already checked this version of this entity
                        //so don't check it again now
                        continue;
                    }
                    rv = true;

                    SyncFilesGetFilesForEntity(stateContainer, entity);

                }
                catch (NullReferenceException nullRefEx) {
                    // A null reference while processing one entity is logged and that entity still
                    // counts toward the limit, so the rest of the list keeps going.
                    Log.Warning().Submit(nullRefEx);
                }

                // Skipped entities and null entries bypass this counter through continue. Only
                // checked entities count toward the cap of 50 per call.
                count++;
                if (count == 50)
                {
                    break;
                }
            }
            return rv;
        }

        protected void SyncFilesGetFilesForEntity(StateContainerBase stateContainer, EntityRoot entity)
        {
            // A lazy entity is materialized into a clone so that FindFiles can see its full
            // contents. Other entities are used as they are.
            var materializedEntity = entity.As<ILazyEntityRoot>()?.MaterializeClone() as EntityRoot ?? entity;
            foreach (var item in stateContainer.FindFiles(materializedEntity).ToList())
            {
                // Signature, image and drawing cases always continue. Only BlobFile uses break, so
                // only blob items reach the inline-image check after the switch.
                switch (item.Item2.Type)
                {
                    case "SignatureFile":
                        if (stateContainer.CheckAttachment(item.Item2))
                        {
                            continue;
                        }

                        // An attachment that CheckAttachment already reports is skipped. Otherwise
                        // it is fetched and then announced.
                        stateContainer.GetAttachment(item.Item2);
                        _signatureSynced?.OnNext(item.Item2);
                        continue;
                    case "ImageFile":
                        if (stateContainer.CheckThumbnail(item.Item2))
                        {
                            continue;
                        }

                        stateContainer.GetThumbnail(item.Item2);;
                        _thumbnailSynced?.OnNext(item.Item2);
                        continue;
                    case "DrawingFile":
                        
                        // Uses the original entity, not the materialized clone, and handles only
                        // Drawings with AutoPush set that CheckDrawing does not already report.
                        if (!(entity is Drawing drawing) || !drawing.AutoPush || stateContainer.CheckDrawing(drawing))
                        {
                            continue;
                        }

                        stateContainer.GetDrawing(drawing);
                        // A new ApplyVersion is set before the drawing is published, giving
                        // subscribers a fresh value for each download.
                        drawing.ApplyVersion = Guid.NewGuid();
                        _drawingSynced?.OnNext(drawing); 
                        continue;
                    case "BlobFile":
                        // Only blobs reached through a DiagramAssociation are fetched as
                        // attachments here.
                        if (item.Item1 is DiagramAssociation && !stateContainer.CheckAttachment(item.Item2))
                        {
                            stateContainer.GetAttachment(item.Item2);
                            _blobSynced?.OnNext(item);
                        }
                        break;
                    default:
                        continue;
                }

                // A blob reached through an InlineImageAssociation is fetched as a thumbnail and
                // announced on the same blob stream.
                if (item.Item1 is InlineImageAssociation && !stateContainer.CheckThumbnail(item.Item2))
                {
                    stateContainer.GetThumbnail(item.Item2);
                    _blobSynced?.OnNext(item);
                }

            }

        }

        /// <summary>
        /// Stops only the interval timer. Subjects are left as they are, and a run already in
        /// progress keeps going.
        /// </summary>
        public void Dispose()
        {
            _syncFilesInterval?.Dispose();
        }
    }
}

/*
 * Stores a state container's transactions, entity rows, attachment blobs and key/value metadata in
 * two SQLite files named after the container's DataStoreKey. The main file holds transactions,
 * entity tables, attachment references, migrations and metadata, and the blob file holds
 * transaction payloads and attachment bytes. Each connection getter opens a fresh connection under
 * a lock shared by every instance. On the first open for a path it fixes the page size, checks the
 * stored version, creates tables, truncates old data and stamps the current version. Most public
 * methods then re-check IsDropped under that lock and return early or empty once the container has
 * been dropped.
 */
using System;
using System.Collections.Generic;
using VelteVik.Common;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using SQLite.Net;
using SQLite.Net.Interop;

using VelteVik.Data.Api;
using VelteVik.Data.Extensions;
using VelteVik.Data.Storage.Migrations;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Storage.DbModel;

namespace VelteVik.Data.Storage
{
	public class StateContainerPersistenceAdapterSqlLite : IStateContainerPersistenceAdapter
	{
		/// <summary>
		/// Must be assigned before any connection is opened, because every new SQLiteConnection in
		/// this class is built with it.
		/// </summary>
		public static SQLite.Net.Interop.ISQLitePlatform Platform { get; set; }

		public ISettingsProvider App { get { return StateContainerBase.App; } }

		public IServerApi ServerApi { get { return StateContainerBase.ServerApi; } }

		public IStateContainerBase StateContainerBase { get; private set; }

		/// <summary>
		/// Written into the single DbVersion row of both files on initialization, and compared
		/// against the stored value by CheckSQLiteDatabaseVersion.
		/// </summary>
		private static string DbVersion = "2.0.5";

		/// <summary>
		/// Applied in list order, after the tables exist, each time the main file is first
		/// initialized for a path; each migration receives the open connection and this adapter.
		/// </summary>
		private static List<SQLiteMigrationBase> Migrations = new List<SQLiteMigrationBase>
		{
			new _20170913TemplateCollapsedSetting(),
			new _20170913FormCollapsedSetting(),
			new _20171020TemplateCapabilities(),
			new _20171023TemplateFieldDiagramAssociations(),
			new _20171106TemplateInlineImageLimitSetting(),
			new _20171106FormInlineImageAssociations(),
			new _20171115TemplateExternalReference(),
			new _20180628TemplateFormImagesDisabled(),
			new _20180704FormFileAssociations(),
			new _20200717TemplateFieldApproverType(),
			new _20200924TemplateLockByApproval(),
			new _20201008TemplateFieldCustomFilterLabel(),
			new _20201014TemplateFieldCustomFilterValue(),
			new _20201027TemplateSectionProgressGate(),
			new _20210526TemplatePreventDuplication(),
		};

		/// <summary>
		/// Projection used by queries that select only the Id column, so existence checks do not
		/// load full rows or payloads.
		/// </summary>
		protected class EntityId
		{
			public int Id { get; set; }
		}

		/// <summary>
		/// Projection holding an entity row's Id and the last transaction applied to it, used to
		/// decide which rows to restore, insert or update.
		/// </summary>
		protected class EntityRef
		{
			public int Id { get; set; }

			public int LatestTransactionId { get; set; }
		}

		/// <summary>
		/// Static, so all adapter instances in the process share it; locks are re-entrant, so
		/// methods holding it can still call the connection getters, which lock again.
		/// </summary>
		protected static object _dbLock = new object();

		protected string _dbPath;

		/// <summary>
		/// Cleared by ResetInternal so the next connection reruns the one-time initialization.
		/// </summary>
		protected bool _dbInited;

		protected string _blobDbPath;

		protected bool _blobDbInited;

		public StateContainerPersistenceAdapterSqlLite(IStateContainerBase stateContainerBase)
		{
			StateContainerBase = stateContainerBase;
		}

		protected virtual string GetSQLiteConnectionFileName()
		{
			return Path.Combine(FileIO.GetFolderPath(Folder.Personal), StateContainerBase.DataStoreKey + ".sqlite");
		}

		protected virtual string GetSQLiteBlobConnectionFileName()
		{
			return Path.Combine(FileIO.GetFolderPath(Folder.Personal), StateContainerBase.DataStoreKey + ".blob.sqlite");
		}

		protected SQLiteConnection GetSQLiteConnection()
		{
			lock (_dbLock)
			{
				// The file name is computed once and kept until ResetInternal clears it, so a
				// changed DataStoreKey only takes effect after a reset.
				_dbPath = _dbPath ?? (_dbPath = GetSQLiteConnectionFileName());

				// A new connection is returned on every call; the caller owns it and must dispose
				// it, as the using blocks elsewhere do.
				var connection = new SQLiteConnection(Platform, _dbPath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.NoMutex | SQLiteOpenFlags.SharedCache);
				if (!_dbInited)
				{
					// Changing page_size on an existing file only takes effect once VACUUM
					// rebuilds it, so both statements run before any table is created.
					if (connection.ExecuteScalar<int>("PRAGMA page_size") != 16384)
					{
						connection.Execute("PRAGMA page_size = 16384");
						connection.Execute("VACUUM");
					}
					// Runs before the other tables are created; it creates the DbVersion table
					// itself and reads the version stamped by a previous run.
					var info = CheckSQLiteDatabaseVersion(connection);
					var dbVersion = info.Item1;
					var shouldTruncateTransactions = info.Item2;
					var shouldTruncateData = info.Item3;
					Log.Debug().Submit(new { _dbPath, dbVersion, shouldTruncateTransactions, shouldTruncateData });

					connection.CreateTable<DbTransaction>();

					connection.CreateTable<DbForm>();
					connection.CreateTable<DbAction>();
					connection.CreateTable<DbMemo>();
					connection.CreateTable<DbTemplate>();
					connection.CreateTable<DbOrganisationList>();
					connection.CreateTable<DbProjectList>();
					connection.CreateTable<DbUser>();
					connection.CreateTable<DbPunchList>();
					connection.CreateTable<DbDrawing>();
					connection.CreateTable<DbAttachmentReference>();
					connection.CreateTable<DbUserDrawingEvent>();
					connection.CreateTable<DbDrawingAnnotation>();
					connection.CreateTable<DbCompany>();

					connection.CreateTable<DbMigration>();
					connection.CreateTable<DbMetadata>();
					// Both flags come from the same test in CheckSQLiteDatabaseVersion: a stored
					// version of 1.9.3 sets both, while 2.0.1 sets neither, so nothing is deleted.
					if (shouldTruncateData)
					{
						DropTransactions(connection);
					}
					// Entity rows are cleared and processed transactions are flagged unprocessed,
					// so entities are rebuilt from transactions.
					if (shouldTruncateTransactions || shouldTruncateData)
					{
						DropPersistedEntities(connection);
					}

					// The version lives in one row with Id 1; it is stamped after any truncation,
					// so the next initialization sees the current version and does not truncate
					// again.
					var version = connection.Table<DbVersion>().FirstOrDefault();
					if (version == null)
					{
						version = new DbVersion { Id = 1 };
					}
					version.Version = DbVersion;
					connection.InsertOrReplace(version);

					Migrations.ForEach(migration => migration.Migrate(connection, this));

					// Seeds the in-memory reference set with every stored attachment reference id,
					// so CheckBlobReference can answer without querying.
					connection.Table<DbAttachmentReference>().ToList().ForEach(item => _cachedBlobReferences.Add(item.Id));

					// Set only after every step succeeds, so an exception part way through leaves
					// it false and the next call repeats initialization.
					_dbInited = true;
				}

				return connection;
			}
		}
		/// <summary>
		/// Initializes the blob file the same way as the main file, except that it runs no
		/// migrations and, on data truncation, deletes only transaction payloads while keeping
		/// attachments.
		/// </summary>
		protected SQLiteConnection GetSQLiteBlobConnection()
		{
			lock (_dbLock)
			{
				_blobDbPath = _blobDbPath ?? (_blobDbPath = GetSQLiteBlobConnectionFileName());

				var connection = new SQLiteConnection(Platform, _blobDbPath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.NoMutex | SQLiteOpenFlags.SharedCache);
				if (!_blobDbInited)
				{
					if (connection.ExecuteScalar<int>("PRAGMA page_size") != 16384)
					{
						connection.Execute("PRAGMA page_size = 16384");
						connection.Execute("VACUUM");
					}
					var info = CheckSQLiteDatabaseVersion(connection);
					var dbVersion = info.Item1;
					var shouldTruncateData = info.Item3;
					Log.Debug().Submit(new { _blobDbPath, dbVersion, shouldTruncateData });

					// auto_vacuum value 1 is FULL mode, in which SQLite returns pages freed by
					// deleted payloads and attachments to the file system.
					connection.Execute("PRAGMA auto_vacuum = 1");

					connection.CreateTable<DbTransactionPayload>();
					connection.CreateTable<DbAttachment>();

					if (shouldTruncateData)
					{
						connection.Execute("DELETE FROM DbTransactionPayload");
					}

					var version = connection.Table<DbVersion>().FirstOrDefault();
					if (version == null)
					{
						version = new DbVersion { Id = 1 };
					}
					version.Version = DbVersion;
					connection.InsertOrReplace(version);

					_blobDbInited = true;
				}

				return connection;
			}
		}

		/// <summary>
		/// Returns the stored version as a number plus the two truncation flags; the flags can only
		/// be true when the stored version differs from DbVersion and is below 2.0.0.
		/// </summary>
		protected Tuple<long, bool, bool> CheckSQLiteDatabaseVersion(SQLiteConnection connection)
		{
			var shouldTruncateTransactions = false;
			var shouldTruncateData = false;

			connection.CreateTable<DbVersion>();

			var dbVersion = (connection.Table<DbVersion>().FirstOrDefault()?.Version).VersionStringAsNumber();

			if (dbVersion != DbVersion.VersionStringAsNumber())
			{
				shouldTruncateTransactions = shouldTruncateTransactions || dbVersion < "2.0.0".VersionStringAsNumber();
				shouldTruncateData = shouldTruncateData || dbVersion < "2.0.0".VersionStringAsNumber();
			}

			return Tuple.Create(dbVersion, shouldTruncateTransactions, shouldTruncateData);
		}

		/// <summary>
		/// Clears the cached paths and init flags, so the next connection recomputes file names
		/// from DataStoreKey and reruns initialization.
		/// </summary>
		public void ResetInternal(IServerApi serverApi)
		{
			_dbInited = false;
			_blobDbInited = false;
			_dbPath = null;
			_blobDbPath = null;
		}

		/// <summary>
		/// Removes every transaction row in one SQL transaction; payloads in the blob file are not
		/// touched here.
		/// </summary>
		public void DropTransactions(SQLiteConnection db)
		{
			db.RunInRealTransaction(() =>
			{
				var clearDbTransactions = db.Execute("DELETE FROM DbTransaction");
				Log.Debug().Submit(new { clearDbTransactions }, "Dropped transactions");
			});
		}

		/// <summary>
		/// Deletes both files by name from the Personal folder using the cached paths, so a file is
		/// only deleted if its path was computed since the last reset.
		/// </summary>
		public void Drop()
		{
			if (!string.IsNullOrWhiteSpace(_dbPath))
			{
				FileIO.DeleteFile(Path.GetFileName(_dbPath), Folder.Personal);
			}
			if (!string.IsNullOrWhiteSpace(_blobDbPath))
			{
				FileIO.DeleteFile(Path.GetFileName(_blobDbPath), Folder.Personal);
			}
			Log.Debug().Submit("Dropped project entities and transactions");
		}

		/// <summary>
		/// Runs on the thread pool and holds _entityLock, then _dbLock, for the whole deletion.
		/// </summary>
		public Task DropPersistedEntities()
		{
			return Task.Run(() =>
			{
				lock (StateContainerBase._entityLock)
				{
					lock (_dbLock)
					{
						using (var db = GetSQLiteConnection())
						{
							DropPersistedEntities(db);
						}
					}
				}
			});
		}

		/// <summary>
		/// Empties every entity table but keeps transactions, attachment references, migrations and
		/// metadata.
		/// </summary>
		protected void DropPersistedEntities(SQLiteConnection db)
		{
			db.RunInRealTransaction(() =>
			{
				var clearForms = db.Execute("DELETE FROM DbForm");
				var clearActions = db.Execute("DELETE FROM DbAction");
				var clearMemos = db.Execute("DELETE FROM DbMemo");
				var clearProjectOrganisationLists = db.Execute("DELETE FROM DbOrganisationList");
				var clearProjectLists = db.Execute("DELETE FROM DbProjectList");
				var clearTemplates = db.Execute("DELETE FROM DbTemplate");
				var clearUser = db.Execute("DELETE FROM DbUser");
				var clearPunchLists = db.Execute("DELETE FROM DbPunchList");
				var clearDrawings = db.Execute("DELETE FROM DbDrawing");
				var clearDrawingEvents = db.Execute("DELETE FROM DbUserDrawingEvent");
				var clearDrawingAnnotations = db.Execute("DELETE FROM DbDrawingAnnotation");
				var clearCompanies = db.Execute("DELETE FROM DbCompany");

				// Sets Processed back to 0 on all processed transactions; PersistEntityToDbEntity
				// sets it to 1 again when the entities are saved.
				var markRemainingTransactionsAsProcessed = db.Execute("UPDATE DbTransaction SET Processed = 0 WHERE Processed = 1");

				Log.Debug().Submit(new
				{
					clearForms,
					clearActions,
					clearMemos,
					clearProjectOrganisationLists,
					clearProjectLists,
					clearTemplates,
					clearUser,
					clearPunchLists,
					clearDrawings,
					clearDrawingEvents,
					clearDrawingAnnotations,
					clearCompanies,
					markRemainingTransactionsAsProcessed
				}, "Dropped persisted entities");
			});
		}

		/// <summary>
		/// Returns every stored transaction ordered by Id, or an empty list once the container is
		/// dropped.
		/// </summary>
		public List<DbTransaction> RestoreTransactions()
		{
			lock (_dbLock)
			{
				if (StateContainerBase.IsDropped)
				{
					return new List<DbTransaction>();
				}

				return GetSQLiteConnection().Using(db =>
				{
					return db.Table<DbTransaction>()
						.OrderBy(item => item.Id)
						.ToList();
				});
			}
		}

		/// <summary>
		/// Unsubmitted transactions are skipped, and the rest are written only when their Id is
		/// missing, so persisting the same list again inserts nothing. Given ids 5, 6 and 7 with 5
		/// already stored, only 6 and 7 are inserted. Payloads go to the blob file before rows go
		/// to the main file, as two separate writes.
		/// </summary>
		public void PersistTransactions(List<Transaction> transactions)
		{
			var validTransactions = transactions
				.Where(item => !(item is UnsubmittedTransaction))
				.ToList();

			if (validTransactions.Count > 0)
			{
				lock (_dbLock)
				{
					if (StateContainerBase.IsDropped)
					{
						return;
					}

					using (var db = GetSQLiteConnection())
					using (var blobDb = GetSQLiteBlobConnection())
					{
						var existingPayloadIds = new HashSet<int>(blobDb
							.Query<EntityId>("SELECT Id FROM DbTransactionPayload")
							.Select(item => item.Id));
						var newPayload = validTransactions
							.Where(item => !existingPayloadIds.Contains(item.Id))
							.Select(item => new DbTransactionPayload(item))
							.ToList();
						if (newPayload.Count > 0)
						{
							blobDb.InsertAll(newPayload);
						}

						var existingIds = new HashSet<int>(db
							.Query<EntityId>("SELECT Id FROM DbTransaction")
							.Select(item => item.Id));
						var newTransactions = validTransactions
							.Where(item => !existingIds.Contains(item.Id))
							.Select(item => new DbTransaction(item))
							.ToList();
						if (newTransactions.Count > 0)
						{
							db.InsertAll(newTransactions);
						}
					}
				}
			}
		}

		/// <summary>
		/// Ids are integers, so joining them with commas yields a plain numeric IN list; all
		/// payloads are fetched in one query.
		/// </summary>
		public List<DbTransactionPayload> GetDbTransactionPayloads(List<DbTransaction> transactions)
		{
			var ids = string.Join(",", transactions
				.Select(item => item.Id)
				.ToList());

			lock (_dbLock)
			{
				using (var blobDb = GetSQLiteBlobConnection())
				{
					return blobDb.Query<DbTransactionPayload>("SELECT * FROM DbTransactionPayload WHERE Id IN (" + ids + ")");
				}
			}
		}

		/// <summary>
		/// Restores only rows whose LatestTransactionId is a key in restoredTransactions. With rows
		/// (Id 10, tx 3) and (Id 11, tx 9) and lookup keys {3}, only row 10 is loaded, because an
		/// ILookup returns an empty sequence for a missing key. The lock is released between
		/// reading ids and loading rows, so IsDropped is checked again before the second read.
		/// </summary>
		public void RestoreDbEntityToEntity<TEntity, TDbEntity>(ILookup<int, DbTransaction> restoredTransactions, EntityContainer<TEntity> container)
			where TEntity : EntityRoot, new()
			where TDbEntity : DbEntity<TEntity>, new()
		{
			using (Log.Debug().Time(new { StateContainerBase.LogNamespace, Entity = typeof(TEntity).Name, DbEntity = typeof(TDbEntity).Name }))
			{
				List<EntityRef> existingIds;
				lock (_dbLock)
				{
					if (StateContainerBase.IsDropped)
					{
						return;
					}

					using (var db = GetSQLiteConnection())
					{
						existingIds = db
							.Query<EntityRef>("SELECT Id, LatestTransactionId FROM " + typeof(TDbEntity).Name)
							.ToList();
					}
				}

				var restoreIds = existingIds
					.Where(item => restoredTransactions[item.LatestTransactionId].Any())
					.Select(item => item.Id)
					.ToList();

				if (restoreIds.Count > 0)
				{
					List<TDbEntity> dbItems;
					lock (_dbLock)
					{
						if (StateContainerBase.IsDropped)
						{
							return;
						}

						using (var db = GetSQLiteConnection())
						{
							dbItems = restoreIds
								.Batch(500)
								.SelectMany(batch =>
								{
									// Loads rows in chunks of 500 ids, so each IN list stays
									// bounded however many rows match.
									return db.Query<TDbEntity>("SELECT * FROM " + typeof(TDbEntity).Name + " WHERE Id IN (" + string.Join(",", batch) + ")");
								}
							)
								.ToList();
						}
					}

					if (dbItems?.Count > 0)
					{
						lock (StateContainerBase._entityLock)
						{
							var type = typeof(TEntity);
							// Lazy entities are built by binding to the stored row, while all
							// other entities are fully materialized with GetEntity; both kinds are
							// added to the container under _entityLock.
							if (type.GetTypeInfo().IsSubclassOf(typeof(LazyEntityRoot<TEntity, TDbEntity>)))
							{
								dbItems
									.Select(item => RestoreDbEntityToLazyEntity<TEntity, TDbEntity>(item))
									.ToList()
									.ForEach(container.Add);
							}
							else
							{
								dbItems
									.Select(item => item.GetEntity())
									.ToList()
									.ForEach(container.Add);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates an empty entity and binds the row to it through BindToDbEntity, without calling
		/// GetEntity.
		/// </summary>
		protected TEntity RestoreDbEntityToLazyEntity<TEntity, TDbEntity>(TDbEntity dbEntity)
			 where TEntity : EntityRoot, new()
			where TDbEntity : DbEntity<TEntity>, new()
		{
			var entity = new TEntity();
			entity.As<LazyEntityRoot<TEntity, TDbEntity>>().BindToDbEntity(dbEntity);
			return entity;
		}

		/// <summary>
		/// Saves entities that have no unsubmitted transactions and at least one transaction. A row
		/// is inserted when its Id is missing, and updated when the stored LatestTransactionId
		/// differs from the entity's last transaction id. For example, an entity with
		/// TransactionIds [12, 15] and a stored value of 12 is updated, while a stored value of 15
		/// is skipped. Work proceeds in batches of 50, and each batch is one SQL transaction.
		/// </summary>
		public void PersistEntityToDbEntity<TEntity, TDbEntity>(EntityContainer<TEntity> container, Func<TEntity, TDbEntity> create)
			where TEntity : EntityRoot, new()
			where TDbEntity : DbEntity<TEntity>, new()
		{
			using (Log.Verbose().Time(new { Entity = typeof(TEntity).Name, DbEntity = typeof(TDbEntity).Name }))
			{
				List<EntityRef> existingIds;
				lock (_dbLock)
				{
					if (StateContainerBase.IsDropped)
					{
						return;
					}

					using (var db = GetSQLiteConnection())
					{
						existingIds = db
							.Query<EntityRef>("SELECT Id, LatestTransactionId FROM " + typeof(TDbEntity).Name)
							.ToList();
					}
				}

				var existingIdLookup = existingIds.ToLookup(item => item.Id);

				// the list of entities we have synchronised with the server
				var syncedItems = StateContainerBase._entityLock.Lock(() => container.GetItems().ToList())
					.Where(item => item.UnsubmittedTransactionIds.Count == 0 && item.TransactionIds.Count > 0)
					.ToList();

				// the list of entities we have received that are not yet saved in the database
				// use them to do inserts of new items
				var insertEntities = syncedItems
					.Where(item => !existingIdLookup[item.Id].Any())
					.ToList();

				// the list of entities we have received that are already saved in the database
				// but have changes!
				// use them to do updates to items that already exist
				var updateEntities = syncedItems
					.Where(item => existingIdLookup[item.Id].Any() && existingIdLookup[item.Id].First().LatestTransactionId != item.TransactionIds.Last())
					.ToList();

				// The insert and update sets cannot overlap, since one requires a missing Id and
				// the other an existing one; type 0 marks inserts and 1 marks updates.
				if (insertEntities.Count + updateEntities.Count > 0)
				{
					using (var batches = insertEntities
						.Select(item => new { type = 0, item })
						.Union(updateEntities.Select(item => new { type = 1, item }))
						.ToList()
						.Batch(50)
						.Select(batch => batch.ToList())
						.GetEnumerator())
					{
						while (batches.MoveNext())
						{
							var entityBatch = batches.Current;

							// Rows are built by create and materialized with ToList before
							// Dematerialize runs below, so they reflect the entity's in-memory
							// state at this point.
							var insertItems = entityBatch
								.Where(item => item.type == 0)
								.Select(item => create(item.item))
								.ToList();

							var updateItems = entityBatch
								.Where(item => item.type == 1)
								.Select(item => create(item.item))
								.ToList();

							// if there were entities that have a partial set loaded
							// we need to dematerialize them so that we don't overwrite the
							// saved full set with a saved partial set
							entityBatch
								.Select(item => item.item)
								.OfType<ILazyEntityRoot>()
								.ToList()
								.ForEach(item => item.Dematerialize());

							lock (_dbLock)
							{
								// A drop between batches stops the loop, leaving earlier batches
								// committed.
								if (StateContainerBase.IsDropped)
								{
									return;
								}

								using (var db = GetSQLiteConnection())
								{
									db.RunInRealTransaction(() =>
									{
										// The false argument stops InsertAll and UpdateAll from
										// opening their own transactions inside the one already
										// running.
										db.InsertAll(insertItems, false);
										db.UpdateAll(updateItems, false);

										// Marks every transaction of the saved entities as
										// processed, in chunks of 500 ids; the trailing ToList
										// forces the lazily built Execute calls to actually run.
										entityBatch
											.Select(item => item.item)
											.SelectMany(item => item.TransactionIds)
											.Distinct()
											.ToList()
											.Batch(500)
											.Select(item => db.Execute("UPDATE DbTransaction SET Processed = 1 WHERE Processed = 0 AND Id IN (" + string.Join(",", item) + ")"))
											.ToList();
									});
								}
							}
						}
					}
				}
			}
		}

		#region Blob
		/// <summary>
		/// Reference ids known to have a DbAttachmentReference row; it is filled at main-file
		/// initialization, added to on insert and removed from in RemoveBlobReference.
		/// </summary>
		private SortedSet<string> _cachedBlobReferences = new SortedSet<string>();

		/// <summary>
		/// Inserts the bytes as one new attachment and points every reference at it, updating
		/// existing reference rows and inserting new ones. It returns false when the container is
		/// dropped or not yet restored, or when any exception is thrown, which is logged.
		/// </summary>
		public Task<bool> SaveBlobReference(List<string> references, byte[] data)
		{
			return Task.Run(() =>
			{
				try
				{
					lock (_dbLock)
					{
						if (StateContainerBase.IsDropped || !StateContainerBase.IsRestored)
						{
							return false;
						}

						using (var db = GetSQLiteConnection())
						using (var blobDb = GetSQLiteBlobConnection())
						{
							var attachment = new DbAttachment { AttachmentData = data };
							blobDb.Insert(attachment);
							// sqlite-net sets the auto-increment key on the object during Insert,
							// so the new attachment id can be read here.
							var id = attachment.Id;
							foreach (var reference in references)
							{
								var attachmentReference = db.Table<DbAttachmentReference>().Where(item => item.Id == reference).FirstOrDefault() ?? StateContainerBase.CreateDbAttachmentReference();
								// A reference returned by CreateDbAttachmentReference has not been
								// stored yet, so a DbAttachmentId of 0 marks it as new.
								var isNew = attachmentReference.DbAttachmentId == 0;
								attachmentReference.Id = reference;
								attachmentReference.DbAttachmentId = id;
								if (isNew)
								{
									db.Insert(attachmentReference);
									_cachedBlobReferences.Add(reference);
								}
								else
								{
									db.Update(attachmentReference);
								}
							}
						}

						return true;
					}
				}
				catch (Exception ex)
				{
					Log.Exception(ex);

					return false;
				}
			});
		}

		/// <summary>
		/// An empty reference list yields an empty array. Otherwise it returns the bytes of the
		/// first reference whose reference row and attachment both exist, once CheckBlobReference
		/// confirms the set locally. Failing that, it blocks on the server call, stores the result
		/// and returns it. Any exception in that path is swallowed and an empty array is returned.
		/// </summary>
		public byte[] GetBlobReference(List<string> references, Func<bool> canGetFromServer, Func<IServerApi, Task<StoredFile>> getFromServer)
		{
			if (references.Count == 0)
			{
				return new byte[0];
			}

			lock (_dbLock)
			{
				if (StateContainerBase.IsDropped || !StateContainerBase.IsRestored)
				{
					return new byte[0];
				}

				using (var db = GetSQLiteConnection())
				using (var blobDb = GetSQLiteBlobConnection())
				{
					// Called while _dbLock is held; the lock is re-entrant, and CheckBlobReference
					// may insert reference rows for uncached ids.
					if (CheckBlobReference(references))
					{
						foreach (var reference in references)
						{
							var attachmentReference = db.Table<DbAttachmentReference>().Where(item => item.Id == reference).FirstOrDefault();
							if (attachmentReference != null)
							{
								var attachment = blobDb.Table<DbAttachment>().Where(item => item.Id == attachmentReference.DbAttachmentId).FirstOrDefault();
								if (attachment != null)
								{
									return attachment.AttachmentData;
								}
							}
						}
					}
				}
			}

			if (canGetFromServer() && ServerApi.IsConnected)
			{
				try
				{
					var data = getFromServer(ServerApi).Result.Data;
					if (data != null && data.Length != 0 && !StateContainerBase.IsDropped)
					{
						SaveBlobReference(references, data).Wait();
					}
					// The server's data is returned even when it is null or empty; in that case it
					// is not saved.
					return data;
				}
				catch (Exception)
				{
				}
			}

			return new byte[0];
		}

		/// <summary>
		/// Returns true when all references are cached, which includes an empty list, and false
		/// when none are. In a mixed case such as [a, b] with only a cached, it finds a's row and
		/// inserts b pointing at the same attachment, then returns true. If a's row is absent, it
		/// returns false.
		/// </summary>
		public bool CheckBlobReference(List<string> references)
		{
			var items = references
				.Select(item => new { reference = item, cached = _cachedBlobReferences.Contains(item) })
				.ToList();
			if (items.All(item => item.cached))
			{
				return true;
			}
			else if (items.All(item => !item.cached))
			{
				return false;
			}
			lock (_dbLock)
			{
				if (StateContainerBase.IsDropped || !StateContainerBase.IsRestored)
				{
					return false;
				}

				using (var db = GetSQLiteConnection())
				{
					var cached = items.First(item => item.cached);
					var attachmentReference = db.Table<DbAttachmentReference>().Where(item => item.Id == cached.reference).FirstOrDefault();
					if (attachmentReference != null)
					{
						foreach (var item in items.Where(item => !item.cached))
						{
							var newAttachmentReference = StateContainerBase.CreateDbAttachmentReference();
							newAttachmentReference.Id = item.reference;
							newAttachmentReference.DbAttachmentId = attachmentReference.DbAttachmentId;
							db.Insert(newAttachmentReference);
							_cachedBlobReferences.Add(item.reference);
						}
					}
					else
					{
						return false;
					}
				}

				return true;
			}
		}

		/// <summary>
		/// References ending in ".shared" are never removed directly. Each other reference loses
		/// its row and its cache entry, whether or not a row existed. An attachment is then deleted
		/// only if no references remain or all remaining ones are shared. For example, attachment 7
		/// referenced by "x" and "y.shared" loses both its data and "y.shared" when ["x"] is
		/// removed.
		/// </summary>
		public Task RemoveBlobReference(List<string> references)
		{
			return Task.Run(() =>
			{
				lock (_dbLock)
				{
					if (StateContainerBase.IsDropped || !StateContainerBase.IsRestored)
					{
						return;
					}

					using (var db = GetSQLiteConnection())
					using (var blobDb = GetSQLiteBlobConnection())
					{
						var ids = new List<int>();
						foreach (var reference in references.Where(item => !item.EndsWith(".shared")))
						{
							var attachmentReference = db.Table<DbAttachmentReference>().Where(item => item.Id == reference).FirstOrDefault();
							if (attachmentReference != null)
							{
								ids.Add(attachmentReference.DbAttachmentId);
								db.Delete<DbAttachmentReference>(attachmentReference.Id);
							}
							_cachedBlobReferences.Remove(reference);
						}

						foreach (var attachmentId in ids.Distinct())
						{
							var attachmentReferences = db.Table<DbAttachmentReference>().Where(item => item.DbAttachmentId == attachmentId).ToList();
							if (attachmentReferences.Count != 0 && !attachmentReferences.All(item => item.Id.EndsWith(".shared")))
							{
								continue;
							}

							blobDb.Delete<DbAttachment>(attachmentId);
							attachmentReferences.ForEach(item => db.Delete<DbAttachmentReference>(item.Id));
						}
					}
				}
			});
		}

		#endregion

		/// <summary>
		/// Returns the stored value for the key, or null when no metadata row exists.
		/// </summary>
		public string GetMetadata(string key)
		{
			using (var db = GetSQLiteConnection())
			{
				var metadata = db.Table<DbMetadata>().FirstOrDefault(item => item.Id == key);
				if (metadata != null)
				{
					return metadata.Value;
				}
			}

			return null;
		}

		/// <summary>
		/// A null value deletes the key's row; any other value inserts or replaces it.
		/// </summary>
		public void SetMetadata(string key, string value)
		{
			using (var db = GetSQLiteConnection())
			{
				if (value == null)
				{
					db.Delete<DbMetadata>(key);
				}
				else
				{
					var item = new DbMetadata { Id = key, Value = value };
					db.InsertOrReplace(item);
				}
			}
		}
	}
}

/*
 * Runs a named data migration once per database unless Force is set: Migrate looks for the
 * subclass's type name in DbMigration, exposes the connection, the adapter and a fresh id set only
 * while InternalMigrate runs, then records the migration. Subclasses pick transactions with a
 * TransactionFilter, read an id from each payload with GetIdFromJson, and hand it to
 * ReprocessEntity, which deletes the entity row and flags its transactions unprocessed.
 */
using System;
using System.Linq;
using VelteVik.Data.Api;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using VelteVik.Common;
using VelteVik.Data.Extensions;
using SQLite.Net;
using Newtonsoft.Json.Linq;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;

namespace VelteVik.Data.Storage.Migrations
{
    internal abstract partial class SQLiteMigrationBase
    {
		protected abstract void InternalMigrate ();

		protected SQLiteConnection Connection { get; private set; }

		protected StateContainerPersistenceAdapterSqlLite Adapter { get; private set; }

		protected HashSet<int> ReprocessedEntityTransactionIds { get; private set; }

		public bool Force { get; set; }

		public virtual void Migrate(SQLiteConnection connection, StateContainerPersistenceAdapterSqlLite adapter)
		{
			string migrationId = this.GetType().Name;
			if (connection.Table<DbMigration>().Where(item => item.Id == migrationId).FirstOrDefault() == null || Force)
			{
				ReprocessedEntityTransactionIds = new HashSet<int>();
				Connection = connection;
				Adapter = adapter;
				try
				{
					InternalMigrate();
				}
				catch (Exception e)
				{
					Log.Warning().Submit(e);
				}

				Connection = null;
				Adapter = null;
				ReprocessedEntityTransactionIds = null;
				// The migration is recorded even when InternalMigrate threw, because the exception
				// is only logged above.
				connection.InsertOrIgnore(new DbMigration() { Id = migrationId });
			}
		}

		private static Regex ExtractCommittedRegex = new Regex("\"committed\":\"(?<committed>{.*?})\"");

		protected int? GetIdFromJson(string json, string idTokenPath = "id")
		{
			try
			{
				// Example: a payload holding "committed":"{\"id\":42}" yields {\"id\":42}, which
				// Regex.Unescape turns into {"id":42}; with no match the group value is empty and
				// null is returned.
				var committedJson = ExtractCommittedRegex.Match(json)?.Groups["committed"]?.Value;
				if (!string.IsNullOrWhiteSpace(committedJson))
				{
					var unescapedCommittedJson = Regex.Unescape(committedJson);
					JObject jObject = JObject.Parse(unescapedCommittedJson);
					var possibleId = jObject.SelectToken(idTokenPath);
					// Only a JSON integer counts, so an id stored as the string "42" or a missing
					// path gives null; parse errors are logged and also give null.
					if (possibleId != null && possibleId.Type == JTokenType.Integer)
					{
						return (int)possibleId;
					}
				}
			}
			catch (Exception e)
			{
				Log.Warning().Submit(e);
			}
			return null;
		}

		protected void ReprocessEntity<TEntity, TDbEntity>(int? id)
			where TEntity : EntityRoot, new()
			where TDbEntity : DbEntity<TEntity>
		{
			if (!id.HasValue)
			{
				return;
			}
			else
			{
				var tableName = typeof(TDbEntity).Name;
				// The entity row's Transactions column holds a comma-separated list of transaction
				// ids; no row or an empty list leaves nothing to reprocess.
				var transactions = Connection.Query<DbEntityTransactions>($"SELECT Transactions FROM {tableName} WHERE Id = ?", id.Value).FirstOrDefault();
				if (transactions != null && !string.IsNullOrWhiteSpace(transactions.Transactions))
				{
					// See #40862779: Deadlock possibility on persistence - need to wrap all updates in explicit transaction
					Connection.RunInRealTransaction(() =>
					{
						// delete transactions committed to SQLite, but not applied to SQLiteState
						Connection.Execute($"DELETE FROM {tableName} WHERE Id = ?", id.Value);
						// set transactions to unprocessed, state container will pick them back up
						Connection.Execute("UPDATE DbTransaction SET Processed = 0 WHERE Processed = 1 AND Id IN (" + string.Join(",", transactions.Transactions.SplitAndTrim(',').Select(item => int.Parse(item))) + ")");
						// Example: Transactions "12, 15" marks transactions 12 and 15 unprocessed
						// and adds both to the set.
						transactions.Transactions.SplitAndTrim(',').Select(item => int.Parse(item)).ToList().ForEach(item => ReprocessedEntityTransactionIds.Add(item));
					});
				}
			}
		}

		private class DbEntityTransactions
		{
			public string Transactions { get; set; }
		}

		protected class TransactionFilter
		{
			public TransactionType[] Types { get; set; }

			public Regex ContainsJson { get; set; }

			public void WithJsonProperty(string propertyName, string propertyValuePattern = null)
			{
				// Each call replaces the pattern; the regex matches the property inside escaped
				// JSON, so ("collapsed", "true") matches \"collapsed\":true, and a null value
				// pattern matches the property with any value.
				ContainsJson = new Regex("\\\\\"" + propertyName + "\\\\\":" + propertyValuePattern);
			}
		}
    }
}

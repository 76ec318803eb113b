/*
 * Walks stored transactions in ascending Id order, filtered by type in memory. Payloads are loaded
 * 500 at a time through the adapter and decompressed, and the JSON goes to the action when it
 * matches the filter's pattern.
 */
using System;
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Storage.DbModel;

namespace VelteVik.Data.Storage.Migrations
{
    internal abstract partial class SQLiteMigrationBase
    {
		/// <summary>
		/// Calls action for each stored transaction of the filter's types whose payload JSON matches the filter.
		/// </summary>
		protected void ForEachTransaction(TransactionFilter filter, Action<DbTransaction, DbTransactionPayload, string> action)
		{
			var dbTransactions = Connection.Table<DbTransaction>()
				.ToList()
				.Where(item => filter.Types == null || filter.Types.Contains(item.Type))
				.OrderBy(item => item.Id)
				.ToList();

			foreach (var batch in dbTransactions.Batch(500))
			{
				var transactions = batch.ToList();
				// Payloads are keyed by Id to pair them with their transactions; two payloads with
				// the same Id make ToDictionary throw.
				var payloads = Adapter.GetDbTransactionPayloads(transactions).ToDictionary(item => item.Id);
				foreach (var dbTransaction in transactions)
				{
					DbTransactionPayload payload;
					// A transaction with no payload row, or with no compressed JSON, is skipped
					// without calling the action.
					if (!payloads.TryGetValue(dbTransaction.Id, out payload) || payload.CompressedJson == null)
					{
						continue;
					}
					var json = payload.CompressedJson.Decompress();
					if (filter.ContainsJson == null || filter.ContainsJson.IsMatch(json))
					{
						action(dbTransaction, payload, json);
					}
				}
			}
		}
    }
}

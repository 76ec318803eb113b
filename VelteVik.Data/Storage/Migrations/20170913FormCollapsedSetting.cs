/*
 * Finds new-form and update-form transactions whose payload sets collapsed to true and reprocesses
 * each form they name, reading its id from the committed JSON's top-level id so the form's row is
 * rebuilt.
 */
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;

namespace VelteVik.Data.Storage.Migrations
{
    internal class _20170913FormCollapsedSetting : SQLiteMigrationBase
	{
		protected override void InternalMigrate ()
		{
			var filter = new TransactionFilter()
			                   {Types = new[] { TransactionType.NEW_FORM, TransactionType.UPDATE_FORM } };
			filter.WithJsonProperty("collapsed", "true");
			ForEachTransaction(filter, (dbTransaction, dbTransactionPayload, json) =>
			{
				ReprocessEntity<Form, DbForm>(GetIdFromJson(json, "id"));
			});

		}
	}
}

/*
 * Finds new-form and update-form transactions whose payload contains inline_image_associations
 * with any value, and reprocesses each named form using the committed JSON's top-level id.
 */
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;

namespace VelteVik.Data.Storage.Migrations
{
    internal class _20171106FormInlineImageAssociations : SQLiteMigrationBase
	{
		protected override void InternalMigrate ()
		{
			var filter = new TransactionFilter()
				{
					Types = new[] { TransactionType.NEW_FORM, TransactionType.UPDATE_FORM }
				};
			filter.WithJsonProperty("inline_image_associations");
			ForEachTransaction(filter,
				(dbTransaction, dbTransactionPayload, json) =>
				{
                    ReprocessEntity<Form, DbForm>(GetIdFromJson(json, "id"));
				});
		}
	}
}

/*
 * Finds template publish and update transactions whose payload contains
 * disable_form_image_associations with any value and reprocesses each template they name; publish
 * payloads nest the id under published_template, so the id path follows the transaction type.
 */
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;

namespace VelteVik.Data.Storage.Migrations
{
    internal class _20180628TemplateFormImagesDisabled : SQLiteMigrationBase
	{
		protected override void InternalMigrate ()
		{
			var filter = new TransactionFilter()
			                   {
			                   	Types = new[] { TransactionType.PUBLISH_TEMPLATE, TransactionType.UPDATE_PUBLISHED_OR_ARCHIVED_TEMPLATE }
			                   };
			filter.WithJsonProperty("disable_form_image_associations");
			ForEachTransaction(filter, (dbTransaction, dbTransactionPayload, json) =>
				{
					ReprocessEntity<Template, DbTemplate>(GetIdFromJson(json, dbTransaction.Type == TransactionType.PUBLISH_TEMPLATE ? "published_template.id" : "id"));
				});

		}
	}
}

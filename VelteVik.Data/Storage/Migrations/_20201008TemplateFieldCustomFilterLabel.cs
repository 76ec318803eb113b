using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Storage.DbModel;

namespace VelteVik.Data.Storage.Migrations {
	/// <summary>
	/// Reprocess all templates that have a field that uses a custom filter that references a customfilterlabel 
	/// to update the label name.
	/// </summary>
	class _20201008TemplateFieldCustomFilterLabel : SQLiteMigrationBase {
		protected override void InternalMigrate() {
			var filter = new TransactionFilter {
					Types = new[] { TransactionType.PUBLISH_TEMPLATE, TransactionType.UPDATE_PUBLISHED_OR_ARCHIVED_TEMPLATE },
				};

			// Limits the transactions to those whose payload carries the custom filter label id
			// key.
			filter.WithJsonProperty(JsonKeys.CUSTOM_FILTER_LABEL_ID, null);

			ForEachTransaction(filter, (dbTransaction, dbTransactionPayload, json) => {
					// A PUBLISH_TEMPLATE payload holds the id under published_template.id. Update
					// transactions hold it at the top-level id key.
					ReprocessEntity<Template, DbTemplate>(GetIdFromJson(json, dbTransaction.Type == TransactionType.PUBLISH_TEMPLATE ? "published_template.id" : JsonKeys.ID));
				});
		}
	}
}

using System.Text.RegularExpressions;

using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Storage.DbModel;

namespace VelteVik.Data.Storage.Migrations {
	/// <summary>
	/// Reprocess all templates that have a section with a progress gate condition field or a gate locked reason.
	/// </summary>
	class _20201027TemplateSectionProgressGate : SQLiteMigrationBase {
		/// <summary>
		/// The pattern expects backslash-escaped quotes around each key, as in JSON embedded inside
		/// a string value. Keys with unescaped quotes do not match.
		/// </summary>
		protected override void InternalMigrate() {
			//Find all published or archived templates with either gate_condition_field_uuid or gate_locked_reason json properties present.
			ForEachTransaction(new TransactionFilter {
					ContainsJson = new Regex("(\\\\\"gate_condition_field_uuid\\\\\":)|(\\\\\"gate_locked_reason\\\\\":)"),
					Types = new[] { TransactionType.PUBLISH_TEMPLATE, TransactionType.UPDATE_PUBLISHED_OR_ARCHIVED_TEMPLATE },
				}, (dbTransaction, dbTransactionPayload, json) => {
					// The id path depends on the type: published_template.id for publishes, the
					// top-level id for updates of published or archived templates.
					ReprocessEntity<Template, DbTemplate>(GetIdFromJson(json, dbTransaction.Type == TransactionType.PUBLISH_TEMPLATE ? "published_template.id" : JsonKeys.ID));
				});
		}
	}
}

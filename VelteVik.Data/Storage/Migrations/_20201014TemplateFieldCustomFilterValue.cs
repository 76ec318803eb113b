/*
 * Reprocesses stored forms whose published template mentions the custom filter label key. It runs
 * only when the adapter's state container is a ProjectStateContainer. It collects ids of published
 * templates whose decompressed JSON contains that key, then gathers form ids from NEW_FORM
 * transactions naming one of those templates. It then calls ReprocessEntity for the id in each
 * NEW_FORM or UPDATE_FORM transaction matching those forms, so a form may be reprocessed once per
 * matching transaction. Each stage returns early when it finds nothing.
 */
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Storage.DbModel;

namespace VelteVik.Data.Storage.Migrations {
	/// <summary>
	/// Reprocess all forms that use templates with a field with a list value that is filtered by another field.
	/// </summary>
	class _20201014TemplateFieldCustomFilterValue : SQLiteMigrationBase {
		protected override void InternalMigrate() {
			var projectStateContainer = Adapter.StateContainerBase as ProjectStateContainer;

			if (projectStateContainer == null)
				//NOTE: This migration only applies if the project is open.
				return;

			var idsOfRelevantTemplates = projectStateContainer.CoreStateContainer.GetTemplates()
				.Where(template => template.Type == "PublishedTemplate")
				.Where(template => {
					var compressedJson = template.SerializeAndCompress();

					return
						compressedJson != null &&
						compressedJson
							.Decompress()
							?.Contains(Regex.Escape(JsonKeys.CUSTOM_FILTER_LABEL_ID)) == true;
				})
				.Select(template => template.Id)
				.ToList();

			if (!idsOfRelevantTemplates.Any())
				return;

			var formIds = new List<int>();

			var filter = new TransactionFilter { Types = new[] { TransactionType.NEW_FORM } };

			// The id list becomes one alternation, e.g. ids 4 and 9 give "(4|9)".
			filter.WithJsonProperty(JsonKeys.TEMPLATE_ID, $"({string.Join("|", idsOfRelevantTemplates)})");

			ForEachTransaction(filter, (dbTransaction, dbTransactionPayload, json) => {
					formIds.Add(GetIdFromJson(json, JsonKeys.ID).Value);
				});

			if (!formIds.Any())
				return;

			filter = new TransactionFilter {
					Types = new [] { TransactionType.NEW_FORM, TransactionType.UPDATE_FORM }
				};

			filter.WithJsonProperty(JsonKeys.ID, $"({string.Join("|", formIds)})");

			ForEachTransaction(filter, (dbTransaction, dbTransactionPayload, json) => {
					ReprocessEntity<Form, DbForm>(GetIdFromJson(json, JsonKeys.ID));
				});
		}
	}
}

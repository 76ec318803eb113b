/*
 * Handles PATCH requests that apply a batch of item create, update and delete operations to either
 * a project list or an organisation list, depending on which URI parameters matched. HandlePatch
 * collects every "item_operations" token from the request body and deserializes it into either the
 * legacy string-array shape or the uuid-keyed version 2 shape. It then passes the operations to
 * one of three handlers. Each handler clones the stored list, applies the operations in order to
 * the clone by matching items on Name, and wraps the clone in a transaction committed as the
 * current user. Organisation list work runs under a lock on the core state container, and any
 * exception is shown to the user, logged and returned as an error response.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Shared.WebApi
{
    public class UpdateListItemsWebApi : WebApiBase
    {
        /// <summary>
        /// Kind of change a legacy operation makes; both legacy handlers switch on it with no
        /// default case, so any other value is skipped without effect.
        /// </summary>
        protected enum ItemOperationType
        {
            create,
            update,
            delete
        }

        /// <summary>
        /// Legacy operation with positional string arrays: With holds the new values for create,
        /// From and To the old and new values for update, and Where identifies the item to delete;
        /// in each, index 0 is the item Name used for matching.
        /// </summary>
        protected class LegacyItemOperation
        {
            [JsonProperty("type")]
            public ItemOperationType Type { get;set; }

            [JsonProperty("with")]
            public string[] With { get; set; }

            [JsonProperty("from")]
            public string[] From { get; set; }

            [JsonProperty("to")]
            public string[] To { get; set; }

            [JsonProperty("where")]
            public string[] Where { get; set; }
        }

        /// <summary>
        /// One column change in the version 2 format; only the first Change's From is used to find
        /// the item being updated.
        /// </summary>
        protected class Change
        {
            [JsonProperty("uuid")]
            public string Uuid { get; set; }

            [JsonProperty("from")]
            public string From { get; set; }

            [JsonProperty("to")]
            public string To { get; set; }
        }

        /// <summary>
        /// Column value in the version 2 format; FillOrganisationListItem assigns it by its
        /// position in the list, not by Uuid.
        /// </summary>
        protected class ColumnValue
        {
            [JsonProperty("uuid")]
            public string Uuid { get; set; }

            [JsonProperty("value")]
            public string Value { get; set; }
        }

        /// <summary>
        /// Version 2 update; HandleOrganisationList turns Changes into column values in order, one
        /// per ordered field.
        /// </summary>
        protected class UpdateOperation
        {
            [JsonProperty("uuid")]
            public Guid Uuid { get; set; }

            [JsonProperty("changes")]
            public List<Change> Changes { get; set; }
        }

        /// <summary>
        /// Version 2 delete; the first value's Value names the item to remove.
        /// </summary>
        protected class DeleteOperation
        {
            [JsonProperty("uuid")]
            public Guid Uuid { get; set; }

            [JsonProperty("values")]
            public List<ColumnValue> Values { get; set; }
        }

        /// <summary>
        /// Version 2 create; Values follow field order, and the first also becomes the item Name.
        /// </summary>
        protected class CreateOperation
        {
            [JsonProperty("values")]
            public List<ColumnValue> Values { get; set; }
        }

        /// <summary>
        /// Wrapper for one version 2 operation; HandleOrganisationList applies each non-null member
        /// in create, update, delete order, so one entry can carry several.
        /// </summary>
        protected class ItemOperation
        {
            [JsonProperty("update")] 
            public UpdateOperation Update { get; set; }

            [JsonProperty("delete")]
            public DeleteOperation Delete { get; set; }

            [JsonProperty("create")] 
            public CreateOperation Create { get; set; }
        }

	    /// <summary>
	    /// Source of the project lists and of the core state holding organisation lists; the
	    /// handlers also create and commit their transactions through it.
	    /// </summary>
	    IProjectStateContainer _projectStateContainer;

        /// <summary>
        /// The base pattern captures only list_id, while the alternate project pattern also
        /// captures project_id, and HandlePatch uses that difference to pick a branch.
        /// </summary>
        public UpdateListItemsWebApi(IProjectStateContainer projectStateContainer)
            : base("/organisation_lists/(?<list_id>\\d+)/update_list_items.json")
        {
            _projectStateContainer = projectStateContainer;
            AddAlternateUriRegex("/projects/(?<project_id>\\d+)/project_lists/(?<list_id>\\d+)/update_list_items.json");
        }

        protected override WebApiResponse HandlePatch(WebApiRequest request)
		{
			// For the organisation route, project_id is expected to come out with no value, which
			// sends the request to the organisation branch below.
			var matchingParameters = GetMatchingRegexParameters (request);

			var list_id = matchingParameters ["list_id"].FirstOrDefault ().ToInt32 ();
			var project_id = matchingParameters ["project_id"].FirstOrDefault ().ToInt32 ();

            try
            {
                // Both ids are needed to take the project path, but the list is looked up by
                // list_id alone; project_id only selects this branch.
                if (project_id.HasValue && list_id.HasValue)
                {
                    // "$..item_operations" matches the property at any depth, and each child of
                    // each match becomes one operation. An array of three entries yields three
                    // operations; with no match the list is empty and the handler commits an
                    // unchanged clone.
                    var persistedUpdateListItemsRequest = new
                    {
                        ItemOperations = (
                            from item in JObject.Parse(request.Options.Body).SelectTokens("$..item_operations")
                            from child in item.Children()
                            select child.ToObject<LegacyItemOperation>()).ToList()
                    };

                    HandleProjectList(persistedUpdateListItemsRequest.ItemOperations, list_id.Value);
                }
                // Organisation list path
                else if (list_id.HasValue)
                {
                    // Find the organisation list we need to update
                    var organisationList = _projectStateContainer.CoreStateContainer.OrganisationLists[list_id.Value];

                    var coreStateContainer = _projectStateContainer.CoreStateContainer;

                    // Serialises organisation list updates on the shared core container, so one
                    // request's clone, transaction and commit don't interleave with another
                    // request using the same lock.
                    lock (coreStateContainer)
                    {
                        // Need this instance
                        organisationList?.Materialize();

                        // Version 2 lists take the uuid-keyed operation shape; every other version
                        // is parsed with the legacy shape.
                        if (organisationList.Version == 2)
                        {
                            var persistedListItemsRequest = new
                            {
                                _itemOperations = (
                                    from item in JObject.Parse(request.Options.Body).SelectTokens("$..item_operations")
                                    from child in item.Children()
                                    select child.ToObject<ItemOperation>()).ToList()
                            };

                            // Update organisation list items with new dataset
                            HandleOrganisationList(persistedListItemsRequest._itemOperations, organisationList);
                        }
                        else
                        {
                            var persistedUpdateListItemsRequest = new
                            {
                                ItemOperations = (
                                    from item in JObject.Parse(request.Options.Body).SelectTokens("$..item_operations")
                                    from child in item.Children()
                                    select child.ToObject<LegacyItemOperation>()).ToList()
                            };

                            // Update organisation list items with new dataset
                            HandleLegacyOrganisationList(persistedUpdateListItemsRequest.ItemOperations, organisationList);
                        }
                   }
				}
			} 
            catch(Exception ex) 
            {
				// Failures from parsing or from any handler end here. Handlers commit only after
				// all operations succeed, so a throw partway through discards the clone and
				// nothing is committed.
				Container.Get<IApp>().ShowMessage (new AppMessage { 
					Title = "Error Updating List" , 
					Text = "Could not update list - " + ex?.Message 
				});

				Log.Exception (ex);

				return WebApiResponse.Error("Could not update list");
			}
				
			// Also reached when list_id has no value, in which case nothing was changed.
			return new WebApiResponse () { Body = "{}" };
        }

        protected void HandleProjectList(List<LegacyItemOperation> itemOperations, int listId)
        {
            var projectionCollection = _projectStateContainer.ProjectLists[listId];

            // Operations are applied to a clone, so a failure partway leaves the stored list
            // untouched; only the committed transaction replaces it.
            var projectList = ProjectListJsonSerializer.Instance.Clone(projectionCollection);

            projectList.ThrowIfNull("Unknown Project list");

			foreach (var itemOperation in itemOperations)
			{
				switch(itemOperation.Type)
				{
					case ItemOperationType.create:
						projectList.Items.Add (new ProjectListItem
						{
							Name = itemOperation.With[0]
						});
						break;

					case ItemOperationType.update:
						// Picks the first item whose Name equals From[0]; with duplicate names,
						// only that one is renamed.
						var projectListItem = projectList.Items.Values.FirstOrDefault (item => item.Name == itemOperation.From[0]);

						projectListItem.ThrowIfNull ("Unknown Project list item");

						projectListItem.Name = itemOperation.To[0];
						break;

					case ItemOperationType.delete:
						var deleteProjectListItem = projectList.Items.Values.FirstOrDefault (item => item.Name == itemOperation.Where[0]);

						deleteProjectListItem.ThrowIfNull ("Unknown Project list item");

						projectList.Items.Remove (deleteProjectListItem);
						break;
				}
			}

			// The transaction pairs the project list collection with the edited clone; nothing is
			// stored until CommitTransaction runs as the current user.
			var unsubmittedTransaction =_projectStateContainer.CreateTransaction (TransactionType.UPDATE_PROJECT_LIST, _projectStateContainer.ProjectLists, projectList);

            var app = Container.Get<IApp>();

            _projectStateContainer.CommitTransaction (app.CurrentUser, unsubmittedTransaction);
        }
        
        protected void HandleLegacyOrganisationList (List<LegacyItemOperation> itemOperations, OrganisationList listInstance)
		{
			var container = _projectStateContainer.CoreStateContainer;

			var organisationList = OrganisationListJsonSerializer.Instance.Clone (listInstance);

			// Sorting by Order makes position i in an operation's value array map to the i-th
			// field.
			var organisationListFields = organisationList.Fields.Values.OrderBy (item => item.Order).ToList();

			organisationList.ThrowIfNull ("Unknown Organisation list");

			foreach (var itemOperation in itemOperations)
			{
				switch(itemOperation.Type)
				{
				case ItemOperationType.create:
					// Fill sets Name from With[0] again and stores every field value.
					var organisationListItem = new OrganisationListItem { Name = itemOperation.With[0] };

                        FillLegacyOrganisationListItem(organisationListFields, organisationListItem,
                            itemOperation.With);

					organisationList.Items.Add (organisationListItem);
					break;

				case ItemOperationType.update:
					var updateOrganisationListItem = organisationList.Items.Values.FirstOrDefault (item => item.Name == itemOperation.From[0]);

					updateOrganisationListItem.ThrowIfNull ("Unknown Organisation list item");

                        // To replaces all field values, including Name through To[0], so later
                        // operations in the same batch must match on the new name.
                        FillLegacyOrganisationListItem(organisationListFields, updateOrganisationListItem,
                            itemOperation.To);
					break;

				case ItemOperationType.delete:
					var deleteOrganisationListItem = organisationList.Items.Values.FirstOrDefault (item => item.Name == itemOperation.Where[0]);

					deleteOrganisationListItem.ThrowIfNull ("Unknown Organisation list item");

					organisationList.Items.Remove (deleteOrganisationListItem);
					break;
				}
			}

			var unsubmittedTransaction = container.CreateTransaction (TransactionType.UPDATE_ORGANISATION_LIST, container.OrganisationLists, organisationList);

			// check what we submitted is what we're persisting
			var updateOrganisationListTransactionHash = JsonConvert.DeserializeObject<UpdateOrganisationListTransactionHash> (unsubmittedTransaction.Submitted);

			// If, for example, two operations were received but Submitted holds one, this throws
			// before commit and the list stays as it was.
			if (updateOrganisationListTransactionHash.ItemOperations.Count != itemOperations.Count)
				throw new InvalidOperationException ("Item Operations in transaction do not match what was submitted");

			// More than one operation is only logged as a warning; the commit still goes ahead.
			if (updateOrganisationListTransactionHash.ItemOperations.Count > 1)
				Log.Warning ().Submit (new InvalidOperationException ("Multiple item operations submitted for UPDATE_ORGANISATION_LIST"));

			var app = Container.Get<IApp> ();

			container.CommitTransaction (app.CurrentUser, unsubmittedTransaction);
        }

        protected void HandleOrganisationList(List<ItemOperation> itemOperations, OrganisationList listInstance)
        {
            var container = _projectStateContainer.CoreStateContainer;

            var organisationList = OrganisationListJsonSerializer.Instance.Clone(listInstance);

            var organisationListFields = organisationList.Fields.Values.OrderBy(item => item.Order).ToList();

            organisationList.ThrowIfNull("Unknown Organisation list");

			foreach (var itemOperation in itemOperations)
			{
			    if (itemOperation.Create != null)
			    {
			        // The first column value serves as the item Name, mirroring the legacy
			        // convention of index 0.
			        var organisationListItem = new OrganisationListItem {Name = itemOperation.Create.Values[0].Value};

			        FillOrganisationListItem(organisationListFields, organisationListItem,
			            itemOperation.Create.Values);

				organisationList.Items.Add (organisationListItem);
			    }

			    if (itemOperation.Update != null)
			    {
			        // The item is located by the first change's old value, which is assumed to be
			        // the Name column's old value.
			        var updateOrganisationListItem =
			            organisationList.Items.Values.FirstOrDefault(
			                item => item.Name == itemOperation.Update.Changes[0].From);

                        updateOrganisationListItem.ThrowIfNull("Unknown Organisation list item");

                        // Changes become column values in order, so the i-th change fills the i-th
                        // ordered field whatever its uuid says.
                        var updateColumnValues =
                            itemOperation.Update.Changes.Select(change => new ColumnValue {Uuid = change.Uuid, Value=change.To}).ToList();

                        FillOrganisationListItem(organisationListFields, updateOrganisationListItem, updateColumnValues);
			    }

			    if (itemOperation.Delete != null)
			    {
			        var deleteOrganisationListItem =
			            organisationList.Items.Values.FirstOrDefault(
			                item => item.Name == itemOperation.Delete.Values[0].Value);

			        deleteOrganisationListItem.ThrowIfNull("Unknown Organisation list item");

					organisationList.Items.Remove (deleteOrganisationListItem);
			    }
			}

			// Uses the version 2 transaction type; unlike the legacy path, multiple operations
			// raise no warning here.
			var unsubmittedTransaction = container.CreateTransaction (TransactionType.UPDATE_ORGANISATION_LIST_2, container.OrganisationLists, organisationList);

			// check what we submitted is what we're persisting
			var updateOrganisationListTransactionHash = JsonConvert.DeserializeObject<UpdateOrganisationListTransactionHash> (unsubmittedTransaction.Submitted);

			if (updateOrganisationListTransactionHash.ItemOperations.Count != itemOperations.Count)
				throw new InvalidOperationException ("Item Operations in transaction do not match what was submitted");

			var app = Container.Get<IApp> ();

			container.CommitTransaction (app.CurrentUser, unsubmittedTransaction);
        }

        /// <summary>
        /// Walks the fields in Order and, for each one, sets the matching value entry from values
        /// at the same index. For example, fields Name (Order 0) and Code (Order 1) with values
        /// "Red", "R" give Name "Red" and Code "R". Values needs at least as many entries as there
        /// are fields.
        /// </summary>
        protected void FillOrganisationListItem(List<OrganisationListField> organisationListFields, OrganisationListItem listItem,
            List<ColumnValue> values)
        {
            foreach (var field in organisationListFields.Select((item, index) => new {item, index}))
            {
                var defaultField = field.item;

                // An existing entry for the field is reused, so updates overwrite in place; a
                // missing one is inserted carrying the field's Id and Uuid.
                var formField = listItem.Values.GetOrInsert (item => item.FieldId == defaultField.Id, new OrganisationListItemField
                {
					FieldId = defaultField.Id,
					Uuid = defaultField.Uuid
				});

                formField.Value = values[field.index].Value;
            }
        }

        /// <summary>
        /// Legacy counterpart of FillOrganisationListItem: the same positional fill from a string
        /// array, plus Name taken from values[0].
        /// </summary>
        protected void FillLegacyOrganisationListItem(List<OrganisationListField> organisationListFields, OrganisationListItem listItem, string[] values)
        {
            listItem.Name = values[0];

            foreach (var field in organisationListFields.Select((item, index) => new { item, index }))
            {
                var defaultField = field.item;

                var formField = listItem.Values.GetOrInsert(item => item.FieldId == defaultField.Id, new OrganisationListItemField
                {
                    FieldId = defaultField.Id,
                    Uuid = defaultField.Uuid
                });

                formField.Value = values[field.index];
            }
        }

        /// <summary>
        /// Minimal view of a transaction's Submitted JSON, with just enough shape to count the item
        /// operations it contains.
        /// </summary>
        private class UpdateOrganisationListTransactionHash
        {
            [JsonProperty("id")]
            public int Id { get; set; }

            [JsonProperty("item_operations")]
            public List<ItemOperation> ItemOperations { get; set; }

            public class ItemOperation
            {
                public string type { get; set; }
            }
        }
    }
}

/*
 * Applies one server or locally pending transaction to the in-memory entity collections and
 * returns the entities it changed. Under `_entityLock`, an accepted transaction (or a submitted
 * one when forced) is routed by type to `ApplyJsonToModel` or `ApplyJsonCollectionToModels`, with
 * some payloads reshaped first. A rejected transaction from this device has its error copied onto
 * the matching pending transactions, and some are discarded. The transaction is then recorded, the
 * changed entities get their transaction ids, and any matching optimistic local copy is swapped
 * for the server object. Pending edits on those entities are replayed by recursive forced calls,
 * and then listeners are notified.
 */
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization.Json;
using System.ComponentModel;

namespace VelteVik.Data.Storage
{
    public abstract partial class StateContainerBase : INotifyPropertyChanged, IStateContainerBase
    {
        /// <summary>
        /// Returns the entities this call created, updated or deleted. It returns null, not an
        /// empty list, when a submitted transaction arrives without `force`. Passing `force` lets a
        /// pending local transaction be applied as if it were accepted, which the replay of pending
        /// edits further down relies on.
        /// </summary>
        protected virtual List<EntityRoot> ApplyTransaction(Transaction transaction, bool force = false)
        {
            // Without `force`, a submitted transaction only awaits the server's verdict, so
            // nothing is touched and no bookkeeping is done.
            if (!force && transaction.Status == TransactionStatus.SUBMITTED) return null;

            // For these types, any lazily loaded entities in the result are dematerialized at the
            // very end, after observers have been notified.
            var remapped = transaction.TransactionType == TransactionType.UPDATE_PUBLISHED_OR_ARCHIVED_TEMPLATE
                || transaction.TransactionType == TransactionType.PUBLISH_TEMPLATE
                || transaction.TransactionType == TransactionType.DELETE_ACTION
                || transaction.TransactionType == TransactionType.DELETE_DRAWING
                || transaction.TransactionType == TransactionType.DELETE_DRAWING_ANNOTATION
                || transaction.TransactionType == TransactionType.DELETE_FORM
                || transaction.TransactionType == TransactionType.DELETE_INSPECTION
                || transaction.TransactionType == TransactionType.DELETE_MEMO
                || transaction.TransactionType == TransactionType.DELETE_ORGANISATION_LIST
                || transaction.TransactionType == TransactionType.DELETE_PROJECT_LIST
                || transaction.TransactionType == TransactionType.DELETE_PROJECT_MEMBER
                || transaction.TransactionType == TransactionType.DELETE_PROJECT_USER_PROFILE
                || transaction.TransactionType == TransactionType.DELETE_REPORT
                || transaction.TransactionType == TransactionType.DELETE_REPORTING_TABLE
                || transaction.TransactionType == TransactionType.DELETE_STANDARD_PROJECT_LIST
                || transaction.TransactionType == TransactionType.DELETE_TEMPLATE
                || transaction.TransactionType == TransactionType.DELETE_WBS_ITEM;

            // Collects every entity the switch returns; null entries are tolerated here and
            // stripped before the per-entity bookkeeping.
            var modified = new List<EntityRoot>();
            try
            {
                // The disposable opened here spans the locked work and the `Transactions`
                // property-change notification, and is tagged with the transaction id and type.
                using (Log.Verbose().Time(new { transaction.Id, transaction.TransactionType }))
                {
                    // Collection changes, the pending-transaction bookkeeping and the recursive
                    // re-apply all run under this one lock; `Monitor` is reentrant, so the nested
                    // `ApplyTransaction(item, true)` on the same thread enters again without
                    // blocking.
                    lock (_entityLock)
                    {
                        // Remembers which container the switch wrote to, so the swap step below
                        // can find the optimistic local copy in that same container; it stays null
                        // for types the switch does not handle.
                        IEntityContainer modifiedCollection = null;
                        // Only accepted transactions, or submitted ones when forced, change
                        // entities; a rejected transaction skips the switch but still goes through
                        // error handling and recording.
                        if ((force && transaction.Status == TransactionStatus.SUBMITTED)
                            || transaction.Status == TransactionStatus.ACCEPTED)
                        {
                            // Each case picks the target collection and maps `Committed` JSON into
                            // it; a true fourth argument marks a delete, and an optional lambda
                            // reshapes the JSON token before mapping. Types with no case leave
                            // `modified` empty.
                            switch (transaction.TransactionType)
                            {
                                case TransactionType.UPDATE_ORGANISATION:
                                    modifiedCollection = Organisations;
                                    // A single organisation update, never flagged as a delete.
                                    modified.Add(ApplyJsonToModel<Organisation>(transaction, transaction.Committed, Organisations));
                                    break;

                                case TransactionType.NEW_USER:
                                case TransactionType.UPDATE_USER:
                                    modifiedCollection = Users;
                                    modified.Add(ApplyJsonToModel<User>(transaction, transaction.Committed, Users));
                                    break;

                                case TransactionType.NEW_PROJECT:
                                case TransactionType.UPDATE_PROJECT:
                                    modifiedCollection = Projects;
                                    // `newOrUpdatedProject` may be null, in which case its members
                                    // get `ProjectId` 0.
                                    var newOrUpdatedProject = ApplyJsonToModel<Project>(transaction, transaction.Committed, Projects);
                                    // Members come from the project payload's `project_members`
                                    // array; non-`ProjectMember` and null results are filtered out
                                    // before the ids are set.
                                    var projectMembers = ApplyJsonCollectionToModels<ProjectMember>(transaction, transaction.Committed, "project_members", ProjectMembers).OfType<ProjectMember>().Where(item => item != null).ToList();
                                    // Each member is tied to the project just applied. With a
                                    // project id of 42 and two members, both members get
                                    // `ProjectId` 42 and `modified` gains three entities.
                                    projectMembers.ForEach(item => item.ProjectId = newOrUpdatedProject?.Id ?? 0);
                                    modified.Add(newOrUpdatedProject);
                                    modified.AddRange(projectMembers);
                                    break;

                                case TransactionType.NEW_PROJECT_MEMBER:
                                case TransactionType.UPDATE_PROJECT_MEMBER:
                                case TransactionType.DELETE_PROJECT_MEMBER:
                                    modifiedCollection = ProjectMembers;
                                    // The same case handles create, update and delete; only
                                    // `DELETE_PROJECT_MEMBER` sets the delete flag.
                                    modified.Add(ApplyJsonToModel<ProjectMember>(transaction, transaction.Committed, ProjectMembers, transaction.TransactionType == TransactionType.DELETE_PROJECT_MEMBER));
                                    break;

                                case TransactionType.NEW_TEMPLATE:
                                case TransactionType.UPDATE_TEMPLATE:
                                case TransactionType.DELETE_TEMPLATE:
                                    modifiedCollection = Templates;
                                    // Before mapping, the lambda strips the `sections`,
                                    // `cell_dependencies` and `template_reporting_fields`
                                    // properties; `FirstOrDefault` with `?.` means an absent
                                    // property is simply skipped.
                                    modified.Add(ApplyJsonToModel<Template>(transaction, transaction.Committed, Templates, transaction.TransactionType == TransactionType.DELETE_TEMPLATE, jObject =>
                                    {
                                        jObject.Children<JProperty>().FirstOrDefault(item => item.Name == "sections")?.Remove();
                                        jObject.Children<JProperty>().FirstOrDefault(item => item.Name == "cell_dependencies")?.Remove();
                                        jObject.Children<JProperty>().FirstOrDefault(item => item.Name == "template_reporting_fields")?.Remove();

                                        return jObject;
                                    }));
                                    break;

                                case TransactionType.UPDATE_PUBLISHED_OR_ARCHIVED_TEMPLATE:
                                    modifiedCollection = Templates;
                                    // Unlike the other template types, the full committed payload
                                    // is mapped here with nothing stripped.
                                    modified.Add(ApplyJsonToModel<Template>(transaction, transaction.Committed, Templates));
                                    break;

                                case TransactionType.PUBLISH_TEMPLATE:
                                    modifiedCollection = Templates;
                                    // The template sits inside a `published_template` property.
                                    // `First` throws if it is absent, and the outer catch then
                                    // logs the error and returns the list with nothing added.
                                    modified.Add(ApplyJsonToModel<Template>(transaction, transaction.Committed, Templates, false, jObject =>
                                    {
                                        return jObject.Children<JProperty>().First(item => item.Name == "published_template").Value;
                                    }));
                                    break;

                                case TransactionType.NEW_ORGANISATION_LIST:
                                case TransactionType.UPDATE_ORGANISATION_LIST:
                                case TransactionType.DELETE_ORGANISATION_LIST:
                                case TransactionType.ADD_ORGANISATION_LIST_ITEM:
                                case TransactionType.IMPORT_ORGANISATION_LIST:
                                    modifiedCollection = OrganisationLists;
                                    // The older list types use the payload as sent; only
                                    // `DELETE_ORGANISATION_LIST` marks a delete.
                                    modified.Add(ApplyJsonToModel<OrganisationList>(transaction, transaction.Committed, OrganisationLists, transaction.TransactionType == TransactionType.DELETE_ORGANISATION_LIST));
                                    break;

                                case TransactionType.CREATE_ORGANISATION_LIST:
                                case TransactionType.UPDATE_ORGANISATION_LIST_2:
                                case TransactionType.UPDATE_ORGANISATION_LIST_ITEMS:
                                case TransactionType.UPGRADE_V1_ORGANISATION_LIST:
                                case TransactionType.DELETE_ORGANISATION_LIST_2:
                                    modifiedCollection = OrganisationLists;
                                    // The newer list types send different key names, so the lambda
                                    // renames them to the ones the mapping uses before applying;
                                    // only `DELETE_ORGANISATION_LIST_2` marks a delete.
                                    modified.Add(ApplyJsonToModel<OrganisationList>(transaction, transaction.Committed, OrganisationLists, transaction.TransactionType == TransactionType.DELETE_ORGANISATION_LIST_2, jObject =>
                                    {
                                        // Each rename follows the same pattern: a deep clone is
                                        // attached under the new key, then the old `JProperty`
                                        // (the token's `Parent`) is removed so only the new name
                                        // remains.
                                        var lockedToken = jObject["locked"];
                                        if (lockedToken != null)
                                        {
                                            jObject["list_locked"] = lockedToken.DeepClone();
                                            lockedToken.Parent.Remove();
                                        }

                                        // Items are renamed in place first, so the array copied to
                                        // `organisation_list_items` afterwards already carries the
                                        // renamed per-item keys.
                                        var itemsToken = jObject["items"];
                                        if (itemsToken != null)
                                        {
                                            foreach (var item in itemsToken)
                                            {
                                                // Within each item, `values` becomes
                                                // `organisation_list_item_field_values`.
                                                var valuesToken = item["values"];
                                                if (valuesToken != null)
                                                {
                                                    item["organisation_list_item_field_values"] = valuesToken.DeepClone();
                                                    valuesToken.Parent.Remove();
                                                }
                                            }

                                            jObject["organisation_list_items"] = itemsToken.DeepClone();
                                            itemsToken.Parent.Remove();
                                        }

                                        // As with items, every column is rewritten before the
                                        // array is copied to `organisation_list_fields`.
                                        var columnsToken = jObject["column_definitions"];
                                        if (columnsToken != null)
                                        {
                                            foreach (var item in columnsToken)
                                            {
                                                // Each column is rewritten like this:
                                                // {"name":"Status","column_type":"text","editable":true}
                                                // becomes
                                                // {"display_name":"Status","field_type":"text","read_only":false}.
                                                var nameToken = item["name"];
                                                if (nameToken != null)
                                                {
                                                    item["display_name"] = nameToken.DeepClone();
                                                    nameToken.Parent.Remove();
                                                }

                                                var typeToken = item["column_type"];
                                                if (typeToken != null)
                                                {
                                                    item["field_type"] = typeToken.DeepClone();
                                                    typeToken.Parent.Remove();
                                                }

                                                var editableToken = item["editable"];
                                                if (editableToken != null)
                                                {
                                                    // The meaning is inverted rather than renamed:
                                                    // `editable` true gives `read_only` false, and the
                                                    // reverse.
                                                    item["read_only"] = !item.Value<bool>("editable");
                                                    editableToken.Parent.Remove();
                                                }
                                            }

                                            jObject["organisation_list_fields"] = columnsToken.DeepClone();
                                            columnsToken.Parent.Remove();
                                        }

                                        return jObject;
                                    }));
                                    break;

                                case TransactionType.NEW_PROJECT_LIST:
                                case TransactionType.UPDATE_PROJECT_LIST:
                                case TransactionType.DELETE_PROJECT_LIST:
                                case TransactionType.ADD_PROJECT_LIST_ITEM:
                                    modifiedCollection = ProjectLists;
                                    // Project lists follow the plain pattern; only
                                    // `DELETE_PROJECT_LIST` marks a delete.
                                    modified.Add(ApplyJsonToModel<ProjectList>(transaction, transaction.Committed, ProjectLists, transaction.TransactionType == TransactionType.DELETE_PROJECT_LIST));
                                    break;

                                case TransactionType.NEW_STANDARD_PROJECT_LIST:
                                case TransactionType.UPDATE_STANDARD_PROJECT_LIST:
                                case TransactionType.DELETE_STANDARD_PROJECT_LIST:
                                    modifiedCollection = StandardProjectLists;
                                    // Standard project lists follow the plain pattern, with their
                                    // own delete type.
                                    modified.Add(ApplyJsonToModel<StandardProjectList>(transaction, transaction.Committed, StandardProjectLists, transaction.TransactionType == TransactionType.DELETE_STANDARD_PROJECT_LIST));
                                    break;

                                case TransactionType.NEW_FORM:
                                case TransactionType.UPDATE_FORM:
                                case TransactionType.DELETE_FORM:
                                    modifiedCollection = Forms;
                                    // Forms follow the plain pattern; only `DELETE_FORM` marks a
                                    // delete.
                                    modified.Add(ApplyJsonToModel<Form>(transaction, transaction.Committed, Forms, transaction.TransactionType == TransactionType.DELETE_FORM));
                                    break;

                                case TransactionType.NEW_ACTION:
                                case TransactionType.UPDATE_ACTION:
                                case TransactionType.DELETE_ACTION:
                                    modifiedCollection = Actions;
                                    // Action transactions are stored in `Actions` as `ApeAction`
                                    // models.
                                    modified.Add(ApplyJsonToModel<ApeAction>(transaction, transaction.Committed, Actions, transaction.TransactionType == TransactionType.DELETE_ACTION));
                                    break;

                                case TransactionType.NEW_DRAWING:
                                case TransactionType.UPDATE_DRAWING:
                                case TransactionType.DELETE_DRAWING:
                                    modifiedCollection = Drawings;
                                    // The main drawing is applied first; then any drawings in
                                    // `other_updated_drawings` are applied to the same collection,
                                    // and all of them are returned.
                                    modified.Add(ApplyJsonToModel<Drawing>(transaction, transaction.Committed, Drawings, transaction.TransactionType == TransactionType.DELETE_DRAWING));
                                    modified.AddRange(ApplyJsonCollectionToModels<Drawing>(transaction, transaction.Committed, "other_updated_drawings", Drawings));
                                    break;

                                case TransactionType.IMPORT_DRAWINGS:
                                    modifiedCollection = Drawings;
                                    // An import has no single top-level drawing, only the
                                    // `drawings` array, so only collection results are added.
                                    modified.AddRange(ApplyJsonCollectionToModels<Drawing>(transaction, transaction.Committed, "drawings", Drawings));
                                    break;

                                case TransactionType.NEW_USER_DRAWING_EVENT:
                                    modifiedCollection = UserDrawingEvents;
                                    // After the event is stored, each drawing it references gets a
                                    // new `ApplyVersion`. `IfDefined` means an event whose
                                    // `DrawingId` is not in `Drawings` changes nothing.
                                    modified.Add(ApplyJsonToModel<UserDrawingEvent>(transaction, transaction.Committed, UserDrawingEvents));

                                    // forces caches to be updated with the new apply version
                                    modified.OfType<UserDrawingEvent>().ToList().ForEach(item => Drawings.GetById(item.DrawingId).IfDefined(drawing => drawing.ApplyVersion = Guid.NewGuid()));
                                    break;

                                case TransactionType.NEW_COMPANY:
                                case TransactionType.UPDATE_COMPANY:
                                    modifiedCollection = Companies;
                                    // Companies are created or updated through the plain pattern,
                                    // never deleted here.
                                    modified.Add(ApplyJsonToModel<Company>(transaction, transaction.Committed, Companies));
                                    break;

                                case TransactionType.NEW_MEMO:
                                case TransactionType.UPDATE_MEMO:
                                case TransactionType.RESPOND_TO_RFI:
                                case TransactionType.DELETE_MEMO:
                                    modifiedCollection = Memos;
                                    // `RESPOND_TO_RFI` is treated as an ordinary memo update; only
                                    // `DELETE_MEMO` marks a delete.
                                    modified.Add(ApplyJsonToModel<Memo>(transaction, transaction.Committed, Memos, transaction.TransactionType == TransactionType.DELETE_MEMO));
                                    break;

                                case TransactionType.SEND_MEMO:
                                    modifiedCollection = Memos;
                                    modified.Add(ApplyJsonToModel<Memo>(transaction, transaction.Committed, Memos, false, jObject =>
                                    {
                                        // The memo sits under either `memo` or `site_memo`; if
                                        // neither exists, the lambda returns null for the mapping
                                        // step.
                                        return jObject.Children<JProperty>().FirstOrDefault(item => item.Name == "memo" || item.Name == "site_memo")?.Value;
                                    }));
                                    break;

                                case TransactionType.NEW_REPORT:
                                case TransactionType.UPDATE_REPORT:
                                case TransactionType.DELETE_REPORT:
                                    modifiedCollection = PunchLists;
                                    // Report transactions are stored in the `PunchLists`
                                    // collection as `PunchList` models.
                                    modified.Add(ApplyJsonToModel<PunchList>(transaction, transaction.Committed, PunchLists, transaction.TransactionType == TransactionType.DELETE_REPORT));
                                    break;

                                case TransactionType.REPORT_GENERATED:
                                    modifiedCollection = PunchLists;
                                    modified.Add(ApplyJsonToModel<PunchList>(transaction, transaction.Committed, PunchLists, false, jToken =>
                                    {
                                        // Copies `report_id` over `id`, so the payload is mapped
                                        // under the report's id. If `report_id` is missing,
                                        // `DeepClone` on null throws, and the outer catch handles
                                        // it.
                                        jToken["id"] = jToken["report_id"].DeepClone();

                                        return jToken;
                                    }));
                                    break;

                                case TransactionType.SEND_REPORT:
                                    modifiedCollection = PunchLists;
                                    modified.Add(ApplyJsonToModel<PunchList>(transaction, transaction.Committed, PunchLists, false, jObject =>
                                    {
                                        // Sending a report wraps it in a `report` property;
                                        // `First` throws if it is absent.
                                        return jObject.Children<JProperty>().First(item => item.Name == "report").Value;
                                    }));
                                    break;

                                case TransactionType.NEW_WBS_ITEM:
                                case TransactionType.UPDATE_WBS_ITEM:
                                case TransactionType.DELETE_WBS_ITEM:
                                    modifiedCollection = WorkBreakdownStructureItems;
                                    // Work breakdown structure items follow the plain pattern;
                                    // only `DELETE_WBS_ITEM` marks a delete.
                                    modified.Add(ApplyJsonToModel<WorkBreakdownStructureItem>(transaction, transaction.Committed, WorkBreakdownStructureItems, transaction.TransactionType == TransactionType.DELETE_WBS_ITEM));
                                    break;

                                case TransactionType.WBS_IMPORT:
                                    modifiedCollection = WorkBreakdownStructureItems;
                                    // An import applies every entry of `wbs_items` and returns
                                    // them all.
                                    modified.AddRange(ApplyJsonCollectionToModels<WorkBreakdownStructureItem>(transaction, transaction.Committed, "wbs_items", WorkBreakdownStructureItems));
                                    break;

                                case TransactionType.CREATE_DEFAULT_USER_PROFILE:
                                case TransactionType.UPDATE_DEFAULT_USER_PROFILE:
                                    modifiedCollection = DefaultUserProfiles;
                                    // Default user profiles are only created or updated here.
                                    modified.Add(ApplyJsonToModel<DefaultUserProfile>(transaction, transaction.Committed, DefaultUserProfiles));
                                    break;

                                case TransactionType.CREATE_PROJECT_USER_PROFILE:
                                case TransactionType.UPDATE_PROJECT_USER_PROFILE:
                                    modifiedCollection = ProjectUserProfiles;
                                    // Creating and updating a project user profile share the plain
                                    // pattern.
                                    modified.Add(ApplyJsonToModel<ProjectUserProfile>(transaction, transaction.Committed, ProjectUserProfiles));
                                    break;

                                case TransactionType.DELETE_PROJECT_USER_PROFILE:
                                    modifiedCollection = ProjectUserProfiles;
                                    // A delete always sets the flag, and the profile to delete is
                                    // unwrapped from the `deleted` property.
                                    modified.Add(ApplyJsonToModel<ProjectUserProfile>(transaction, transaction.Committed, ProjectUserProfiles, true, jObject =>
                                    {
                                        return jObject.Children<JProperty>().First(item => item.Name == "deleted").Value;
                                    }));
                                    break;

                                case TransactionType.NEW_DRAWING_ANNOTATION:
                                case TransactionType.UPDATE_DRAWING_ANNOTATION:
                                case TransactionType.DELETE_DRAWING_ANNOTATION:
                                    modifiedCollection = DrawingAnnotations;
                                    // Annotations follow the plain pattern; only
                                    // `DELETE_DRAWING_ANNOTATION` marks a delete.
                                    modified.Add(ApplyJsonToModel<DrawingAnnotation>(transaction, transaction.Committed, DrawingAnnotations, transaction.TransactionType == TransactionType.DELETE_DRAWING_ANNOTATION));
                                    break;

                                case TransactionType.CREATE_APPROVER_TYPE:
                                case TransactionType.UPDATE_APPROVER_TYPE:
                                case TransactionType.DELETE_APPROVER_TYPE:
                                    modifiedCollection = ApproverTypes;
                                    // Approver types follow the plain pattern with their own
                                    // delete type.
                                    modified.Add(ApplyJsonToModel<ApproverType>(transaction, transaction.Committed, ApproverTypes, transaction.TransactionType == TransactionType.DELETE_APPROVER_TYPE));
                                    break;
                                
                                case TransactionType.CREATE_CUSTOM_FILTER_LABEL:
                                case TransactionType.UPDATE_CUSTOM_FILTER_LABEL:
                                case TransactionType.DELETE_CUSTOM_FILTER_LABEL:
                                    modifiedCollection = CustomFilterLabels;
                                    // Custom filter labels follow the plain pattern with their own
                                    // delete type.
                                    modified.Add(ApplyJsonToModel<CustomFilterLabel>(transaction, transaction.Committed, CustomFilterLabels, transaction.TransactionType == TransactionType.DELETE_CUSTOM_FILTER_LABEL));
                                    break;
                            }
                        }

                        // resolve an unsubmitted transaction error by re-applying the transaction to the server state
                        if (transaction.Status == TransactionStatus.REJECTED
                            && UnsubmittedTransactions.ContainsKey(transaction.SubmitterTransactionId)
                            && DeviceId == transaction.SubmittedFromDevice)
                        {
                            // Reached only for a rejected transaction sent from this device whose
                            // pending copy is still tracked. Codes not listed here, including 1001
                            // and 1004, keep `Unknown`.
                            var errorStatus = ErrorResponse.Unknown;
                            switch (transaction.ErrorCode)
                            {
                                case 409: // Entity update conflict
                                    errorStatus = ErrorResponse.Conflict;
                                    break;

                                case 422: // Table validation failed
                                    // A null message becomes empty, so the checks below never see
                                    // null. The first two checks are case-sensitive, and the third
                                    // lowercases the message first: a 422 with "Nothing To Update"
                                    // gives `NothingToUpdate`. Any other 422 message stays
                                    // `Unknown`.
                                    var message = transaction.ErrorMessage ?? String.Empty;
                                    if (message.Contains("Couldn't find BaseForm"))
                                    {
                                        errorStatus = ErrorResponse.DeletedFromServer;
                                    }
                                    else if (message.Contains("Not permitted"))
                                    {
                                        errorStatus = ErrorResponse.NotPermitted;
                                    }
                                    else if (message.ToLowerInvariant().Contains("nothing to update"))
                                    {
                                        errorStatus = ErrorResponse.NothingToUpdate;
                                    }
                                    break;

                                case 1003: // Child entity references active (warn user or delete had pending create on server)
                                    errorStatus = ErrorResponse.ActiveReferences;
                                    break;

                                case 1004: // Undelete failed (entity moved on server or is still referenced)
                                    break;
                            }
                            // The error reaches the rejected pending transaction and every pending
                            // one that lists it as a predecessor. If T2 lists T1 and T1 is
                            // rejected with 409, both T1 and T2 get `Conflict` and T1's code,
                            // message and info.
                            var unsubScenarios = UnsubmittedTransactions.Values.Where(item => item.SubmitterTransactionId == transaction.SubmitterTransactionId || item.PreviousUnsubmittedTransactionIds.Contains(transaction.SubmitterTransactionId)).ToList();
                            unsubScenarios.ForEach(item => item.ErrorResponse = errorStatus);
                            unsubScenarios.ForEach(item => item.ErrorCode = transaction.ErrorCode);
                            unsubScenarios.ForEach(item => item.ErrorMessage = transaction.ErrorMessage);
                            unsubScenarios.ForEach(item => item.ErrorInfo = transaction.ErrorInfo);

                            // Takes the first affected transaction whose lookup yields a non-null
                            // entity in `Item2`; if none does, no entity is changed and none of
                            // the recovery below runs.
                            var targetEntity = unsubScenarios.Select(item => TryFindEntityForTransaction(item)).FirstOrDefault(item => item?.Item2 != null);
                            if (targetEntity != null)
                            {
                                // The entity's `ApplyVersion` is renewed for every outcome before
                                // any of the specific branches run.
                                targetEntity.Item2.ApplyVersion = Guid.NewGuid();

                                // Code 1001 is handled by transaction type: a rejected new company
                                // is marked deleted locally, and a rejected company update is
                                // discarded.
                                if (transaction.ErrorCode == 1001) {
                                    // Unique constraint violation
                                    if (transaction.TransactionType == TransactionType.NEW_COMPANY)
                                    {
                                        // this blocks creating new users inside the company, revert on unique constraint does not resolve to the same company
                                        // seems like a new company with a new userbase is splitting / forking but its really a conflict ...
                                        targetEntity.Item2.IsDeleted = true;
                                    }
                                    else if (transaction.TransactionType == TransactionType.UPDATE_COMPANY)
                                    {
                                        Company currentCompany, targetCompany;
                                        // Both company versions are read before the discard, so
                                        // the notification can name the old and new company names.
                                        HandleSyncConflictGetVersions(targetEntity.Item2 as Company, out currentCompany, out targetCompany);

                                        // The entity from `Item2` and its collection from `Item1`
                                        // go to the discard handler.
                                        HandleSyncConflictWithDiscard(null, targetEntity.Item1, targetEntity.Item2);

                                        // Runs after the discard, using the versions captured just
                                        // before it.
                                        App.Notify($"There was an issue updating company '{targetCompany.Name}' to '{currentCompany.Name}'.");
                                    }
                                }
                                else if (errorStatus == ErrorResponse.NothingToUpdate) {
                                    // Discard
                                    HandleSyncConflictWithDiscard(null, targetEntity.Item1, targetEntity.Item2);
                                }
                                else if (transaction.TransactionType == TransactionType.UPDATE_ORGANISATION_LIST
                                    || transaction.TransactionType == TransactionType.UPDATE_PROJECT_LIST
                                    || transaction.TransactionType == TransactionType.UPDATE_ORGANISATION_LIST_ITEMS)
                                {
                                    // Rejected updates to these list types are always discarded,
                                    // whatever the error code.
                                    HandleSyncConflictWithDiscard(null, targetEntity.Item1, targetEntity.Item2);
                                }
                            }
                        }

                        // Pending local transactions are kept in `UnsubmittedTransactions` by
                        // submitter id, and a copy already stored under that id is never replaced.
                        // Server transactions are recorded in `Transactions` by `Id`, and a repeat
                        // `Id` overwrites its entry.
                        var unsubmittedTransaction = transaction as UnsubmittedTransaction;
                        if (unsubmittedTransaction != null)
                        {
                            if (!UnsubmittedTransactions.ContainsKey(transaction.SubmitterTransactionId))
                            {
                                UnsubmittedTransactions[transaction.SubmitterTransactionId] = unsubmittedTransaction;
                            }
                        }
                        else
                        {
                            Transactions[transaction.Id] = new DbTransaction(transaction);
                        }

                        // Nulls are stripped here, so the loop and observers see only real
                        // entities. If an exception was thrown before this point, the returned
                        // list can still hold nulls.
                        modified.RemoveAll(item => item == null);
                        foreach (var modifiedEntity in modified)
                        {
                            if (unsubmittedTransaction != null)
                            {
                                // For a pending transaction, the entity keeps only the pending ids
                                // this transaction builds on, then gains its own id once. With
                                // [A,B,C] held and previous [A,B], the list becomes [A,B,D].
                                modifiedEntity.UnsubmittedTransactionIds.RemoveAll(item => !unsubmittedTransaction.PreviousUnsubmittedTransactionIds.Contains(item));
                                if (!modifiedEntity.UnsubmittedTransactionIds.Contains(unsubmittedTransaction.SubmitterTransactionId))
                                {
                                    modifiedEntity.UnsubmittedTransactionIds.Add(unsubmittedTransaction.SubmitterTransactionId);
                                }
                                
                                // A pending transaction that carries a 1001 error leaves its
                                // entity marked deleted.
                                if (transaction.ErrorCode == 1001) {
                                    modifiedEntity.IsDeleted = true;
                                }
                            }
                            else
                            {
                                // For a server transaction, the id is recorded on the entity.
                                // Afterwards, every still-pending transaction listed on the entity
                                // is cloned, remapped and re-applied with `force`, so pending
                                // local edits are layered again on top of the server state.
                                modifiedEntity.TransactionIds.Add(transaction.Id);
                                // When a server transaction confirms this device's own pending
                                // transaction that has no recorded error, the pending entry is
                                // removed and the local optimistic copy is reconciled.
                                if (UnsubmittedTransactions.ContainsKey(transaction.SubmitterTransactionId) && DeviceId == transaction.SubmittedFromDevice && UnsubmittedTransactions[transaction.SubmitterTransactionId].ErrorResponse == ErrorResponse.None)
                                {
                                    UnsubmittedTransaction removedUnsubmittedTransaction;
                                    UnsubmittedTransactions.TryRemove(transaction.SubmitterTransactionId, out removedUnsubmittedTransaction);

                                    if (modifiedCollection != null)
                                    {
                                        // Finds the item in the same container that still carries
                                        // the submitter id, which is the object created
                                        // optimistically for the pending transaction.
                                        var itemWithUnsubmittedKey = modifiedCollection.Find(item => ((EntityRoot)(object)item).UnsubmittedTransactionIds.Contains(transaction.SubmitterTransactionId)) as EntityRoot;
                                        if (itemWithUnsubmittedKey != null)
                                        {
                                            // The confirmed id is removed before the copy below,
                                            // so it is not carried over to the server object.
                                            itemWithUnsubmittedKey.UnsubmittedTransactionIds.Remove(transaction.SubmitterTransactionId);

                                            // When the server produced a different object, the
                                            // local copy is removed from the collection. The
                                            // server object inherits its remaining pending ids,
                                            // its `Id` as `UnsubmittedId`, and its `Guid`, and the
                                            // local copy also records the confirming transaction
                                            // id.
                                            if (itemWithUnsubmittedKey != modifiedEntity)
                                            {
                                                if (!itemWithUnsubmittedKey.TransactionIds.Contains(transaction.Id))
                                                {
                                                    itemWithUnsubmittedKey.TransactionIds.Add(transaction.Id);
                                                }
                                                modifiedCollection.Remove(itemWithUnsubmittedKey); // swap existing object with new vector version object

                                                modifiedEntity.UnsubmittedTransactionIds.AddRange(itemWithUnsubmittedKey.UnsubmittedTransactionIds);

                                                modifiedEntity.UnsubmittedId = itemWithUnsubmittedKey.Id;
                                                modifiedEntity.Guid = itemWithUnsubmittedKey.Guid;
                                            }
                                        }
                                    }
                                }

                                // in cases where a previous UnsubmittedTransaction is rejected out from ordinary order, it is possible
                                // that subsequent UnsubmittedTransactions apply to a FormVersion's Json model immediately (eg.
                                // FormViewModelStateMachine)
                                UnsubmittedTransactions.Values.Where(item => modifiedEntity.UnsubmittedTransactionIds.Contains(item.SubmitterTransactionId)).Select(item => item.Clone()).ToList().ForEach(item =>
                                {
                                    // map transactions to respect changed (via swapping drawings for lower revision numbers, updating ids?)
                                    RemapUnsubmittedTransaction(item);

                                    // apply online response immediately using pending state for unsubbed edits
                                    ApplyTransaction(item, true);
                                });
                            }

                            // respond to/update based on previous item
                            if (modifiedEntity is IHandleTransactionApplied)
                            {
                                (modifiedEntity as IHandleTransactionApplied).TransactionApplied(this);
                            }
                        }
                    }
                    // Raised once per call after the lock is released; each recursive replay
                    // raises its own notification.
                    OnPropertyChanged("Transactions");
                }

                // Rejected transactions change no entities through the switch, so neither the
                // event nor the observers are told about them.
                if (transaction.Status != TransactionStatus.REJECTED)
                {
                    ApplyingTransaction?.Invoke(this, transaction);

                    // Observers receive the transaction together with the null-free list of
                    // changed entities.
                    NotifyTransactionObservers(transaction, modified);
                }

                if (remapped && modified != null)
                {
                    // For the types flagged at the start, lazily loaded entities in the result are
                    // dematerialized only after observers have seen them.
                    modified.OfType<ILazyEntityRoot>()?.ToList()?.ForEach(item => item.Dematerialize());
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged with the transaction's id, type and status and then
                // swallowed, so callers still get whatever `modified` held when the throw
                // happened.
                Log.Exception(exception, new { transaction.Id, transaction.TransactionType, transaction.Status });
            }
            // This is null only on the early return; otherwise it is a list, which can be empty.
            return modified;
        }
    }
}

/*
 * Builds the menu of operations a client may offer for one item in the forms, actions, memos,
 * drawings or reports register. The menu is a JSON tree whose entries point back at the execute
 * endpoint. The item is looked up by id, falling back to its unsubmitted id for negative ids, and
 * is then selected. An item with a sync error response gets only a "Sync Conflict" submenu of the
 * four conflict-resolution commands, headed by the error message. Otherwise quick-access commands
 * sit at the top level and the rest go under an "Actions" submenu.
 */
using LorneRo.Shared.ViewModel;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System.Linq;

namespace LorneRo.Shared.WebApi
{
    public class RegisterItemOperationsWebApi<TEntity, TViewModel> : WebApiBase 
        where TEntity : EntityRoot
        where TViewModel : ProjectItemViewModelBase<TEntity>
    {
        private ProjectItemsViewModelBase<TEntity, TViewModel> _projectItemsViewModelBase;

        public RegisterItemOperationsWebApi(ProjectItemsViewModelBase<TEntity, TViewModel> projectItemsViewModelBase)
            : base(@"/(?<register>forms|actions|memos|drawings|reports)/(?<itemid>-{0,1}\d+)/available_operations")
        {
            _projectItemsViewModelBase = projectItemsViewModelBase;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var query = GetMatchingRegex(request);
            var itemid = int.Parse(query.Groups["itemid"].Value);
            var registerName = query.Groups["register"].Value;

            var resultBeforeUnsubmittedId = _projectItemsViewModelBase.Items.FirstOrDefault(item => item.TemplatedItem.Id == itemid);
            // For a reference-type view model default is null, so this means "not found"; the
            // fallback runs only for negative ids, e.g. -3 with no item of Id -3 matches an item
            // whose UnsubmittedId is -3.
            if (resultBeforeUnsubmittedId == default(TViewModel) && itemid < 0)
            {
                // We sent an unsubmitted id above to obtain the item
                resultBeforeUnsubmittedId = _projectItemsViewModelBase.Items.FirstOrDefault(item => item.TemplatedItem.UnsubmittedId == itemid);
            }

            if (resultBeforeUnsubmittedId != null)
            {
                // The item is selected before its commands are queried, the same order the execute
                // endpoint follows before running a command.
                _projectItemsViewModelBase.Select(resultBeforeUnsubmittedId);

                List<ActionEntry> keyAccessMenu = new List<ActionEntry>();
                List<ActionEntry> listMenu = new List<ActionEntry>();

                if (resultBeforeUnsubmittedId.HasErrorResponse)
                {
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "SyncConflictRetry", listMenu, WebApiRequestMethod.Patch, isDestructive: true);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "SyncConflictOverwrite", listMenu, WebApiRequestMethod.Patch, isDestructive: true);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "SyncConflictDuplicate", listMenu, WebApiRequestMethod.Patch, isDestructive: false);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "SyncConflictDiscard", listMenu, WebApiRequestMethod.Patch, isDestructive: true);
              
                    // The header entry has only a name and no uri, so it acts as a label; the
                    // submenu is added only if at least one conflict command was available, never
                    // as an empty menu.
                    if (listMenu.Count > 0)
                    {
                        listMenu.Insert(0, new ActionEntry() { name = resultBeforeUnsubmittedId.ErrorResponseMessage });
                        keyAccessMenu.Add(new ActionEntry() { name = "Sync Conflict", items = listMenu, is_destructive = true });
                    }
                }
                else
                {
                    // These five go straight into the top-level list, and the order of the calls
                    // fixes the order of entries in the JSON.
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "GetPdf", keyAccessMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "ViewPdf", keyAccessMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "Download", keyAccessMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "View", keyAccessMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "Details", keyAccessMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "Delete", listMenu, WebApiRequestMethod.Patch, isDestructive: true);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "Edit", listMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "Send", listMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "Resend", listMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "Duplicate", listMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "Close", listMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "MarkOpen", listMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "MarkReady", listMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "MarkDisputed", listMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "MarkDeferred", listMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "MarkCompleted", listMenu, WebApiRequestMethod.Patch);
                    AddCommandAsActionEntry(resultBeforeUnsubmittedId, "RemoveDownload", listMenu, WebApiRequestMethod.Patch);

                    // are there any items to go into the item menu
                    if (listMenu.Count > 0)
                    {
                        // The "Actions" submenu is appended after the top-level commands, so it is
                        // always the last entry when present.
                        keyAccessMenu.Add(new ActionEntry() { name = "Actions", items = listMenu });
                    }
                }

                // With no available commands the body is an empty JSON array.
                return new WebApiResponse()
                {
                    Body = keyAccessMenu.AsJson(false)
                };
            }

            return WebApiResponse.Empty;
        }

        private void AddCommandAsActionEntry(TViewModel viewModel, string commandName, List<ActionEntry> container, WebApiRequestMethod method = WebApiRequestMethod.Get, bool isDestructive = false)
        {
            // Commands missing from the dictionary, or not of type DelegateCommand, are left out
            // entirely.
            if (viewModel.Commands.ContainsKey(commandName) && viewModel.Commands[commandName] is DelegateCommand delegateCommand)
            {
                if (delegateCommand.CanExecute(null))
                {
                    container.Add(new ActionEntry()
                    {
                        name = delegateCommand.Label ?? commandName,
                        uri = string.Format("/execute/{0}/{1}", viewModel.TemplatedItem.Id, commandName),
                        method = method,
                        is_destructive = isDestructive
                    });
                }
                else
                {
                    // A disabled async command that is running shows as an entry without a uri,
                    // labelled by IsExecutingLabel, else Label, else the command name.
                    if (delegateCommand.IsAsync && delegateCommand.IsExecuting)
                    {
                        container.Add(new ActionEntry()
                        {
                            name = delegateCommand.IsExecutingLabel ?? delegateCommand.Label ?? commandName
                        });
                    }
                }
            }
        }

        /// <summary>
        /// The property names are lowercase because they serialise directly as the JSON keys the
        /// client reads.
        /// </summary>
        private class ActionEntry
        {
            public string name { get; set; }
            public string uri { get; set; }
            /// <summary>
            /// The method is written as its enum name rather than its number.
            /// </summary>
            [JsonConverter(typeof(StringEnumConverter))]
            public WebApiRequestMethod method { get; set; }
            public List<ActionEntry> items { get; set; }
            public bool is_destructive { get; set; }
        }
    }
}

using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;

using VelteVik.Common;

namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// A section field for an Organisation List
    /// </summary>
    public class OrganisationListSectionField : EditableListSectionField<OrganisationList, OrganisationListItem>, ITransactionObserver
    {
        /// <summary>
        /// Determines if this is a multiselect list
        /// </summary>
        protected override bool IsMultiSelect
        {
            // False when Field is null; only CT_ORG_LIST_MULTI is multi-select.
            get { return Field?.ControlType == TemplateSectionFieldBase.ControlTypes.CT_ORG_LIST_MULTI; }
        }

        /// <summary>
        /// Signifies if the organisation list is missing
        /// </summary>
        public bool OrgListIsMissing 
        {
            // True until EnsureList finds the list, and true again after a transaction observer
            // clears _listEntity.
            get { return (_listEntity == null); }
        }

        /// <summary>
        /// The State Container that will have the List
        /// </summary>
        protected override IStateContainerBase ListStateContainer => ProjectStateContainer.CoreStateContainer;

        /// <summary>
        /// Implementation to do additional SectionField work for Organisation List
        /// </summary>
        /// <param name="value">The Comma delimited value to Set</param>
        protected override void SetTypedValue(string value)
        {
            // The base sets the comma-delimited value first, then the project list value is
            // cleared.
            base.SetTypedValue(value);

            // Make sure the ProjectList is not selected
            FormField.JsonValue = null;
        }

        /// <summary>
        /// Retrieve the List if we do not already have it
        /// </summary>
        protected override void EnsureList()
        {
            // A lookup happens only when nothing is held, that is on first use or after the
            // observer has cleared the entity.
            if (_listEntity == null)
            {
                // People Lists load all items, the other lists will load all items if they are newly updated
                if (Field?.ControlType == TemplateSectionFieldBase.ControlTypes.PeopleList)
                {
                    _listEntity = ProjectStateContainer.CoreStateContainer.GetPeopleList();
                }
                else
                {
                    // 0 is passed when the field has no OrganisationListId.
                    _listEntity = ProjectStateContainer.CoreStateContainer.OrganisationLists.GetById(Field.OrganisationListId ?? 0);
                }

                // Download the List if we have it
                if (_listEntity != null)
                {
                    _listEntity.Materialize();
                    // Filters are never editable; otherwise the list's Locked flag decides.
                    IsEditable = (!IsForFilter) && (!_listEntity.Locked);
                }
            }

            // Get additional information if we have no Items, proabbly the list is Locked
            if ((_listEntity != null) && (_listEntity?.Items?.Count == 0))
            {
                _listEntity.Materialize();
            }
        }

        /// <summary>
        /// Make a Clone of the List so we can modify it
        /// </summary>
        /// <returns>the cloned List</returns>
        protected override OrganisationList CopyList()
        {
            // Edits are made on this copy, so _listEntity is left unchanged while the user
            // modifies the list.
            return OrganisationListJsonSerializer.Instance.Clone(_listEntity);
        }

        /// <summary>
        /// Create the Update Transaction
        /// </summary>
        /// <param name="modifiedList">The modified list</param>
        /// <returns>The Transaction creater</returns>
        protected override UnsubmittedTransaction CreateUpdateTransaction(OrganisationList modifiedList)
        {
            // The newer ones handle the List 
            if (modifiedList.Version >= 2)
            {
                // Version 2 and above use the _2 transaction type; any lower version, including 0,
                // uses the older type.
                return ListStateContainer.CreateTransaction(VelteVik.Data.Api.TransactionType.UPDATE_ORGANISATION_LIST_2, ListStateContainer.OrganisationLists, modifiedList);
            }

            return ListStateContainer.CreateTransaction(VelteVik.Data.Api.TransactionType.UPDATE_ORGANISATION_LIST, ListStateContainer.OrganisationLists, modifiedList);
        }

        /// <summary>
        /// Create the SectionFieldOptions to select our List
        /// </summary>
        /// <returns></returns>
        protected override SectionFieldOptions CreateOptions()
        {
            // Make sure we have the List
            EnsureList();

            // And watch for updates
            ListStateContainer.RegisterTransactionObserver(this);

            // Get our IDs that are selected
            var ids = FormField.Value.SplitAndTrim(',');

            // Retrieve our Items
            List<SectionFieldOption> items = new List<SectionFieldOption>();
            if (_listEntity != null)
            {
                // Option ids are the item ids as strings. Options are ordered by title, then
                // subtitle.
                items = _listEntity.Items.Values.Select(item => new SectionFieldOption
                {
                    Id = item.Id.ToString(),
                    Text = ItemTitle(item),
                    Subtitle = ItemSubtitle(item)
                }).OrderBy(item => item.Text).ThenBy(item => item.Subtitle).ToList();
            }

            // And create them
            return new SectionFieldOptions(this)
            {
                DisplayName = _listEntity?.Name,
                MultiSelect = IsMultiSelect
            }
            .SetOptions(items, withIdSelections: ids);
        }

        /// <summary>
        /// Create the Title for a Simple Filter selection
        /// </summary>
        /// <param name="item">The Value</param>
        /// <returns>The Title</returns>
        protected string ItemTitle(OrganisationListItem item)
        {
            // Grab Title components
            var values = _listEntity.TitleFields?.Select(uuid => item.Values.Values.Where(value => value.Uuid == uuid).SingleOrDefault()?.Value)
                                                .Where(value => value != null);

            // Now generate the text to show
            if ((values == null) || (values.Count() <= 0))
            {
                return item.Name;
            }

            // Join them
            return string.Join(", ", values);
        }

        /// <summary>
        /// Create the Subtitle for a Simple Filter selection
        /// </summary>
        /// <param name="item">The Value</param>
        /// <returns>The Subtitle</returns>
        protected string ItemSubtitle(OrganisationListItem item)
        {
            // Grab Subtitle components
            var values = _listEntity.SubtitleFields?.Select(uuid => item.Values.Values.Where(value => value.Uuid == uuid).SingleOrDefault()?.Value)
                                                    .Where(value => value != null);

            // Now generate the text to show
            if ((values == null) || (values.Count() <= 0))
            {
                return "";
            }

            // Join them
            return string.Join(", ", values);
        }

        /// <summary>
        /// Refill the options when our list is changed
        /// </summary>
        /// <param name="stateContainer">The state container making changes</param>
        /// <param name="transaction">The transaction being applied</param>
        /// <param name="associatedEntities">All entities that were changed</param>
        void ITransactionObserver.HandleTransactionApplied(StateContainerBase stateContainer, Transaction transaction, List<EntityRoot> associatedEntities)
        {
            // Before the list has loaded, the field's OrganisationListId is used to match. Nothing
            // is done when App or its context is null.
            if (associatedEntities.OfType<OrganisationList>().Any(item => item.Id == (_listEntity?.Id ?? Field.OrganisationListId)))
            {
                App?.SynchronizationContext?.Post((state) =>
                {
                    // Cleared before Reset so that EnsureList fetches the list again rather than
                    // reusing the stale entity.
                    _listEntity = null;
                    Reset();
                },
                null);
            }
        }
    }
}

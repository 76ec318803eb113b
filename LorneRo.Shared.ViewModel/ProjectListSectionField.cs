using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System.Collections.Generic;
using System.Linq;
using VelteVik.Common;

namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// A section field for a Project List
    /// </summary>
    public class ProjectListSectionField : EditableListSectionField<ProjectList, ProjectListItem>, ITransactionObserver
    {
        /// <summary>
        /// Determines if this is a multiselect list
        /// </summary>
        protected override bool IsMultiSelect
        {
            // Only CT_PROJECT_LIST_MULTI fields allow multiple selections; every other control
            // type is single select.
            get { return Field.ControlType == TemplateSectionFieldBase.ControlTypes.CT_PROJECT_LIST_MULTI; }
        }

        /// <summary>
        /// The State Container that will have the List
        /// </summary>
        protected override IStateContainerBase ListStateContainer => ProjectStateContainer;

        /// <summary>
        /// Retrieve the List if we do not already have it
        /// </summary>
        protected override void EnsureList()
        {
            if (_listEntity == null)
            {
                // Find the Project List
                var standardProjectListId = Field.StandardProjectListId ?? 0;
                // A missing StandardProjectListId is treated as 0. The first matching list is
                // cached until a transaction resets it.
                _listEntity = ProjectStateContainer.GetProjectLists().Where(item => item.StandardProjectListId == standardProjectListId).FirstOrDefault();

                // Allow editing if we have the List
                if (_listEntity != null)
                {
                    // Filter fields are never editable. IsEditable stays unchanged when no list is
                    // found.
                    IsEditable = !IsForFilter;
                }
            }
        }

        /// <summary>
        /// Make a Clone of the List so we can modify it
        /// </summary>
        /// <returns>the cloned List</returns>
        protected override ProjectList CopyList()
        {
            // Edits go to a clone, so the cached list is unchanged until the update transaction is
            // applied.
            return ProjectListJsonSerializer.Instance.Clone(_listEntity);
        }

        /// <summary>
        /// Create the Update Transaction
        /// </summary>
        /// <param name="modifiedList">The modified list</param>
        /// <returns>The Transaction creater</returns>
        protected override UnsubmittedTransaction CreateUpdateTransaction(ProjectList modifiedList)
        {
            return ListStateContainer.CreateTransaction(TransactionType.UPDATE_PROJECT_LIST, ProjectStateContainer.ProjectLists, modifiedList);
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
            var items = (_listEntity?.Items.Values ?? new List<ProjectListItem>()).Select(item => item.Name).Distinct().OrderBy(item => item).ToList();

            // Determine the Name of the list
            var list = (_listEntity != null) ? ProjectStateContainer.CoreStateContainer.StandardProjectLists[_listEntity.StandardProjectListId] : null;

            // And create them
            return new SectionFieldOptions(this)
            {
                DisplayName = list?.Name,
                MultiSelect = IsMultiSelect
            }
            .SetOptions(items, withIdSelections: ids);
        }

        /// <summary>
        /// Refill the options when our list is changed
        /// </summary>
        /// <param name="stateContainer">The state container making changes</param>
        /// <param name="transaction">The transaction being applied</param>
        /// <param name="associatedEntities">All entities that were changed</param>
        void ITransactionObserver.HandleTransactionApplied(StateContainerBase stateContainer, Transaction transaction, List<EntityRoot> associatedEntities)
        {
            // Only changes to this field's project list trigger a refill. The reset is posted to
            // the app context, and clearing _listEntity makes EnsureList reload the list.
            if (associatedEntities.OfType<ProjectList>().Any(item => item.StandardProjectListId == (Field.StandardProjectListId ?? 0)))
            {
                App?.SynchronizationContext?.Post((state) =>
                {
                    _listEntity = null;
                    Reset();
                },
                null);
            }
        }
    }
}

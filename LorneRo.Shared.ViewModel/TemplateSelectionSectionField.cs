using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System;
using System.Collections.Generic;
using System.Linq;

using VelteVik.Common;

namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// A section field for Template Selection
    /// </summary>
    public class TemplateSelectionSectionField : ListSectionField, ITransactionObserver
    {
        /// <summary>
        /// A Combination of Display Values of items
        /// </summary>
        public override string DisplayValue => string.Join(",", FieldOptions.Where(item => item.IsSelected).Select(item => item.Text));

        /// <summary>
        /// Create the SectionFieldOptions
        /// </summary>
        /// <returns>A new instance</returns>
        protected override SectionFieldOptions CreateOptions()
        {
            // Get our IDs that are selected
            var ids = FormField.Value.SplitAndTrim(',');

            // And watch for updates
            var core = ProjectStateContainer.CoreStateContainer;
            // Registering lets template changes rebuild the list. The options below keep one entry
            // per draft template, its highest published version, with a null draft id grouped as
            // 0.
            core.RegisterTransactionObserver(this);

            // And create them
            var items = core.GetTemplates().Where(item => (item.Type == "PublishedTemplate") && item.IsActive)
                                 .GroupBy(item => item.DraftTemplateId ?? 0)
                                 .Select(group => group.OrderByDescending(item => item.PublishedVersion).First())
                                 .OrderBy(item => item.Name)
                                 .Select(item => new SectionFieldOption { Id = item.DraftTemplateId.ToString(), Text = item.Name }).ToList();

            // Include the status Inactive in the Templates selector
            return new SectionFieldOptions(this) { MultiSelect = true }.SetOptions(items, ids, FormField.ValueIds.Select(item => item.ToString()).ToList(), null, true);
        }

        /// <summary>
        /// This section field requires specialised filter value
        /// </summary>
        /// <returns> The enabled values</returns>
        public override string GetFilterValue()
        {
            // The filter uses the stored ValueIds, not the option ids parsed from Value.
            return string.Join(",", FormField.ValueIds);
        }

        /// <summary>
        /// Implementation for when a Transaction is Applied
        /// </summary>
        /// <param name="stateContainer">The container making changes</param>
        /// <param name="transaction">The transaction applied</param>
        /// <param name="associatedEntities">All associated entities</param>
        void ITransactionObserver.HandleTransactionApplied(StateContainerBase stateContainer, Transaction transaction, List<EntityRoot> associatedEntities)
        {
            // Reset the list if we've been updated
            if (transaction.TransactionType == TransactionType.UPDATE_TEMPLATE || transaction.TransactionType == TransactionType.NEW_TEMPLATE)
            {
                // Drop back on the Form Thread to Allow INotifyPropertyChanged to work correctly on our entity
                App?.SynchronizationContext?.Post((state) =>
                {
                    // Posted to the app's synchronization context. If App or its context is null,
                    // the reset does not happen.
                    Reset();
                },
                null);
            }
        }
    }
}

using VelteVik.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// Like a list collection, but with the additional wrinkle of notifying
    /// the parent item when the item's IsSelected status is changed.
    /// </summary>
    public class SectionFieldOptions : List<SectionFieldOption>
    {
        ListSectionField _baseField;
        public ListSectionField BaseField => _baseField;

        public String DisplayName { get; set; }

        /// <summary>
        /// Returns true if the options are arranged with parents. If so, the
        /// IsRoot, GetChildren/Deep and GetParent functions should be set.
        /// </summary>
        public virtual Boolean SupportsHierarchy { get; set; }

        /// <summary>
        /// Denotes if a user can select multiple options. If false, selecting an
        /// option deselects the other options.
        /// </summary>
        public Boolean MultiSelect { get; set; }

        /// <summary>
        /// Determines if placeholder/unreal items may be selected.
        /// </summary>
        public Boolean AllowNonRealItemSelection { get; set; }

        /// <summary>
        /// Determines if something has to be selected
        /// </summary>
        public Boolean RequiresSelection { get; set; }

        public List<String> SelectedAtConstruction { get; set; }

        public Func<SectionFieldOption, Boolean> IsRoot { get; set; } = (opt) => false;

        public Func<SectionFieldOption, IEnumerable<SectionFieldOption>> GetChildren { get; set; } = (opt) => new List<SectionFieldOption>();

        public Func<SectionFieldOption, IEnumerable<SectionFieldOption>> GetChildrenDeep { get; set; } = (opt) => new List<SectionFieldOption>();

        public Func<SectionFieldOption, SectionFieldOption> GetParent { get; set; } = (opt) => opt.ParentCollection.FirstOrDefault(item => opt.ParentCollection.GetChildren(item).Contains(opt));


        WeakEventSourceWithArgs<EventArgs> _selectionChanged = new WeakEventSourceWithArgs<EventArgs>();

        public event EventHandler SelectionChanged
        {
            add
            {
                _selectionChanged.Subscribe(value);
            }
            remove
            {
                _selectionChanged.Unsubscribe(value);
            }
        }


        public List<SectionFieldOption> SelectedItems
        {
            get
            {
                return _selectedItems ?? (_selectedItems = this.Where(o => o.IsSelected).ToList());
            }
        }
        List<SectionFieldOption> _selectedItems;

        public SectionFieldOption SelectedItem => SelectedItems.FirstOrDefault();

        public SectionFieldOptions(ListSectionField baseField)
        {
            _baseField = baseField;
        }

        public SectionFieldOptions SetOptions(List<String> options, List<String> withTextSelections = null, List<String> withIdSelections = null)
        {
            SetOptions(options.Select(item => new SectionFieldOption(item)).ToList(), withTextSelections, withIdSelections);
            return this;
        }

        public SectionFieldOptions SetOptions(List<SectionFieldOption> options, List<String> withTextSelections = null, List<String> withIdSelections = null, Func<String, SectionFieldOption> missingItemGenerator = null, Boolean generateMissingItems = true)
        {
            // In single-select, any supplied IDs take priority and the text selections are ignored
            // entirely.
            Boolean selectFirstInchOf = (withIdSelections?.Count > 0) && !MultiSelect;

            var selected = new List<SectionFieldOption>();
            if (withTextSelections != null && !selectFirstInchOf)
            {
                // Text matches are resolved to IDs and appended to the caller's list when one was
                // passed. They are then selected by the ID pass below.
                withIdSelections = withIdSelections ?? new List<String>();
                foreach (var selectedText in withTextSelections.Where(item => !String.IsNullOrWhiteSpace(item)))
                {
                    // If several options share the same text, the first one wins.
                    var selOption = options.FirstOrDefault(item => item.Text.EqualsIgnoreCase(selectedText));

                    // Special generation of missing item. We want to do this for some parts so if the user enters a WBS that
                    // doesn't exist anywhere else, it gets generated.
                    if (selOption == null && generateMissingItems)
                    {
                        // If the generator returns null, a placeholder with IsRealItem false is
                        // used instead.
                        options.Add(selOption = missingItemGenerator?.Invoke(selectedText) ?? new SectionFieldOption
                        {
                            Id = selectedText,
                            Text = selectedText,
                            IsRealItem = false
                        });
                    }
                    if (selOption != null)
                    {
                        withIdSelections.Add(selOption.Id);
                    }
                }
            }

            if (withIdSelections != null)
            {
                foreach (var selectedId in withIdSelections.Where(item => !String.IsNullOrWhiteSpace(item)))
                {
                    // Lookup is by Id, so if Ids are duplicated, the option reached may differ
                    // from the one matched by text.
                    var selOption = options.FirstOrDefault(item => item.Id.EqualsIgnoreCase(selectedId));

                    // Special generation of missing item. We want to do this for some parts so if the user enters a WBS that
                    // doesn't exist anywhere else, it gets generated.
                    if (selOption == null && generateMissingItems)
                    {
                        options.Add(selOption = missingItemGenerator?.Invoke(selectedId) ?? new SectionFieldOption
                        {
                            Id = selectedId,
                            Text = selectedId,
                            IsRealItem = false
                        });
                    }
                    if (selOption != null)
                    {
                        selOption.IsSelected = true;
                        selected.Add(selOption);

                        // Don't bother going through additional options if this can only support one selection
                        if (!MultiSelect)
                            break;
                    }
                }
            }

            // Ensure that the parent collection is set on all dependents
            options.ForEach(item => item.ParentCollection = this);

            // Existing items are kept, so a second call appends to them.
            this.AddRange(options);

            // Selection is written once to FormField.Value, not TypedValue.
            SyncSelectionToBaseField(updateTypedValue: false);

            return this;
        }

        public virtual Boolean HasChildren(SectionFieldOption option)
        {
            return this.SupportsHierarchy && this.GetChildren(option).Any();
        }


        public List<Int32> GetSelectedIds()
        {
            // Ids that do not convert are dropped. For example, selected Ids "12" and "abc" give
            // [12].
            return this
                .Where(item => item.IsSelected)
                .Select(item => item.Id.ToInt32()).Where(item => item != null).Select(item => item.Value)
                .ToList();
        }


        internal void OnSelectionChanged(SectionFieldOption option)
        {
            // Invalidate selected items
            _selectedItems = null;

            Boolean willBeAutoSelected = false;
            foreach (var opt in this)
            {
                // Clearing another option re-enters this method for it. Since that option is then
                // deselected, it clears nothing further.
                if (!this.MultiSelect && (option.IsSelected && opt != option))
                    opt.IsSelected = false;

                // This records whether any option is still selected after clearing.
                willBeAutoSelected = willBeAutoSelected || opt.IsSelected;
            }

            // With RequiresSelection, deselecting the last selected option turns it back on, which
            // re-enters through its setter.
            if (option != null && !willBeAutoSelected && this.RequiresSelection)
            {
                option.IsSelected = true;
            }

            // Every ancestor takes on this option's current state.
            option.Parents.ForEach(o => o.HasSelectedChild = option.IsSelected);
            SyncSelectionToBaseField(updateTypedValue: true);
            _selectionChanged.Raise(this, EventArgs.Empty);
        }

        protected void SyncSelectionToBaseField(Boolean updateTypedValue)
        {
            if (_baseField == null) return;

            var selected = this.Where(item => item.IsSelected);
            // In single-select, only the first selected option in list order is written.
            if (!MultiSelect && selected.Count() > 1)
            {
                selected = selected.Take(1);
            }
            if (updateTypedValue)
            {
                // For example, selected texts "Alpha" and "Beta" give "Alpha,Beta". No selection
                // gives an empty string.
                _baseField.TypedValue = String.Join(",", selected.Select(item => item.Text));
            }
            else
            {
                _baseField.FormField.Value = String.Join(",", selected.Select(item => item.Text));
            }
        }
    }
}

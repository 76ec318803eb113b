/*
 * Models one selectable dropdown option that can sit in a hierarchy held by its owning options
 * collection. Changing the selection flag raises a change notification and then lets the
 * collection react. Parent lookups, root checks and child checks are all delegated to that
 * collection, so an option without one reports no parent, not root and no options. The icon glyph
 * is picked from the back-button, selected and selected-child flags, in that order of priority.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteVik.Common;

namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// Represents a single item in a dropdown
    /// Tag can be used to attach extended information.
    /// </summary>
    public class SectionFieldOption : ObservableBase
    {
        bool _isSelected;
        public SectionFieldOptions ParentCollection = null;
        bool _hasSelectedChild = false;
        SectionFieldOption _parent;

        public string Id { get; set; }
        public string Text { get; set; }
        public string Subtitle { get; set; }
        public Boolean IsBackButton { get; set; }

        /// <summary>
        /// Back is shown only for an option that is both a back button and a parent.
        /// </summary>
        public string TextOrBack => IsBackButton && IsParent ? "Back" : Text;
        /// <summary>
        /// Joins text and subtitle with a space and lowercases, e.g. text "Pump" and subtitle "Room
        /// 2" give "pump room 2".
        /// </summary>
        public string FilterText => string.Join(" ", Text, Subtitle).ToLowerInvariant();
        
        public Object Tag { get; set; }

        public Boolean IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value) return;
                _isSelected = value;

                OnPropertyChanged();
                // In single-select mode the collection deselects the other options. When a
                // selection is required and nothing remains selected, it sets this option back to
                // selected, re-entering this setter.
                ParentCollection?.OnSelectionChanged(this);
            }
        }


        public Boolean HasSelectedChild
        {
            get { return _hasSelectedChild; }
            set
            {
                if (_hasSelectedChild == value) return;
                _hasSelectedChild = value;

                OnPropertyChanged();
            }
        }

        [DependsOn(new[] { nameof(HasSelectedChild), nameof(IsSelected), nameof(IsBackButton) })]
        public string SelectedIconGlyph
        {
            get
            {
                if (IsBackButton)
                    return @"";

                if (IsSelected)
                    return "\uE73E"; // Checkmark

                if (HasSelectedChild)
                    return "\uE915"; // The tree thingy

                return @"";
            }
        }

        public Boolean IsParent { get; set; }

        /// <summary>
        /// Gets the parent, or null if this is the root.
        /// </summary>
        public SectionFieldOption Parent
        {
            get
            {
                // A root never has a parent; otherwise the first lookup through the collection is
                // cached, but a null result is not cached and is looked up again on the next read.
                if (IsRoot)
                    return null;
                else if (_parent != null)
                    return _parent;
                else
                    return _parent = this.ParentCollection?.GetParent(this);
            }
        }

        /// <summary>
        /// Returns self and all parents in the chain to the root. Root last.
        /// </summary>
        public List<SectionFieldOption> OptionWithParents
        {
            get
            {
                // Parents builds a new list on each read, so inserting here alters no shared list.
                var list = Parents;
                list.Insert(0, this);
                return list;
            }
        }

        /// <summary>
        /// Returns all parents up to root. Immediate parent goes first.
        /// </summary>
        public List<SectionFieldOption> Parents
        {
            get
            {
                var list = new List<SectionFieldOption>();
                for (var cur = this.Parent; cur != null; cur = cur.Parent)
                {
                    list.Add(cur);
                }
                return list;
            }
        }

        public Boolean IsVisible { get; set; } = true;

        public Boolean IsRoot => this.ParentCollection?.IsRoot(this) ?? false;

        /// <summary>
        /// An option marked as a parent reports no options even when the collection has children
        /// for it.
        /// </summary>
        public Boolean HasOptions => !IsParent && (ParentCollection?.HasChildren(this) ?? false);
        public Boolean IsFirst => ParentCollection?.IndexOf(this) == 0;
        public Boolean IsNotFirst => ParentCollection?.IndexOf(this) > 0;


        public Boolean IsRealItem { get; set; } = true;


        public SectionFieldOption()
        {

        }

        public SectionFieldOption(string text)
        {
            Id = text;
            Text = text;
        }

        public Boolean TextOrIdEquals(string lookup)
        {
            return Text.EqualsIgnoreCase(lookup) || Id.EqualsIgnoreCase(lookup);
        }

        public override string ToString()
        {
            return Text;
        }
    }
}

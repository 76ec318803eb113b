/*
 * Models navigation menu entries as observable nodes that the UI can bind to. MenuItem holds a
 * caption, an icon, state flags, an optional dialog and a collection of child items, and it raises
 * change notifications only when a tracked value actually changes. MenuItemText adds nothing to
 * the base. MenuItemCommand ties its IsVisible flag to whether its command can execute with a null
 * parameter, and updates the flag whenever the command reports a change.
 */
using System;
using System.Windows.Input;
using VelteVik.Data.Api;
using System.Collections.ObjectModel;
using VelteVik.Common;

namespace LorneRo.Shared.ViewModel {
    public class MenuItem : ObservableBase {
        #region Fields
        private string _caption;
        private ApeIcon _icon = ApeIcon.Blank;
        private bool _isSyncing;
        private bool _isCurrent;
        private bool _isVisible = true;
        #endregion

        #region Properties
        public string Key { get; set; }
        public string Caption {
            get {
                return _caption;
            }
            set {
                if (value == _caption) {
                    return;
                }
                _caption = value;
                OnPropertyChanged();
            }
        }
        public ApeIcon Icon {
            get {
                return _icon;
            }
            set {
                if (value == _icon) {
                    return;
                }
                // A non-null icon is rebuilt from its Main glyph with the Menu glyph type, so the
                // stored icon is a new instance, not the one passed in.
                if (value != null) {
                    _icon = new ApeIcon(value.Main.WithType(ApeIconGlyphType.Menu));
                }
                OnPropertyChanged();
            }
        }
        public bool IsCurrent {
            get {
                return _isCurrent;
            }
            set {
                if (value == _isCurrent) {
                    return;
                }
                _isCurrent = value;
                OnPropertyChanged();
            }
        }
        public bool IsSelectable { get; set; }
        public object Tag { get; set; }
        public ViewModelBase Dialog { get; set; }
        public string DialogToolTip { get; set; }
        /// <summary>
        /// Computed on each read; assigning Dialog raises no notification for this property.
        /// </summary>
        public bool HasDialog {
            get {
                return Dialog != null;
            }
        }
        public ObservableCollection<MenuItem> Items { get; set; }
        public bool IsSyncing {
            get {
                return _isSyncing;
            }
            set {
                if (value == _isSyncing) {
                    return;
                }
                _isSyncing = value;
                OnPropertyChanged();
                // IsNotSyncing is computed from IsSyncing, so its change has to be announced here
                // by name.
                OnPropertyChanged("IsNotSyncing");
            }
        }
        public bool IsVisible {
            get {
                return _isVisible;
            }
            set {
                if (value == _isVisible) {
                    return;
                }
                _isVisible = value;
                OnPropertyChanged();
            }
        }
        public bool IsNotSyncing {
            get {
                return !IsSyncing;
            }
        }
        #endregion
        #region Constructors
        public MenuItem()
        {
            // Items starts empty, so child items can be added straight away.
            Items = new ObservableCollection<MenuItem>();
        }
        #endregion
    }
    public class MenuItemText : MenuItem {
        #region Constructors
        public MenuItemText() : base()
        {
        }
        #endregion
    }
    public class MenuItemCommand : MenuItem {
        #region Constructors
        public MenuItemCommand() : base()
        {
        }
        #endregion

        private ICommand _command;
        public ICommand Command {
            get {
                return _command;
            }
            set {
                // The handler is detached from the previous command so that command no longer
                // updates this item.
                if (_command != null) {
                    _command.CanExecuteChanged -= _command_CanExecuteChanged; ;
                }
                _command = value;
                if (_command != null) {
                    _command.CanExecuteChanged += _command_CanExecuteChanged;
                    // Visibility is checked with a null parameter. Assigning null leaves IsVisible
                    // as it was.
                    IsVisible = _command.CanExecute(null);
                }
            }
        }

        /// <summary>
        /// Queries the current command again each time it reports a change, also with a null
        /// parameter.
        /// </summary>
        void _command_CanExecuteChanged(object sender, EventArgs e)
        {
            IsVisible = Command.CanExecute(null);
        }
    }
}

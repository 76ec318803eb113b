/*
 * Base view model that adds lazily created command and extended-property tables, navigation and
 * modal flags that raise change notifications, and a keyed set of owned disposables. Dispose()
 * disposes each registered disposable, swaps in an empty dictionary, then calls InternalDispose
 * for subclass cleanup. The finalizer passes true and so only runs InternalDispose. IsDisposed
 * ends up true even when disposal throws, because exceptions are logged rather than rethrown.
 */
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using VelteVik.Common;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using VelteVik.Data;

namespace LorneRo.Shared.ViewModel
{
    public abstract class ViewModelBase : ObservableBase, IDisposableContainer
    {
        /// <summary>
        /// The dictionary is created on first read.
        /// </summary>
        public IDictionary<string, ICommand> Commands => _commands ?? (_commands = new ConcurrentDictionary<string, ICommand>());
        private IDictionary<string, ICommand> _commands;

        /// <summary>
        /// This reads the backing field rather than Commands, so checking does not create the
        /// dictionary.
        /// </summary>
        public bool HasCommands => (_commands != null && _commands.Count > 0);

        //because a viewmodel can acquire properties of its current context, like account, db etc
        public INullValueDictionary<string, string> ExtendedProperties => _extendedProperties ?? (_extendedProperties = NullValueDictionary<string,string>.Create());
        private INullValueDictionary<string, string> _extendedProperties;

        /// <summary>
        /// Tracks if the destructor has been called
        /// </summary>
        public bool IsDisposed { get; private set; }

        public bool IsNavigatedTo
        {
            get
            {
                return _isNavigatedTo;
            }
            set
            {
                if (_isNavigatedTo == value)
                    return;
                _isNavigatedTo = value;
                OnPropertyChanged(nameof(IsNavigatedTo));
            }
        }
        private bool _isNavigatedTo;

        public bool IsInModal
        {
            get
            {
                return _isInModal;
            }
            set
            {
                if (_isInModal == value)
                    return;
                _isInModal = value;
                OnPropertyChanged(nameof(IsInModal));
                // IsInShell is derived from IsInModal, so its change is raised alongside.
                OnPropertyChanged(nameof(IsInShell));
            }
        }
        private bool _isInModal;

        public bool IsInShell => !IsInModal;

        Dictionary<string, IDisposable> _disposables = new Dictionary<string, IDisposable>();

        /// <summary>
        /// IDisposableContainer callers get the current dictionary. Once it is replaced during
        /// Dispose, a reference they obtained earlier points at the old one.
        /// </summary>
        Dictionary<string, IDisposable> IDisposableContainer.Disposables => _disposables;

        protected ViewModelBase() { }

        /// <summary>
        /// The finalizer passes true, so registered disposables are left alone and only
        /// InternalDispose runs.
        /// </summary>
        ~ViewModelBase()
        {
            Dispose(true);
        }

        public void Dispose()
        {
            Log.Debug("Dispose").Submit();

            Dispose(false);
        }

        public void Dispose(bool fromDestructor)
        {
            try
            {
                if (!fromDestructor)
                {
                    // ToList copies the values first, so the loop never enumerates the live
                    // dictionary.
                    _disposables.Values.ToList().ForEach(item => item.Dispose());
                    _disposables = new Dictionary<string, IDisposable>();
                }

                InternalDispose(fromDestructor);
            }
            catch (Exception e)
            {
                // The exception is logged with the concrete type and flag and is not rethrown, so
                // IsDisposed is still set below.
                Log.Exception(e, new { TypeName = GetType().Name, FromDestructor = fromDestructor });
            }

            //finally in case the above dies
            IsDisposed = true;
        }

        protected virtual void InternalDispose(bool fromDestructor)
        {
        }

        /// <summary>
        /// IsInModal is set before IsNavigatedTo, so anything reacting to IsNavigatedTo sees the
        /// final modal state.
        /// </summary>
        public virtual async Task NavigatingTo(bool isInModal)
        {
            IsInModal = isInModal;
            this.IsNavigatedTo = true;
        }

        public void RefreshAllCommands()
        {
            if (_commands != null)
            {
                // Copying the dictionary gives Commands a new reference, so bindings re-read it
                // when the notification below is raised.
                _commands = new ConcurrentDictionary<string, ICommand>(_commands);
            }

            OnPropertyChanged("Commands");

            // Each command then gets a can-execute refresh. HasCommands is false when no command
            // was ever added.
            if (HasCommands)
            {
                Commands.Values.ToList().ForEach(item => item.InvokeCanExecuteChanged());
            }
        }

        /// <summary>
        /// Dismiss the modal, regardless of what page we're currently on
        /// </summary>
        public virtual void CloseModal()
        {
            Container.Get<IApp>().DismissModal();
        }
    }
}

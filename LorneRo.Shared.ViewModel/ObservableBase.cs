/*
 * Provides property change notification for view models and menu items, holding most subscribers
 * weakly. Handlers that have a method and are either static or bound to a target go to a weak
 * event source; all other handlers go to an ordinary delegate. OnPropertyChanged reuses cached
 * event args for each property name, raises the weak subscribers and then the ordinary ones, and
 * then raises again for any properties declared as depending on the changed one. A static flag set
 * through SuppressOnPropertyChanged silences every instance while it is on.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using VelteVik.Common;
using System.ComponentModel;

namespace LorneRo.Shared.ViewModel {
    public abstract class ObservableBase : INotifyPropertyChanged {
        #region Fields
        private WeakEventSourceWithArgs<PropertyChangedEventArgs> _weakPropertyChangedHandler;
        #endregion
        #region Events
        /// <summary>
        /// Dictionary shared across all consumers of the library to prevent multiple instances of common propertychanged because there are a finite amount of property names within this program.
        /// </summary>
        private static readonly ConcurrentDictionary<string, PropertyChangedEventArgs> PropertyChangedEventArgsCache = new ConcurrentDictionary<string, PropertyChangedEventArgs>();
        #endregion
        #region Methods
        public static IDisposable SuppressOnPropertyChanged()
        {
            return new SuppressOnPropertyChangedDisposable();
        }
        /// <summary>
        /// One static flag covers all instances on all threads. Disposing any one scope turns
        /// notifications back on, even if another scope is still open.
        /// </summary>
        private static bool _suppressOnPropertyChanged = false;
        private class SuppressOnPropertyChangedDisposable : IDisposable {
            public void Dispose()
            {
                _suppressOnPropertyChanged = false;
            }
            public SuppressOnPropertyChangedDisposable()
            {
                _suppressOnPropertyChanged = true;
            }
        }
        private PropertyChangedEventHandler _standedPropertyChangedHandler;
        public event PropertyChangedEventHandler PropertyChanged {
            add {
                // The weak source is created on first use. Add and remove use the same test, so a
                // handler is removed from the store it was added to.
                if (value.GetMethodInfo() != null && (value.GetMethodInfo().IsStatic || value.Target != null)) {
                    _weakPropertyChangedHandler = _weakPropertyChangedHandler ?? new WeakEventSourceWithArgs<PropertyChangedEventArgs>();
                    _weakPropertyChangedHandler.Subscribe(value);
                } else {
                    _standedPropertyChangedHandler += value;
                }
            }
            remove {
                if (value.GetMethodInfo() != null && (value.GetMethodInfo().IsStatic || value.Target != null)) {
                    _weakPropertyChangedHandler?.Unsubscribe(value);
                } else {
                    _standedPropertyChangedHandler -= value;
                }
            }
        }
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (_suppressOnPropertyChanged) {
                return;
            }
            PropertyChangedEventArgs ev;
            // A null name means that all properties changed. It is not cached because the
            // dictionary cannot hold a null key.
            if (propertyName == null) {
                ev = new PropertyChangedEventArgs(propertyName);
            } else if (!PropertyChangedEventArgsCache.TryGetValue(propertyName, out ev)) {
                ev = new PropertyChangedEventArgs(propertyName);
                PropertyChangedEventArgsCache[propertyName] = ev;
            }
            // Weak subscribers are raised before the ordinary ones.
            _weakPropertyChangedHandler?.Raise(this, ev);
            Delegate[] invocationList = _standedPropertyChangedHandler?.GetInvocationList();
            if (invocationList != null && invocationList.Length > 0) {
                foreach (Delegate handler in invocationList) {
                    try {
                        // A handler that throws is removed, and its exception is not passed on to
                        // the caller.
                        handler.DynamicInvoke(this, ev);
                    } catch (Exception ex) {
                        //note since the invocation list is a copy, we can safetly unsubscribe
                        _standedPropertyChangedHandler -= (PropertyChangedEventHandler)(object)handler;
                    }
                }
            }
            // Dependants are raised by calling this method again, so each dependant's own
            // dependants fire too. A null or whitespace name skips this step.
            if (!string.IsNullOrWhiteSpace(propertyName)) {
                List<string> dependants = DependsOnAttribute.GetDependantsForProperty(GetType(), propertyName);
                if (dependants == null) {
                    return;
                }
                dependants.ForEach(item => {
                    OnPropertyChanged(item);
                });
            }
        }
        #endregion
    }
}

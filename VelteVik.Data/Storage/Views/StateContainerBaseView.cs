/*
 * Base class for cached views. Each view registers as a transaction observer of its container.
 * When an applied transaction's type is in the subclass's reset list, the view clears its cache
 * and raises AfterReset.
 */
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;

namespace VelteVik.Data.Storage.Views
{
    public abstract class StateContainerBaseView : ITransactionObserver
    {
        /// <summary>
        /// Filled from the subclass's list on the first non-null transaction and reused afterwards,
        /// so that list is read only once per view.
        /// </summary>
        private TransactionType[] _shouldResetForTransactionTypes;

        protected abstract TransactionType[] ShouldResetForTransactionTypes();
        public abstract object GetValue(params object[] args);
        protected abstract void ResetInternal();

        protected StateContainerBase StateContainer { get; set; }

        public StateContainerBaseView(StateContainerBase stateContainer)
        {
            StateContainer = stateContainer;
            StateContainer.RegisterTransactionObserver(this);
        }

        public void Reset()
        {
            ResetInternal();
            // Raised after the cache is cleared, so subscribers that re-read the view get values
            // rebuilt from current state.
            AfterReset?.Invoke(this, EventArgs.Empty);
        }

        public virtual IObservable<EventArgs> ObserveAfterReset()
        {
            // Subscribing attaches a handler to AfterReset and disposing detaches it; the sender
            // is dropped and only the EventArgs is emitted.
            return Observable.FromEvent<EventHandler, EventArgs>(handler => (s, e) => handler(e), h => AfterReset += h, h => AfterReset -= h);
        }

        public event EventHandler AfterReset;

        public virtual bool ShouldResetForTransaction(Transaction transaction)
        {
            if (transaction == null)
            {
                return false;
            }

            if (_shouldResetForTransactionTypes == null)
            {
                _shouldResetForTransactionTypes = ShouldResetForTransactionTypes();
            }

            return Array.Exists(_shouldResetForTransactionTypes, item => item == transaction.TransactionType);
        }

        void ITransactionObserver.HandleTransactionApplied(StateContainerBase stateContainer, Transaction transaction, List<EntityRoot> associatedEntities)
        {
            if (ShouldResetForTransaction(transaction))
            {
                Reset();
            }
        }
    }
}

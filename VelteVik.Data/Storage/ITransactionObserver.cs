/*
 * A single callback that receives a state container, a transaction and the entity roots associated
 * with it.
 */
using System.Collections.Generic;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;

namespace VelteVik.Data.Storage
{
    public interface ITransactionObserver
    {
        void HandleTransactionApplied(StateContainerBase stateContainer, Transaction transaction,
            List<EntityRoot> associatedEntities);
    }
}

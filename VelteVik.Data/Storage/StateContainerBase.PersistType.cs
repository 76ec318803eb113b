using System.Runtime.CompilerServices;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Storage.Views;
using Newtonsoft.Json;
using System.Linq;
using System.ComponentModel;
using System.Collections.Concurrent;
using SQLite.Net;
using System.Reactive.Linq;

namespace VelteVik.Data.Storage
{
    /// <summary>
    /// Used as the DataContext for our application. Handles viewing, creating and editing of Persistent State
    /// Data is stored locally as a StateSnapshot object which contains all Transactions and their related Lookup
    /// data in its various lookups
    /// </summary>
    public abstract partial class StateContainerBase : INotifyPropertyChanged, IStateContainerBase
    {
        /// <summary>
        /// Chooses between persisting the transaction list and persisting transactions not yet
        /// submitted; protected, so only derived containers make that choice.
        /// </summary>
        protected enum PersistType
        {
            Transactions,
            UnsubmittedTransactions
        }
    }
}

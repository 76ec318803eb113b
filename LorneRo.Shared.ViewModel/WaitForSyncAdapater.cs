/*
 * Keeps a process-wide registry of sync waits, one list per type, where each entry holds an int, a
 * TaskCompletionSource and a predicate on object. GetWaitForSync returns the list for a type,
 * creating and storing an empty one the first time, while holding a lock on the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Extensions;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.ViewModel
{
    public static class WaitForSyncAdapater
    {

        #region reference
        private static readonly Dictionary<Type, List<Tuple<int, TaskCompletionSource<object>, Func<object, bool>>>> WaitForSyncByType = new Dictionary<Type, List<Tuple<int, TaskCompletionSource<object>, Func<object, bool>>>>();

        public static List<Tuple<int, TaskCompletionSource<object>, Func<object, bool>>> GetWaitForSync(Type type)
        {
            lock (WaitForSyncByType)
            {
                List<Tuple<int, TaskCompletionSource<object>, Func<object, bool>>> waitForSyncList;
                // Two calls for the same type get the same list instance.
                if (!WaitForSyncByType.TryGetValue(type, out waitForSyncList))
                    WaitForSyncByType[type] = waitForSyncList = new List<Tuple<int, TaskCompletionSource<object>, Func<object, bool>>>();
                return waitForSyncList;
            }
        }
        #endregion
    }
}

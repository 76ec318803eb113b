/*
 * Storage helpers that copy a container's values into a new list, ordered ascending by Order when
 * the container is ordered, and that run an action inside a SQLite transaction, committing on
 * success and rolling back on failure.
 */
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using SQLite.Net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteVik.Data.Extensions {
	public static class Extensions
    {
		public static IEnumerable<T> GetItems<T>(this EntityContainer<T> container) where T : Entity
        {
            // A null container gives an empty sequence, so callers can enumerate without checking.
            if (container == null)
            {
                return Enumerable.Empty<T>();
            }
            return new List<T>(container.Values);
		}

        public static IEnumerable<T> GetItems<T>(this OrderedEntityContainer<T> container) where T : Entity, IOrderedEntity
        {
            if (container == null)
            {
                return Enumerable.Empty<T>();
            }
            return new List<T>(container.Values.OrderBy(item => item.Order));
        }

        public static void RunInRealTransaction(this SQLiteConnection connection, Action action)
        {
            try
            {
                connection.BeginTransaction();
                action.Invoke();
                connection.Commit();
			}
            catch(Exception ex)
            {
                // The exception is logged but not rethrown, so after a rollback the caller carries
                // on as if the call had returned normally.
                connection.Rollback();
				Log.Exception(ex);
            }

        }
	}
}

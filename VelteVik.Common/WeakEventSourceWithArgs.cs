/*
 * Stores each event handler as a weak reference to its target plus its method. On every raise it
 * prunes entries whose target was collected and invokes the rest by reflection. Subscribe,
 * Unsubscribe and the pruning share one list under a lock, while handlers run outside the lock.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace VelteVik.Common
{
    /// <summary>
    /// An event source that holds its subscribers weakly, so a subscription does not keep the subscriber alive.
    /// Handlers are any delegate taking (object sender, TArgs args): EventHandler&lt;TArgs&gt;, EventHandler, PropertyChangedEventHandler...
    /// </summary>
    public class WeakEventSourceWithArgs<TArgs>
    {
        private class Subscription
        {
            /// <summary>
            /// Null for a static handler, which is invoked with no instance and is never pruned.
            /// </summary>
            public WeakReference Target;
            public MethodInfo Method;
        }

        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public void Subscribe(Delegate handler)
        {
            if (handler == null) return;
            foreach (var item in handler.GetInvocationList())
            {
                lock (_subscriptions)
                {
                    // Keeps only a weak reference and the MethodInfo rather than the delegate,
                    // since a stored delegate would hold its target strongly.
                    _subscriptions.Add(new Subscription { Target = item.Target == null ? null : new WeakReference(item.Target), Method = item.GetMethodInfo() });
                }
            }
        }

        public void Unsubscribe(Delegate handler)
        {
            if (handler == null) return;
            foreach (var item in handler.GetInvocationList())
            {
                var method = item.GetMethodInfo();
                lock (_subscriptions)
                {
                    // Removes only the first entry with the same method and target, so a handler
                    // subscribed twice needs two unsubscribes.
                    var index = _subscriptions.FindIndex(subscription => subscription.Method == method && ReferenceEquals(subscription.Target?.Target, item.Target));
                    if (index >= 0) _subscriptions.RemoveAt(index);
                }
            }
        }

        public void Raise(object sender, TArgs args)
        {
            List<Subscription> subscriptions;
            lock (_subscriptions)
            {
                // forget the handlers whose subscriber has been collected
                _subscriptions.RemoveAll(subscription => subscription.Target != null && !subscription.Target.IsAlive);
                // Takes a snapshot so handlers can subscribe or unsubscribe during the raise
                // without changing the list being walked.
                subscriptions = new List<Subscription>(_subscriptions);
            }

            foreach (var subscription in subscriptions)
            {
                object target = subscription.Target?.Target;
                // The target can be collected between pruning and this read. Such a handler is
                // skipped rather than called with a null instance.
                if (subscription.Target != null && target == null) continue;
                try
                {
                    subscription.Method.Invoke(target, new object[] { sender, args });
                }
                catch (TargetInvocationException ex)
                {
                    // Rethrows the handler's own exception with its stack trace instead of the
                    // reflection wrapper. Handlers after it are not called in this raise.
                    ExceptionDispatchInfo.Capture(ex.InnerException ?? ex).Throw();
                }
            }
        }
    }
}
